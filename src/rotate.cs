/*
 * Spins the object about the vertical axis in one of two modes, and stops for good once it touches
 * anything not tagged road. Proximity mode spins only while the object named Player is within
 * distance, with growing speed; constant mode spins at a steady rate.
 */
using UnityEngine;

public class rotate : MonoBehaviour
{
	[SerializeField]float speed;
	bool stopRotating;
    public Dir Direction;
	GameObject player;
    [Range(10,100)]public float distance = 10;
    public bool RotateWithoudMagnitute;
    public enum Dir{left ,right}
	void Start ()
	{
		player = GameObject.Find ("Player");
        // Constant mode uses a fixed 60 degrees per second, replacing the serialized speed.
        if(RotateWithoudMagnitute)
            speed = 60;
    }

	// Update is called once per frame
	void Update ()
    {
        if (!RotateWithoudMagnitute)
        {
            Vector3 distanceOfTwo = transform.position - player.transform.position;
            if (!stopRotating && distanceOfTwo.magnitude < distance)
            {
                // Speed accumulates and is applied as degrees per frame, not per second. At 8
                // units away and 60 fps, it grows by about 0.067 each frame.
                speed += Time.deltaTime * (distanceOfTwo.magnitude) / 2;
                if (Direction == Dir.right)
                    transform.Rotate(Vector3.up * speed);
                if (Direction == Dir.left)
                    transform.Rotate(-Vector3.up * speed);
            }
        }
        else
        {
            if (!stopRotating)
            {
                if (Direction == Dir.right)
                    transform.Rotate(Vector3.up * speed * Time.deltaTime);
                if (Direction == Dir.left)
                    transform.Rotate(-Vector3.up * speed * Time.deltaTime);
            }
        }
	}

	 void OnCollisionEnter(Collision other)
	{
		if(!other.collider.CompareTag("road"))
		{
			stopRotating = true;
		}
	}
}
