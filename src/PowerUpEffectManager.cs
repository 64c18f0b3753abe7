using UnityEngine;
using System.Collections.Generic;

public class PowerUpEffectManager : MonoBehaviour {
	
	public Color PlayerCurrentBodyColor { get; set; }
	public Color PlayerNextBodyColor { get; set; }
	
	private Dictionary<PowerUpTypes, PowerUpEffect> effectsList;
	private PowerEffectComparer effectComparer;
	private PowerUpEffect currentEffect;
	private PowerUpEffect nextEffect;
	private List<PowerUpEffect> activeEffects;
	
	static PowerUpEffectManager _instance = null;
	
	public static PowerUpEffectManager instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(PowerUpEffectManager)) as PowerUpEffectManager;
				
			}
			
			return _instance;
		}
	}
	
	
	void Awake() {
		PlayerCurrentBodyColor = Color.white;
		PlayerNextBodyColor = Color.white;
		
		effectComparer = new PowerEffectComparer();
	}
	
	// Use this for initialization
	void Start () {
		effectsList = new Dictionary<PowerUpTypes, PowerUpEffect>();
		effectsList.Add(PowerUpTypes.CoinMagnet, new MagnetEffect(12));							//index=12
		effectsList.Add(PowerUpTypes.Invisibility, new InvisibilityEffect(13));				//index=13
		effectsList.Add(PowerUpTypes.TurboRun, new TurboRunEffect(14));							//index=14
		effectsList.Add(PowerUpTypes.Ressurection, new RessurectionEffect(10));				//index=10
		
		activeEffects = new List<PowerUpEffect>();
	}
	
	// Update is called once per frame
	void Update () {
		if(activeEffects != null && activeEffects.Count > 0) {
			foreach( PowerUpEffect pu in activeEffects ) {
				pu.Update();
			}
		}
	}
	
	public void ActivatePowerUp(PowerUpTypes powerupType) {
		PowerUpEffect pu = effectsList[powerupType];
		
		
		
		if(!activeEffects.Contains(pu)) {
			activeEffects.Add(pu);
			
			if(activeEffects.Count == 1) {			// if it's the first active effect, then turm it on.
				PlayerCurrentBodyColor = Color.white;
				PlayerNextBodyColor = Color.white;
				
				currentEffect = pu;
				currentEffect.TurnOnEffect();
				
			} else if(pu.ChangesBodyColor) {//lets check if it is the main thing changing body color
				
				if(currentEffect.ChangesBodyColor) {			//Case where the current effect is already the main body changer
					
					if(currentEffect.Weight < pu.Weight) {		//Case where we have a main bodycolor changer with more importance to what we currently have
						
						if(nextEffect == null) {				//if we don't have an earlier stored next effect, the current one becomes storable
							nextEffect = currentEffect;
						} else {
							SetNextEffect();					// we have two previous effects, one that is the next one for sure and another one that can change
																// so we sort and set the next effects, the others stay as being active (i.e. rewards from powerups that are not transitioning)
						}
						
						PlayerCurrentBodyColor = currentEffect.TargetBodyColor;
						PlayerNextBodyColor = pu.TargetBodyColor;
						
						
						currentEffect.TurnOffEffect();
						pu.TurnOnEffect();
						
						currentEffect = pu;
						
					} else {								//Case where new effect is less "important" transitioning to add powers than the main body color changer and we store it to go back next
						
						if(nextEffect == null || activeEffects.Count == 2) {
							nextEffect = pu;
						} else {
							SetNextEffect();
						}
						
					}
				} else {//what happens if the current effect is not the main body color changer and the new one is
					currentEffect = pu;
					currentEffect.TurnOnEffect();
	
				}
				
			}	else {		//this effect just applies additional powers, therefore no need to transition
				pu.TurnOnEffect();
				
			}
			
			
			
		} else {	//if already on the list then it was collected and therefore needs to renew time (for all types of powerups except booster)
			
			
			int ind = activeEffects.IndexOf(pu);
			if(activeEffects[ind].ChangesBodyColor && activeEffects[ind].IsActive) {
				PlayerCurrentBodyColor = activeEffects[ind].TargetBodyColor;
				
				activeEffects[ind].TurnOnEffect();
				
			} else if(!activeEffects[ind].ChangesBodyColor && activeEffects[ind].IsActive){
				
				if(activeEffects[ind].ToggleEffect) {
					activeEffects[ind].TurnOnEffect();
				} else {
					//do nothing Additional PowerUps just get renewed
				}
			}
			
		}
	}
	
	private void SetNextEffect() {
		
		activeEffects.Sort(effectComparer);
		if(activeEffects.Count >= 2) {
			
			for(int i=0; i<activeEffects.Count; i++) {
				Debug.Log("Active Effect[ "+i+"] = "+ activeEffects[i].Weight);
			}
			
			for(int i = activeEffects.Count-2; i>=0; i--) {
				
				if(activeEffects[i].ChangesBodyColor ) {	// this might look dumb, bc we are calling it again this is in the Activate() method
					nextEffect = activeEffects[i];
					break;
				}
			}
		}
	}
	
	public void TogglePowerUp(PowerUpTypes powerupType) {
		
		int index = activeEffects.IndexOf(effectsList[powerupType]);
		
		if(index != -1) {
			activeEffects[index].ToggleEffect = true;
		}
		
	}
	
	public void DeactivatePowerUp(PowerUpTypes powerupType) {
	
	var index = activeEffects.IndexOf(effectsList[powerupType]);
		if(index != -1) {
			
			if(activeEffects[index] == currentEffect) {//Set Back Next Effect - if it has it else the white base color
			
				if(nextEffect != null) {
					
					PlayerCurrentBodyColor = currentEffect.TargetBodyColor;
					
					currentEffect = nextEffect;
				
					if(currentEffect.CanToggle && !currentEffect.ToggleEffect) {
						PlayerNextBodyColor = currentEffect.TargetBodyColor;
					} else {
						PlayerNextBodyColor = Color.white;
					}
					
					activeEffects[index].TurnOffEffect();
					currentEffect.TurnOnEffect();
					
					activeEffects.RemoveAt(index);
					nextEffect = null;
					
					SetNextEffect();
					
				} else {
					
					PlayerNextBodyColor = Color.white;
					
					activeEffects[index].TurnOffEffect();
					activeEffects.RemoveAt(index);
					currentEffect = activeEffects.Count > 0 ? activeEffects[0] : null;
				}
				
				
			} else if (nextEffect != null && activeEffects[index] == nextEffect) {
				
				if(nextEffect.IsActive) {
					activeEffects[index].TurnOffEffect();
				}
				
				nextEffect = null;
				activeEffects.RemoveAt(index);
				SetNextEffect();
			} else {
				
				if(activeEffects[index].IsActive) {
					
					if(activeEffects[index].ChangesBodyColor) {//after deactivating the querated items we need to revert the body color to the next one that changes it and is active
						PlayerCurrentBodyColor = currentEffect.TargetBodyColor;
						if(nextEffect != null) {
							PlayerNextBodyColor = nextEffect.TargetBodyColor;
						} else {
							PlayerNextBodyColor = Color.white;
						}
					   
					}
					activeEffects[index].TurnOffEffect();
				}
				activeEffects.RemoveAt(index);
				
			}
			
			Debug.Log("Power Up Removed: " + powerupType + " active effects count: " + activeEffects.Count);
			
		} else {
			
			Debug.Log("PowerUpEffectsManager::error: Power up to be deactivated was not found in the list of active effects. : " + powerupType);
			
		}
	}
	
	internal void ClearAllEffects() {
		foreach( PowerUpEffect pu in activeEffects ) {
			if(pu.IsActive) {
				pu.TurnOffEffect();
			}
		}
		activeEffects.Clear();
		//reseting material settings
		GameManager.Instance.Player.PlayerMaterial.SetColor("_Color", Color.white);
		GameManager.Instance.Player.PlayerMaterial.SetFloat("_RimPower", 11.0f);
		GameManager.Instance.Player.PlayerMaterial.SetFloat("_ApplyColor", 1.0f);
		GameManager.Instance.Player.PlayerMaterial.SetFloat("_Amount", 0.0f);
		GameManager.Instance.Player.PlayerMaterial.SetFloat("_ApplyInnerColor", 0.0f);
		currentEffect = null;
		nextEffect = null;
	}
	
}
