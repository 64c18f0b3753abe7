// Stand-in for NGUI 2.x UIPanel: a panel of widgets. (clipRange, a Vector4, waits for Vector4 in the engine's math.)
using UnityEngine;

public class UIPanel : MonoBehaviour
{
}
