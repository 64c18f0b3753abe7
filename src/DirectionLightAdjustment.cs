/*
 * On-screen IMGUI panel for tuning lighting at runtime. A toggle switches between ambient grey
 * brightness and the directional light's intensity and rotation, and each view writes its values
 * back on every OnGUI pass while it is shown.
 */
using UnityEngine;

public class DirectionLightAdjustment : MonoBehaviour {
	
	Light light;
	Rect rect;
	
	float rotX = 45;
	float rotY = 0;
	
	float intensity = .5f;
	float brightness;
	
	bool doAmbient = true;
	
	// Use this for initialization
	void Start () 
	{
		light = GetComponent<Light>();
		
		// The panel sits at the left edge, starts 55 percent down the screen, and is 20 percent
		// wide and 40 percent tall.
		rect = new Rect(Screen.width * 0f, Screen.height * .55f, Screen.width * .2f, Screen.height * .4f);
		
		// Brightness is read from the red channel only, because the slider writes the same value
		// to every channel.
		brightness = RenderSettings.ambientLight.r;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnGUI()
	{
		GUILayout.BeginArea(rect);
		doAmbient = GUILayout.Toggle(doAmbient, "Ambient Light");
		if (doAmbient)
		{
			GUILayout.Label("Ambient Light Properties");
			GUILayout.Label("Brightness: " + brightness);
			brightness = GUILayout.HorizontalSlider(brightness, 0, 1);
			RenderSettings.ambientLight = new Color(brightness, brightness, brightness, brightness);
		}
		else
		{
			GUILayout.Label("Directional Light Properties");
			
			GUILayout.Label("Intensity: " + intensity);
			intensity = GUILayout.HorizontalSlider(intensity, 0, 5);
			
			GUILayout.Label("Rotation Around Y: " + rotY);
			rotY = GUILayout.HorizontalSlider(rotY, -90, +90);
			
			GUILayout.Label("Rotation Around X: " + rotX);
			GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();
			rotX = GUILayout.VerticalSlider(rotX, -90, +90);
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
			
			// Rotation is rebuilt from the two slider angles with Z kept at 0, each ranging from
			// -90 to 90 degrees.
			transform.localRotation = Quaternion.Euler(rotX, rotY, 0);
			light.intensity = intensity;
		}
		GUILayout.EndArea();
	}
}
