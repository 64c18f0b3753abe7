/*
 * Runs the timed power-ups: magnet, invisibility, turbo run and resurrection. Each one stores an
 * absolute Time.time deadline. Each frame of play, Update compares the clock against those
 * deadlines and moves the power-up into a warning phase or switches it off. Pause and UnPause must
 * be called as a pair so that the deadlines skip the paused span. PickedPowerUp and
 * CancelPickedPowerUp send each type to its private activate or deactivate pair, which also drive
 * the player controller, the sounds, the camera shake and the power-up effects.
 */
using UnityEngine;

public enum PowerUpTypes  {
	CoinMagnet,
	Invisibility,
	MegaCoin,
	TurboRun,
	CoinsValue,
	Ressurection
}
;

/// <summary>
/// Runs as a scene singleton, reached through Instance rather than by a direct reference.
/// </summary>
public class PowerUpsManager : MonoBehaviour
{
		public int SpeedBoost = 50;
		private static PowerUpsManager instance;

		public bool boostActivated = false;
		public bool magnetActivated = false;
		public bool invisibilityActivated = false;
		public bool powerUpWarningActivated = false;
		public bool invisibilityWarningActivated = false;
		public bool boostWarningActivated = false;
		public bool ressurectionActivated = false;
		public bool startEnableNextRessurectionTimer = false;

		private bool doubleCoinsWithMagnet = false;
	
		/// <summary>
		/// Absolute deadlines in Time.time seconds, set to zero when the power-up ends.
		/// </summary>
		private float endBoostTime = 0;
		private float endMagnetTime = 0;
		private float endInvisibilityTime = 0;
		private float endPowerUpWarningTime = 0;
		private float endRessurectionTime = 0;
		private float enableNextRessurectionTime = 0;
		public int powerUpWarningRC;
		private bool powerUpWarningActive = false;
		
		/// <summary>
		/// The Time.time at which Pause ran, or 0 if that power-up was inactive then. UnPause reads
		/// these.
		/// </summary>
		private float invisibilityPauseTime = 0;
		private float boostPausedTime = 0;
		private float magnetPausedTime = 0;
		private float ressurectionPausedTime = 0;
		private float enableNextRessurectionPauseTime = 0; 
		

		/// <summary>
		/// Looks up the GameObject named "PowerUpsManager" the first time it is read and caches its
		/// component. It returns null until such an object exists.
		/// </summary>
		public static PowerUpsManager Instance {
				get {
						if (instance == null) {
								GameObject PowerUpsManagerGO = GameObject.Find ("PowerUpsManager");
								if (PowerUpsManagerGO != null)
										instance = PowerUpsManagerGO.GetComponent <PowerUpsManager> ();
						} 
						return instance;
				}
		}

		void Start ()
		{
		}
	
		public bool IsBoostActivated {
				get {
						return this.boostActivated;
				}
		}

		public  bool IsMagnetActivated {
				get {
						return this.magnetActivated;
				}
		}

		public  bool IsInvisibilityActivated {
				get {
						return this.invisibilityActivated;
				}
		}

		public bool IsRessurectionActivated {
			get {
				return this.ressurectionActivated;
			}
		}

		/// <summary>
		/// True only when powerUpWarningRC is positive and neither boost nor invisibility is in its
		/// full phase. For example, boost in warning with invisibility off gives true, while boost
		/// at full strength gives false.
		/// </summary>
		public bool BlinkFillGaps {
				get {
						return	powerUpWarningRC > 0 &&
							!(( boostActivated && !boostWarningActivated) ||
								(invisibilityActivated && !invisibilityWarningActivated));
				}
		}
	
		public bool WillMagnetDoubleCoinValue {
				get { return doubleCoinsWithMagnet;}
				set { doubleCoinsWithMagnet = value;}
		}

		/// <summary>
		/// Records the pause moment only for timers that are running, so UnPause can move their
		/// deadlines forward.
		/// </summary>
		public void Pause ()
		{

				if (invisibilityActivated) {
						invisibilityPauseTime = Time.time;
				} else {
						invisibilityPauseTime = 0;
				}

				if (magnetActivated) {
						magnetPausedTime = Time.time;
				} else {
						magnetPausedTime = 0;
			
				}
		
				if (boostActivated) {
						boostPausedTime = Time.time;
				} else {
						boostPausedTime = 0;
				}

				if (ressurectionActivated) {
						ressurectionPausedTime = Time.time;
				} else {
						ressurectionPausedTime = 0;
					
				}


				if (startEnableNextRessurectionTimer) {
					enableNextRessurectionPauseTime = Time.time;
				} else {
					enableNextRessurectionPauseTime = 0;
				}

		
		}
	
