/*
 * Moves the player at the velocity stored in direction, applied every physics step while awake.
 * Holding space or the mouse button turns it each frame, and the tutorial calls turnPlayer
 * directly. resetPlayer must run before freezePlayer or FixedUpdate, because it fetches the
 * Rigidbody they use.
 */
using UnityEngine;

public class PlayerManager : ManagerBase 
{
    private Rigidbody rigidBody;
    private Vector3 direction;
    private bool awake;
    private float speed = 3;
    
    // Use this for initialization

    public void resetPlayer()
    {
        awake = false;
        transform.position = Vector3.zero;
        direction = new Vector3(0, speed, 0);
        rigidBody = GetComponent<Rigidbody>();
        transform.localRotation = Quaternion.Euler(0, 0, 45);
        // Direction starts as (0, speed) rotated 45 degrees to match the sprite; with speed 3 that
        // gives about (-2.12, 2.12).
        direction = Quaternion.Euler(0, 0, 45) * direction;
        rigidBody.useGravity = false;

		clearTrail ();
    }

    public void awakePlayer()
    {
        awake = true;
        // A 60-second trail keeps the whole path visible, and clearTrail erases it by setting the
        // time to 0.
        GetComponentInChildren<TrailRenderer>().time = 60;
        
    }

    public void setSpeed(float _speed)
    {
        speed = _speed;
    }

    public void setPosition(Vector3 position)
    {
        transform.position = position;
    }

    public void freezePlayer()
    {
        awake = false;
        rigidBody.useGravity = false;
        rigidBody.velocity = Vector3.zero;
    }

	public void clearTrail(){
		GetComponentInChildren<TrailRenderer>().time = 0;
	}
    private bool held = false;
    // Update is called once per frame
    void Update()
    {
        if (!awake)
        {
            // Clearing held stops a press held while asleep from turning the player after it wakes.
            held = false;
            return;
        }
        if (Input.GetKeyDown(KeyCode.Space) || Input.GetMouseButtonDown(0))
        {
            held = true;
        }
        if (Input.GetKeyUp(KeyCode.Space) || Input.GetMouseButtonUp(0))
        {
            held = false;
        }

        if (held)
        {
            turnPlayer();
        }
    }

    

    public void turnPlayer()
    {
        transform.localRotation = Quaternion.Euler(0, 0, 15) * transform.localRotation;
        // Each turn also grows the speed by 0.09%, so 100 turns give about 1.094 times the speed.
        direction = Quaternion.Euler(0, 0, 15) * direction * 1.0009f;

        // The sound starts only when none is playing, so holding a turn does not restart it every
        // frame.
        if (!soundManager.audioSource.isPlaying)
        {
            soundManager.playTurnSound();
        }
    }

    // FixedUpdate is called every X seconds
    void FixedUpdate()
    {
        if (!awake)
        {
            return;
        }
        rigidBody.velocity = direction;
    }
}
