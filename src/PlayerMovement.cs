/*
 * Test controller that moves a CharacterController forward each frame, adds gravity and a
 * Space-key jump, and turns with the arrow keys. An on-screen button toggles pausing, and the
 * device's X tilt, rounded to two decimals, is shown in a debug label.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour {

  
   

    CharacterController controller;
    float speed;
    Vector3 moveDir;
    float gravity;
    float jumpForce;
    float verticalSpeed;
    bool turnKeyHeld;
    float lastTiltX;
    float deviceTiltX;
    float currXDelta;
    string debugMsg1;
    bool isPaused;
    Vector3 targetPosition;



	// Use this for initialization
	void Start () {
        controller = GetComponent<CharacterController>();
        speed = 20f;
        gravity = -10f;
        jumpForce = 50f;
        lastTiltX = 0f;
        isPaused = false;
        
      
	}
	
	// Update is called once per frame
	void Update () {

      
        // Rounding to hundredths (0.1234 becomes 0.12) makes small sensor jitter compare equal, so
        // the tilt delta updates only on a visible change.
        deviceTiltX = Mathf.Round(Input.acceleration.x * 100) / 100;
        if (!Mathf.Approximately(0f, lastTiltX - deviceTiltX))
        {
            currXDelta = (lastTiltX - deviceTiltX);
            lastTiltX = deviceTiltX;
            targetPosition = transform.position + (transform.right * currXDelta);
        }
        debugMsg1 = "AccelX: " + deviceTiltX + ", forward: " + transform.forward;

        if (!isPaused)
        {

            // Move takes a displacement, so moveDir is this frame's step: forward speed times
            // frame time plus the vertical speed (jump and gravity) times frame time.
            moveDir = transform.forward * Time.deltaTime * speed;
            if (controller.isGrounded)
            {
                verticalSpeed = Input.GetKey(KeyCode.Space) ? jumpForce : 0f;
            }
            verticalSpeed += gravity * Time.deltaTime;
            moveDir += new Vector3(0, verticalSpeed * Time.deltaTime, 0);

            // The facing turns 90 degrees once per press, not on every frame the key is held.
            if (Input.GetKey(KeyCode.LeftArrow) && !turnKeyHeld)
            {
                transform.forward = -transform.right;
            }
            if (Input.GetKey(KeyCode.RightArrow) && !turnKeyHeld)
            {
                transform.forward = transform.right;
            }            
            turnKeyHeld = Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.RightArrow);
           	if(controller!=null)
           	{
                controller.Move(moveDir);
           	}
            
            

        }



	}

    void OnGUI()
    {
        GUI.Label(new Rect(10, 10, 300, 50), debugMsg1);
        if (GUI.Button(new Rect(Screen.width - 70, 20, 60, 20), "Pause"))
        {
            isPaused = !isPaused;
        }
    }


}