		/// <summary>
		/// Pushes each running deadline later by the paused span. For example, a deadline of 100
		/// paused at 90 and resumed at 95 becomes 105. This relies on Pause having run first,
		/// because a pause time of 0 would add the whole clock.
		/// </summary>
		public void UnPause ()
		{
				if (invisibilityActivated) {
						endInvisibilityTime += Time.time - invisibilityPauseTime;
				}
				if (magnetActivated) {
						endMagnetTime += Time.time - magnetPausedTime;
				}
		
				if (boostActivated) {
						endBoostTime += Time.time - boostPausedTime;
				}

				if (ressurectionActivated) {
						endRessurectionTime += Time.time - ressurectionPausedTime;
				}

				if (startEnableNextRessurectionTimer) {
					enableNextRessurectionTime += (Time.time - enableNextRessurectionPauseTime);
				}


				
		}

		// Update is called once per frame
		void Update ()
		{
				// Timers advance only while the state is playingGame or playingTutorial and the
				// game is not paused.
				if (GameManager.Instance == null || 
						(GameManager.Instance.currentState == null ||
								(GameManager.Instance.currentState.Name != "playingGame" && 
										GameManager.Instance.currentState.Name != "playingTutorial") ||
								GameManager.Instance.IsPaused ()))
						return;

				// When invisibility runs out, it first enters a warning phase, and it is removed 6
				// seconds after its deadline.
				if (invisibilityActivated && Time.time > endInvisibilityTime) {
						if (!invisibilityWarningActivated) {
								ActivateInvisibilityWarning ();
						} else if (Time.time > endInvisibilityTime + 6) {
								DeactivateInvisibility ();
						}
				}
				// Boost works the same way, but the warning lasts 3 seconds. The extra speed and
				// the camera shake are already removed when the warning starts.
				if (boostActivated && Time.time > endBoostTime) {
					if (!boostWarningActivated) {
						ActivateTurboBoostWarning ();
					} else if (Time.time > endBoostTime + 3f) {
							DeactivateTurboBoost ();
					}
					
				}
				// The magnet has no warning phase and ends as soon as its deadline passes.
				if (magnetActivated && Time.time > endMagnetTime) {
						DeactivateMagnet ();
				}

				// The cooldown is only checked on frames where resurrection is not expiring. For
				// example, resurrection ending at 50 leads to ShowWings after 72.5.
				if (ressurectionActivated && Time.time > endRessurectionTime) {
						DeactivateRessurection ();
				} else if (startEnableNextRessurectionTimer && Time.time > enableNextRessurectionTime) {
					startEnableNextRessurectionTimer = false;
					DataManager.Instance.ShowWings();
				}
		}

		/// <summary>
		/// Picking the same type again resets the deadline to now plus duration rather than adding
		/// to the time left.
		/// </summary>
		internal void PickedPowerUp (PowerUpTypes powerType, float duration)
		{
				switch (powerType) {
				case PowerUpTypes.CoinMagnet:
						ActivateMagnet (duration);
						break;
				case PowerUpTypes.Invisibility:
						ActivateInvisibility (duration);
						break;
				// MegaCoin, and CoinsValue through default, have no timed effect here.
				case PowerUpTypes.MegaCoin:
						break;
				case PowerUpTypes.TurboRun:
						// Enemies are reset before the speed boost starts.
						EnemiesHandlerScript.Instance.Reset ();
						ActivateTurboBoost (duration);
						break;
				case PowerUpTypes.Ressurection:
						ActivateRessurection (duration);
						break;
				default:
						break;
				}
		}
	
		/// <summary>
		/// Ends a power-up at once, skipping any warning phase.
		/// </summary>
		internal void CancelPickedPowerUp (PowerUpTypes powerType)
		{
				switch (powerType) {
				case PowerUpTypes.CoinMagnet:
						DeactivateMagnet ();
						break;
				case PowerUpTypes.Invisibility:
						DeactivateInvisibility ();
						break;
				case PowerUpTypes.MegaCoin:
						break;
				case PowerUpTypes.TurboRun:
						DeactivateTurboBoost ();
						break;
				case PowerUpTypes.Ressurection:
						DeactivateRessurection ();
						break;
				default:
						break;
				}
		}

		/// <summary>
		/// Resets everything for a new game, so all power-ups are off and no timers are pending
		/// afterwards.
		/// </summary>
		internal void ClearAll() {
			// Zero out power-up warning timer for next game
			powerUpWarningRC = 0;
			// Invalidate time variables that track pauses for next game
			invisibilityPauseTime = boostPausedTime = magnetPausedTime = 
				ressurectionPausedTime = enableNextRessurectionPauseTime = 0;
			
			// Turn off any active power-ups
			if (magnetActivated) 
				DeactivateMagnet();
			if (boostActivated) 
				DeactivateTurboBoost();
			if (invisibilityActivated) 
				DeactivateInvisibility();
			if (ressurectionActivated)
				DeactivateRessurection ();
			
			// DeactivateRessurection, just above, starts the cooldown, so this block must come
			// after it to cancel that cooldown too.
			if (startEnableNextRessurectionTimer) {
				startEnableNextRessurectionTimer = false;
				enableNextRessurectionTime = 0;
			}
		}



