// Stand-in for NGUI 2.x UISlider: holds sliderValue (0..1); when it changes, sends functionName with the
// new value to eventReceiver.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	public GameObject eventReceiver;
	public string functionName = "OnSliderChange";

	[SerializeField] float rawValue = 1f;

	public float sliderValue
	{
		get { return rawValue; }
		set
		{
			float val = Mathf.Clamp(value, 0f, 1f);
			if (val == rawValue) return;
			rawValue = val;
			if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
			{
				eventReceiver.SendMessage(functionName, val, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
