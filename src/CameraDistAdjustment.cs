/*
 * Binds a slider to the distance of the main camera's SmoothFollow. The slider works in 0..1, so
 * values are divided or multiplied by Max.
 */
using UnityEngine;

public class CameraDistAdjustment : MonoBehaviour {
	
	SmoothFollow smooth;
	
	UISlider slider;
	public UILabel label;
	
	public float Max = 10;
	
	// Use this for initialization
	void Start () 
	{
		smooth = Camera.main.GetComponent<SmoothFollow>();
		
		slider = GetComponent<UISlider>();
		slider.sliderValue = smooth.distance / Max;
		
		label.text = smooth.distance.ToString("F");
	}

	// Update is called once per frame
	void Update () {
	
	}
	
	void OnSliderChange(float step)
	{
		// With Max 10, a slider step of 0.35 sets distance 3.5.
		smooth.distance = step * Max;
		label.text = smooth.distance.ToString("F");	
	}
}
