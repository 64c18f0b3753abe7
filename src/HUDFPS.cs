/*
 * Shows frames per second on a UILabel and a GUIText, averaged over updateInterval. The reading is
 * coloured green, yellow below 30 or red below 10. It runs only with the debug GUI in the editor
 * or when the Testing pref is 1; otherwise Start disables it. Frame times above 0.02 s are also
 * written to deltaTimeLable.
 */
using UnityEngine;

public class HUDFPS : MonoBehaviour {
	float accum = 0f;
	int frames = 0;
	float timeleft = 0f;
	float fpsSum = 0f;
	long readings = 0;
	public float updateInterval = 0.5f;
	private GUIText guiText;

	public UILabel fpsLable;
	public UILabel deltaTimeLable;

	void Start()
	{
		if( MenuManager.Instance.ShowDebugGUI && (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor) ) {
			
		}else if(PlayerPrefs.HasKey("Testing") && PlayerPrefs.GetInt("Testing") == 1){
			
			
		}else{
			this.enabled = false;
		}
		timeleft = updateInterval;
		guiText = gameObject.GetComponent < GUIText > ();
	}
	
	void Update()
	{
		timeleft -= Time.deltaTime;
		// Sums timeScale/deltaTime per frame and divides by the frame count later: 30 frames of
		// 0.0167 s at timeScale 1 average about 60.
		accum += Time.timeScale / Time.deltaTime;
		++frames;
		if( Time.deltaTime >  0.02f ){

			if(deltaTimeLable != null){
				deltaTimeLable.text = Time.deltaTime.ToString();
				
				if( MenuManager.Instance.currentMenuState == MenuStates.HUD && Time.deltaTime > 0.03f){
					Debug.Log("DeltaValue:"+ Time.deltaTime.ToString());
				}
			}
		}
		if(timeleft <= 0.0)
		{
			// display two fractional digits (f2 format)
			float fps = accum/frames;
			var fpsText = System.String.Format("{0:F2} FPS",fps);

			if(fpsLable != null)
			{
				fpsLable.text = fpsText;
			}

			if(guiText != null)
				guiText.text = fpsText;

			// readings and fpsSum keep accumulating across intervals so that OnDestroy can log
			// the mean for the level.
			++readings;
			fpsSum += fps;

			if(fps < 30 && fps >= 10){
				if(guiText != null){
					guiText.material.color = Color.yellow;
				}

				if(fpsLable != null){
					fpsLable.color = Color.yellow;
				}

			}else if(fps < 10){
				if(guiText != null){
					guiText.material.color = Color.red;
				}
				
				if(fpsLable != null){
					fpsLable.color = Color.red;
				}

			}else{

				if(guiText != null){
					guiText.material.color = Color.green;
				}
				
				if(fpsLable != null){
					fpsLable.color = Color.green;
				}

			}

			timeleft = updateInterval;
			accum = 0.0F;
			frames = 0;
		}
	}

	void OnDestroy ()
	{
		Debug.Log ("Average FPS for level was : " + fpsSum/readings);
	}

}