		//	 Implemented power up logic
		private void ActivateTurboBoost (float duration)
		{
				Debug.Log ("Boost Activated: duration: " + duration);
				// Picking boost again also resets boostWarningActivated, which returns it to the
				// full phase.
				endBoostTime = Time.time + duration;
				boostActivated = true;
				boostWarningActivated = false;
				GameManager.Instance.PlayerController.ActivateTurboSpeed (SpeedBoost);
				GameManager.Instance.RunInAutoMode = true;
				GameManager.Instance.PlayerController.DisableTrippingInput ();
				SoundsManager.Instance.PlaySoundEffect (SoundsManager.LevelSoundsEnum.GetTurbo, false);

			Camera.mainCamera.GetComponent<FollowCam>().Shake(new Vector3(0.03f,.03f,0.03f));
		}
	
		/// <summary>
		/// Removes the speed and shake at the start of the warning. DeactivateTurboBoost checks
		/// this flag so it does not remove them twice.
		/// </summary>
		private void ActivateTurboBoostWarning ()
		{
				boostWarningActivated = true;
				GameManager.Instance.PlayerController.DeactivateTurboSpeed (SpeedBoost);
			Camera.mainCamera.GetComponent<FollowCam>().StopShaking();
				PowerUpEffectManager.instance.TogglePowerUp (PowerUpTypes.TurboRun);
		}

		/// <summary>
		/// Picking invisibility again during its warning returns it to the full phase.
		/// </summary>
		private void ActivateInvisibility (float duration)
		{
				
				endInvisibilityTime = Time.time + duration;
				invisibilityActivated = true;
				invisibilityWarningActivated = false;

			SoundsManager.Instance.PlaySound (SoundsManager.LevelSoundsEnum.ShadowLoop, true);

				// Only fire off powerUp effects if boost isn't already on
				if (!boostActivated)
						PowerUpEffectManager.instance.ActivatePowerUp (PowerUpTypes.Invisibility);

				
		}

		private void ActivateInvisibilityWarning ()
		{
				invisibilityWarningActivated = true;
				PowerUpEffectManager.instance.TogglePowerUp (PowerUpTypes.Invisibility);
				
		}

		private void ActivateMagnet (float duration)
		{
				magnetActivated = true;
				endMagnetTime = Time.time + duration;
				PowerUpEffectManager.instance.ActivatePowerUp (PowerUpTypes.CoinMagnet);

				SoundsManager.Instance.PlaySoundEffect(SoundsManager.LevelSoundsEnum.VortexGet, false);
				SoundsManager.Instance.PlaySoundEffect(SoundsManager.LevelSoundsEnum.VortexLoop, true);
		}

		/// <summary>
		/// Any pending cooldown from an earlier resurrection is cancelled, so ShowWings does not
		/// fire while this one is active.
		/// </summary>
		private void ActivateRessurection(float duration)
		{
				ressurectionActivated = true;
				startEnableNextRessurectionTimer = false;
				enableNextRessurectionTime = 0;
				endRessurectionTime = duration + Time.time;
				PowerUpEffectManager.instance.ActivatePowerUp (PowerUpTypes.Ressurection);
			
		}

		private void DeactivateRessurection() {
				ressurectionActivated = false;
				endRessurectionTime = 0;

				// Start timer for next ressurection
			enableNextRessurectionTime = 22.5f + Time.time;
				startEnableNextRessurectionTimer = true;
			
				// Turn off effects
				PowerUpEffectManager.instance.DeactivatePowerUp (PowerUpTypes.Ressurection);
			
		}
	
		/// <summary>
		/// Switches the magnet off and stops its looping sound.
		/// </summary>
		private void DeactivateMagnet ()
		{
				magnetActivated = false;
				endMagnetTime = 0;
				PowerUpEffectManager.instance.DeactivatePowerUp (PowerUpTypes.CoinMagnet);

				SoundsManager.Instance.StopSound(SoundsManager.LevelSoundsEnum.VortexLoop);
		}
	
		private void DeactivateInvisibility ()
		{
				invisibilityActivated = false;
				invisibilityWarningActivated = false;
				endInvisibilityTime = 0;
				PowerUpEffectManager.instance.DeactivatePowerUp (PowerUpTypes.Invisibility);

				SoundsManager.Instance.StopSound(SoundsManager.LevelSoundsEnum.ShadowLoop);
		}

		private void DeactivateTurboBoost ()
		{
				// Speed and shake are removed here only if the warning phase has not already
				// removed them.
				if (boostActivated && !boostWarningActivated) {
						GameManager.Instance.PlayerController.DeactivateTurboSpeed (SpeedBoost);
						Camera.mainCamera.GetComponent<FollowCam>().StopShaking();
				}
				boostActivated = false;
				boostWarningActivated = false;
				endBoostTime = 0;
				PowerUpEffectManager.instance.DeactivatePowerUp (PowerUpTypes.TurboRun);

				SoundsManager.Instance.StopSound(SoundsManager.LevelSoundsEnum.FireSpeedLoop);
				GameManager.Instance.RunInAutoMode = false;

				GameManager.Instance.PlayerController.EnableTrippingInput ();
		}


}
