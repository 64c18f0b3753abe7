/*
 * Decorates a segment with randomly chosen environment objects at preset anchor points, skipping
 * everything on low-end devices. Each small point gets its own object from EnvironmentManager.
 * Double points are all filled when there are two or fewer, otherwise exactly two distinct points
 * are picked at random. Each spawned object is parented to its anchor's parent, not the anchor
 * itself.
 */
using UnityEngine;

public class EnvironmentSpawner : MonoBehaviour
{
		public Transform[] smallObjectPoints;
		public Transform[] doubleObjectPoints;
		// Use this for initialization
		void Start ()
		{
				if (GameManager.Instance.isLowEndDevices) {
						return;
				}
				GameObject env, obj;
				if (smallObjectPoints != null && smallObjectPoints.Length > 0) {
						for (int i = 0; i < smallObjectPoints.Length; i++) {
								// An object is fetched for every index, even when that point is
								// null and nothing is spawned.
								obj = EnvironmentManager.Instance.GetSmallObject ();
								if (smallObjectPoints [i] != null && obj != null) {
										env = (GameObject)Instantiate (obj, smallObjectPoints [i].position, Quaternion.identity);
										env.transform.parent = smallObjectPoints [i].parent.transform;
								}

						}
				}

				if (doubleObjectPoints != null && doubleObjectPoints.Length > 0) {
						// With three or more double points only two are used, so larger sets just
						// widen the random choice.
						if (doubleObjectPoints.Length > 2) {
								obj = EnvironmentManager.Instance.GetDoubleObject ();
								// The int overload of Random.Range excludes the upper bound, so
								// the index is always in range.
								int point = Random.Range (0, doubleObjectPoints.Length);
								if (doubleObjectPoints [point] != null && obj != null) {
										env = (GameObject)Instantiate (obj, doubleObjectPoints [point].position, Quaternion.identity);
										env.transform.parent = doubleObjectPoints [point].parent.transform;
										// Double objects also take the anchor's facing direction;
										// small objects keep the identity rotation.
										env.transform.forward = doubleObjectPoints [point].forward;
								}

								obj = EnvironmentManager.Instance.GetDoubleObject ();
								int point2 = Random.Range (0, doubleObjectPoints.Length);
								// Rerolls until the second point differs from the first; with more
								// than two points this ends quickly.
								while (point2 == point) {
										point2 = Random.Range (0, doubleObjectPoints.Length);
								}
								if (doubleObjectPoints [point2] != null && obj != null) {
										env = (GameObject)Instantiate (obj, doubleObjectPoints [point2].position, Quaternion.identity);
										env.transform.parent = doubleObjectPoints [point2].parent;
										env.transform.forward = doubleObjectPoints [point2].forward;
								}
						} else {
								for (int i = 0; i < doubleObjectPoints.Length; i++) {
										obj = EnvironmentManager.Instance.GetDoubleObject ();
										if (doubleObjectPoints [i] != null && obj != null) {
												env = (GameObject)Instantiate (obj, doubleObjectPoints [i].position, Quaternion.identity);
												env.transform.parent = doubleObjectPoints [i].parent;
												env.transform.forward = doubleObjectPoints [i].forward;
										}
								}
						}
				}
		}
}
