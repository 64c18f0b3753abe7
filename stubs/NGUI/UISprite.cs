// Stand-in for NGUI 2.x UISprite: holds the name of the atlas sprite it shows.
using UnityEngine;

public class UISprite : UIWidget
{
	public string spriteName;
}
