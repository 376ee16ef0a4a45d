/*
 * Swings an object sideways around its starting local position and can spin it about its forward
 * axis. It either moves all the time or only while the player is within Distace.
 */
using UnityEngine;

public class MakeMeMove : MonoBehaviour 
{
 
	private Vector3 startPos;
	public float speed = 2F;
	public float delta = 1.5F; 
	[Range(0,15)]
	public float Distace = 0;
	public bool Rotate;
	private GameObject player;
	public bool StopWithMagnitude;
	private float timer;
	
	
	// Use this for initialization
	private void Start () 
	{
		startPos = transform.localPosition;
		player = GameObject.Find("Player");
		timer = 0;
	}
 
	// Update is called once per frame
	private void Update () 
	{
		var position = startPos;
		var offsetFromPlayer = transform.position - player.transform.position;
		if (StopWithMagnitude)
		{
			// Here the phase comes from timer, not from game time, so the swing pauses in place
			// when the player is far away and resumes from that point.
			if (offsetFromPlayer.magnitude < Distace)
			{
				// Each frame adds a fixed 0.01, so swing speed depends on frame rate.
				timer += .01f;
				position.x += delta * Mathf.Sin(timer * speed);
				transform.localPosition = position;
			}

			if (Rotate)
				transform.Rotate(Vector3.forward * speed * 2f);
		}
		else
		{
			// Local x oscillates between startPos.x − delta and startPos.x + delta; with the
			// default delta, that is ±1.5.
			position.x += delta * Mathf.Sin(Time.time * speed);
			transform.localPosition = position;
			
			// Turns speed × 2 degrees per frame.
			if (Rotate)
				transform.Rotate(Vector3.forward * speed * 2f);

		}
	}
	
}
