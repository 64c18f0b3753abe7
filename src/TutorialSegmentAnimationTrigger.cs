/*
 * Plays the parent tutorial segment's animation the first time the player enters this trigger. The
 * segment's EnterOnce flag, set here, blocks any later entries.
 */
using UnityEngine;

public class TutorialSegmentAnimationTrigger : MonoBehaviour {
    TutorialSegment parentSegment;
    
    // Use this for initialization
    void Start()
    {
        // The trigger must be a direct child of a TutorialSegment. Otherwise parentSegment stays
        // null and entries are ignored.
        parentSegment = transform.parent.GetComponent<TutorialSegment>();
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player" && parentSegment != null && !parentSegment.EnterOnce)
        {
            parentSegment.PlayAnimation();
            parentSegment.EnterOnce = true;
        }
    }
	
}
