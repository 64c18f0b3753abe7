/*
 * Creates the break particles once in Awake, as an inactive child at the obstacle's origin.
 * ActiveParticles, which BreakableObstacle calls through SendMessage, re-centers them and switches
 * them on.
 */
using UnityEngine;

public class BreakableParticles : MonoBehaviour
{
	public GameObject Particles;
	GameObject thisParticle;

    // Use this for initialization
    void Awake()
    {
        thisParticle = (GameObject)Instantiate(Particles, Vector3.zero, Quaternion.identity);
		
		thisParticle.transform.parent = gameObject.transform;
		// The instance is created with identity rotation, so the prefab's own local rotation is
		// copied back after parenting.
		thisParticle.transform.localEulerAngles = Particles.transform.localEulerAngles;
		thisParticle.transform.localPosition = Vector3.zero;
		thisParticle.SetActiveRecursively(false);
    }

    public void ActiveParticles()
    {
		// The particles are re-centered before they are shown, in case anything moved them since
		// Awake.
		thisParticle.transform.localPosition = Vector3.zero;
        thisParticle.SetActiveRecursively(true);
    }
}
