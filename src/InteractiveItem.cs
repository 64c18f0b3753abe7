/*
 * Forms the base for track items the player can touch. When the player's trigger enters, it sends
 * InteractiveItemCollision to the player and then calls OnPickup. Any other collider goes to
 * TriggerEntered, which subclasses override.
 */
using UnityEngine;

/// <summary>
/// Base class that defines any interactive element, to be picked up by a player
/// </summary>

public class InteractiveItem : MonoBehaviour 
{
    public float spawnTime = 0.0f;
	public int SpawningWeight;
    public float itemHeight;
    public Vector3 itemSize;
    public bool OnlyCenter=true;
	public int BatchValue=1;

    /// <summary>
    /// Start the time for interactive item.
    /// </summary>
    protected virtual void Start() {
        // realtimeSinceStartup ignores Time.timeScale, so spawnTime is unaffected by slow motion
        // or pause.
        spawnTime = Time.realtimeSinceStartup;
    }

	/// <summary>
    /// For now we do nothing here
    /// </summary>
	protected virtual void Update () {}

	/// <summary>
    /// Handles the collision as detecting triggers on the PowerUp prefabs
    /// </summary>
	private void OnTriggerEnter(Collider other)
	{
        if (other.tag == "Player")
        {
            // The message goes out before OnPickup. The player's handler sees the item before a
            // subclass changes its state.
            other.SendMessage("InteractiveItemCollision", this, SendMessageOptions.DontRequireReceiver);
            OnPickup(other.gameObject);
        }
        else
        {
            TriggerEntered(other);
        }
	}
	protected virtual void TriggerEntered(Collider other) {}
	protected virtual void OnPickup(GameObject player){}
}
