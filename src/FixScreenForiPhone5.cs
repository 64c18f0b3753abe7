using UnityEngine;

	// This script, FIXES - the height issues on the IPHONE 5
public class FixScreenForiPhone5 : MonoBehaviour
{
	public UIDraggablePanel[] AllPanals ;
	
	// Use this for initialization
	void Start () 
	{
		// iPhone 4: 640x960
		// iPhone 5: 640x1136
		// ===================
		// iPod Touch: 320x480
		// iPod Touch5: 320x568
	
		if( ( Screen.width == 640 && Screen.height == 1136) || ( Screen.width == 320 && Screen.height == 568) ) // iPhone 5
		{				
			transform.localScale = new Vector3( 0.845f , 1.0f , 1.0f ) ;
			
			// Check if any draggable panels, and adjust them so they do not cut off the tiled object at the sides of the screen.
			if(AllPanals != null)
			{
				float NewAspectRatio = 1.0f - transform.localScale.x ;
				for( int i = 0 ; i < AllPanals.Length ; i++ )
				{
					AllPanals[ i ].gameObject.transform.localScale = new Vector3( AllPanals[ i ].gameObject.transform.localScale.x + NewAspectRatio , 
								AllPanals[ i ].gameObject.transform.localScale.y , 
								AllPanals[ i ].gameObject.transform.localScale.z ) ;
				}
			}

			
			
			Debug.Log( "Screen width: " + Screen.width + " Screen Height: " + Screen.height + " RUNNING IPHONE 5!" ) ;
		
			
			return ;
		}
	}
	
	
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
}
