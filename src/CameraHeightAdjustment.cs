/*
 * Binds a slider to the height of the main camera's SmoothFollow, scaling between the slider's
 * 0..1 range and 0..Max.
 */
using UnityEngine;

public class CameraHeightAdjustment : MonoBehaviour {

	SmoothFollow smooth;
	
	UISlider slider;
	public UILabel label;
	
	public float Max = 10;
	
	// Use this for initialization
	void Start () 
	{
		smooth = Camera.main.GetComponent<SmoothFollow>();
		
		slider = GetComponent<UISlider>();
		slider.sliderValue = smooth.height / Max;
		
		label.text = smooth.height.ToString("F");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnSliderChange(float step)
	{
		// With Max 10, a slider step of 0.6 sets height 6.
		smooth.height = step * Max;
		label.text = smooth.height.ToString("F");	
	}
}
