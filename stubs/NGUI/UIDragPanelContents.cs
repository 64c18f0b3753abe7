// Stand-in for NGUI 2.x UIDragPanelContents: ties a panel's content to the UIDraggablePanel it drags.
using UnityEngine;

public class UIDragPanelContents : MonoBehaviour
{
	public UIDraggablePanel draggablePanel;
}
