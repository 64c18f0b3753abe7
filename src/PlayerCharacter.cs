/*
 * Hides the boost fire unless boost is active, caches the model's material, and pushes its
 * alternate-sound preference to the sounds manager on enable.
 */
using UnityEngine;

public class PlayerCharacter : MonoBehaviour
{
		public GameObject boostFireObj;
		public ParticleAtrractor magnetParticleScript;
		public GameObject materialGO;

		public bool shouldCheckAlternateSoundFirst;
		Material playerMaterial;
		public Material PlayerMaterial {
				get {
						return playerMaterial;
				}
		}
	
		void Start ()
		{
				if (boostFireObj != null && !PowerUpsManager.Instance.IsBoostActivated) {
						boostFireObj.SetActiveRecursively (false);
				}
				// Renderer.material yields this renderer's own material instance; PlayerMaterial
				// is null until this runs.
				playerMaterial = materialGO.GetComponent<Renderer>().material;
		}
	
		void Update ()
		{
		}

		internal void DisableFireStrip ()
		{
				if (boostFireObj != null && !PowerUpsManager.Instance.IsBoostActivated) {
						boostFireObj.SetActiveRecursively (false);
				}
		}
		/// <summary>
		/// This runs on every re-enable, so the fire is hidden again each time.
		/// </summary>
		void OnEnable ()
		{
				if (boostFireObj != null && !PowerUpsManager.Instance.IsBoostActivated) {
						boostFireObj.SetActiveRecursively (false);
				}
				
				SoundsManager.Instance.willCheckAlternateSoundsFirst = shouldCheckAlternateSoundFirst;
		}
}
