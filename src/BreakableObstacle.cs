/*
 * Defines a breakable trip obstacle. The player's touch, or an object on layer 13, breaks it.
 * Breaking hides the idle mesh and the tutorial arrow, plays the break animation and sound, and
 * starts particles through an ActiveParticles message. It also spawns a reward half the time. A
 * player hit with no trips recorded counts toward an achievement, and in the tutorial it kills the
 * player a second later. A layer-13 break outside the tutorial adds to a stored broken-vase count.
 * While auto mode is on, Update enlarges the trigger.
 */
using UnityEngine;

public class BreakableObstacle : TripObstacle
{
    public Animation meshAnimation;
    public GameObject idleMesh;
    public GameObject rewardPrefab;
    public Transform rewardTransform;
	
	public BreakableObstacleArrow arrow;

    private bool isBroken;
    public bool IsBroken { get { return this.isBroken; } set { this.isBroken = value; } }
    private bool lastAutoMode;
	
	
	private void BreakObstacle()
	{
		// The isBroken guard lets an obstacle break only once, until IsBroken is set back to false
		// from outside.
		if (!isBroken)
		{
			isBroken = true;
			gameObject.SendMessage("ActiveParticles", SendMessageOptions.DontRequireReceiver);
			
			if (idleMesh != null)
				idleMesh.SetActiveRecursively(false);
			
			if (arrow != null)
				arrow.gameObject.SetActiveRecursively(false);
			
			if (meshAnimation != null)
			{
				meshAnimation.gameObject.SetActiveRecursively(true);
				meshAnimation.Play();
                SoundsManager.Instance.PlaySoundEffect(SoundsManager.LevelSoundsEnum.BreakVase, false);

                // Random.Range(0, 2) with ints returns 0 or 1, so the reward appears half the
                // time. It also needs both the prefab and the spawn transform.
                if (rewardPrefab != null && rewardTransform != null && UnityEngine.Random.Range(0, 2) == 1)
                {
                    GameObject reward = (GameObject)Instantiate(rewardPrefab, rewardTransform.position, Quaternion.identity);
                    // The reward faces along the parent's forward, so the obstacle must have a
                    // parent. Parenting the reward to the obstacle ties its lifetime to the
                    // obstacle.
                    reward.transform.forward = transform.parent.forward;
                    reward.transform.parent = transform;
                }
			}
		}
	}
    void Tapped()
    {
        MenuManager.Instance.hudRef.IgnoreDoubleTouch();
    }
	protected override void Start ()
	{
		base.Start ();
		
		// The obstacle starts unbroken: the animated mesh is hidden and the idle mesh is shown.
		// The arrow stays visible only while the tutorial is on.
		if (meshAnimation != null)
			meshAnimation.gameObject.SetActiveRecursively(false);
		
		if (idleMesh != null)
			idleMesh.SetActiveRecursively(true);

        if (arrow != null && !DataManager.Instance.isTutorialOn)
			arrow.gameObject.SetActiveRecursively(false);
	}
	
	protected override void Update ()
	{
		base.Update ();
        // lastAutoMode caches the last auto-mode value, so the collider is resized only when the
        // mode changes, not every frame.
        if (GameManager.Instance.RunInAutoMode != lastAutoMode)
        {
            lastAutoMode = GameManager.Instance.RunInAutoMode;
            // make trigger bigger when in AAM mode so we don't destroy a vase with display objects
            if (GameManager.Instance.RunInAutoMode)
                gameObject.GetComponent<BoxCollider>().size = new Vector3(10, 2, 2);
            else
                gameObject.GetComponent<BoxCollider>().size = new Vector3(1, 1, 1);
        }
	}
	
	protected override void OnPickup (GameObject player)
	{
        // A touch from more than 4 units away is ignored unless the state is "playingGame".
        if (Vector3.Distance(player.transform.position, transform.position) > 4 && GameManager.Instance.currentState.Name != "playingGame")
        {
            Debug.Log("Illegal Colission avoided!");
            return;
        }
		if (!IsBroken)
		{
            // The achievement counter is checked before base.OnPickup runs, using the trip count
            // as it stood before this hit.
            int tripCountBeforeHit = TripHandlerScript.Instance.TripCount;
            if (tripCountBeforeHit == 0)
            {
                GameManager.Instance.DataForAchievementsProgress.NumberOfCrashInBreakableObstacleWithoutDying++;
            }
			BreakObstacle();
			base.OnPickup (player);

            if (GameManager.Instance.currentState.Name == "playingTutorial" && tripCountBeforeHit == 0)
            {
                // In the tutorial, a first trip into the obstacle ends the run after 1 second
                // through KillPlayer.
                Invoke("KillPlayer", 1.0f);
            }
        }
	}
	
	protected override void TriggerEntered(Collider other)
	{
		base.TriggerEntered (other);
		// This also requires that the obstacle is not yet broken. The other object is destroyed,
		// so it breaks at most one obstacle.
		if (other.gameObject.layer == 13 && !isBroken)
		{
			BreakObstacle();
			Destroy(other.gameObject);

            if (GameManager.Instance.currentState.Name != "playingTutorial")
            {

                // increment number of broken vases
                int brokenVaseCount = 0;

                // A missing key counts as 0, so the first stored value is 1.
                if (PlayerPrefs.HasKey("BrokenVaseCount"))
                {
                    brokenVaseCount = PlayerPrefs.GetInt("BrokenVaseCount");
                }
                else
                {
                    brokenVaseCount = 0;
                }

                brokenVaseCount++;

                // store it in PlayerPrefs
                PlayerPrefs.SetInt("BrokenVaseCount", brokenVaseCount);
                
                // Save writes PlayerPrefs to disk on every break, so the count survives a crash.
                PlayerPrefs.Save();
                GameManager.Instance.DataForAchievementsProgress.NumberOfVaseBreak++;
            }
		}
	}

    void KillPlayer()
    {
        Debug.Log("Killed by Invoked Kill Player from BreakableObstacle Script");
        GameManager.Instance.PlayerController.Die(gameObject, true);
    }
}
