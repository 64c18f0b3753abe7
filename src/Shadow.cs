/*
 * Places a drop shadow under the player after movement, through a lazily found singleton. It moves
 * the shadow slightly forward and fades it as the player rises. The shadow's height above the
 * current segment center chooses one of three bands, and each band sets the shadow's scale.
 */
using UnityEngine;

public class Shadow : MonoBehaviour {
	
	private Vector3 Pos;
	private Vector3 defaultScale;
	private Color defaultMatColor;
	private Color newColor;
	
	
	private static Shadow _instance = null;
	public static Shadow Instance
	{
		get
		{
			if( _instance == null ) 
			{
				_instance = FindObjectOfType(typeof(Shadow)) as Shadow;
			}
			
			return _instance;
		}
	}

	// Use this for initialization
	void Start () {
		defaultScale = gameObject.transform.localScale;		
		defaultMatColor = gameObject.renderer.material.GetColor("_TintColor");
	}
	
	// Update is called once per frame
	void LateUpdate () {
		Pos = GameManager.Instance.PlayerGO.transform.position;	
		// The forward offset works out to y / 2.43. At y = 0 it is 0, and at y = 2.43 the shadow
		// sits 1 unit ahead.
		transform.position = new Vector3(Pos.x, Pos.y-0.1f, Pos.z) + GameManager.Instance.PlayerGO.transform.forward * (1f - ((2.43f-GameManager.Instance.PlayerGO.transform.position.y)/2.43f));
		if(Pos.y > GameManager.Instance.PlayerController.GetSegmentCenter().y + 0.83f)
		{
			newColor = defaultMatColor;
			// The alpha runs from 0.6 at y = 0 down to 0.1 at y = 2.43, so the shadow fades as the
			// player climbs.
			newColor.a = 0.1f+0.5f *((2.43f-GameManager.Instance.PlayerGO.transform.position.y)/2.43f);
			
			// The scale grows with height. At y = 1 the shadow is twice its default size.
			gameObject.transform.localScale = defaultScale * (Pos.y + 1f);
			gameObject.renderer.material.SetColor("_TintColor",newColor);
		}
		else if(Pos.y > GameManager.Instance.PlayerController.GetSegmentCenter().y)
		{
			newColor = defaultMatColor;
			gameObject.renderer.material.SetColor("_TintColor",newColor);
			gameObject.transform.localScale = defaultScale;
		}
		else
		{
			newColor = defaultMatColor;
				
			// Zero scale hides the shadow when the player is below the segment center.
			gameObject.transform.localScale = new Vector3(0,0,0);
		}
	}
}
