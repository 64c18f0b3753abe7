// Stand-in for NGUI 2.x UILabel: holds the text the label shows.
using UnityEngine;

public class UILabel : UIWidget
{
	public string text = "";
}
