// Stand-in for Unity's standard asset SmoothFollow: keeps the camera distance behind and height above the target,
// easing its height and turn, and looks at the target.
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
	public Transform target;
	public float distance = 10f;
	public float height = 5f;
	public float heightDamping = 2f;
	public float rotationDamping = 3f;

	void LateUpdate ()
	{
		if (target == null) return;

		float wantedAngle = target.eulerAngles.y;
		float wantedHeight = target.position.y + height;
		float turn = ((wantedAngle - transform.eulerAngles.y) % 360f + 540f) % 360f - 180f;
		float angle = transform.eulerAngles.y + turn * Mathf.Clamp(rotationDamping * Time.deltaTime, 0f, 1f);
		float currentHeight = Mathf.Lerp(transform.position.y, wantedHeight, heightDamping * Time.deltaTime);

		Vector3 position = target.position - Quaternion.Euler(0f, angle, 0f) * Vector3.forward * distance;
		transform.position = new Vector3(position.x, currentHeight, position.z);
		transform.LookAt(target.position);
	}
}
