/*
 * Counts player trips and kills the player once more than numberOfTripAllowed happen before the
 * count resets. Setting tripTriggered to true runs OnTrip and then flags the enemies handler. A
 * legal trip schedules Reset after TimeToResetTrip, and each new trip cancels the pending reset.
 */
using UnityEngine;

public class TripHandlerScript : MonoBehaviour
{
    public int numberOfTripAllowed;
    public float TimeToResetTrip;
    int tripCount = 0;

    private static TripHandlerScript _instance = null;
    public static TripHandlerScript Instance
    {
        get
        {
            if (_instance == null)
            {
				_instance = FindObjectOfType(typeof(TripHandlerScript)) as TripHandlerScript;
            }
            return _instance;
        }
    }

    public int TripCount
    {
        get { return tripCount; }
    }
    bool _tripTriggered;
    public bool tripTriggered{
        get{return _tripTriggered;}
        set
        {
            
            _tripTriggered = value;
            if (_tripTriggered) 
            {
                OnTrip();
                EnemiesHandlerScript.Instance.tripTriggered = true;
            }
        }
    }
    void Awake()
    {
        tripCount = 0;
    }

    void OnTrip()
    {
        // E.g. with numberOfTripAllowed 1, a first trip makes the count 1 and is legal; a second
        // one before Reset runs makes it 2 and the player dies.
        if(tripTriggered){
            CancelInvoke("Reset");
            tripCount++;
            
            if(tripCount > numberOfTripAllowed){
                OnDeath();
            }else{
                OnLegalTrip();
                SoundsManager.Instance.PlaySoundEffect(SoundsManager.LevelSoundsEnum.Trip);
            }
            // Clearing the flag goes back through the setter, which does nothing for false.
            tripTriggered = false;
        }
    }

    internal void OnDeath()
    {
        GameManager.Instance.PlayerController.Die(this.gameObject);
        tripCount = 0;
    }

    void OnLegalTrip()
    {
        // Trips during the tutorial do not add to the trips-without-dying progress.
        if(GameManager.Instance.currentState.Name != "playingTutorial"){
            GameManager.Instance.DataForAchievementsProgress.NumberOfTripsWithoutDying++;
        }
        Invoke("Reset", TimeToResetTrip);
    }

    public void Reset()
    {
        CancelInvoke("KillPlayer");
        tripCount = 0;
    }
}
