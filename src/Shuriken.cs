/*
 * Defines the thrown star. Throw sends it flying at speed to the target, where it is removed. The
 * prefab sits on layer 13 with a trigger collider: that is how BreakableObstacle knows a thrown star
 * and breaks (and removes it) when it hits one on the way.
 */
using UnityEngine;

public class Shuriken : MonoBehaviour
{
	public float speed = 60f;

	Vector3 target;
	bool thrown;

	public void Throw(Vector3 target)
	{
		this.target = target;
		thrown = true;
	}

	void Update()
	{
		if (!thrown)
			return;

		Vector3 toTarget = target - transform.position;
		float step = speed * Time.deltaTime;
		if (toTarget.magnitude <= step)
			Destroy(gameObject);
		else
			transform.position += toTarget.normalized * step;
	}
}
