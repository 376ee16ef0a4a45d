/*
 * Once this object touches a collider tagged road, it bobs along its local z axis every frame.
 */
using UnityEngine;

public class AddWaveMove : MonoBehaviour
{

    float Timer;

    bool jump;


    public float heightY = 5f;
    public float Speed = 5f;

    private Transform player;
    private Rigidbody rb;

    private void Start()
    {
        player = GameObject.Find("Player").transform;
    }

    public void Update()
    {
        if (jump)
        {
            Timer += Time.deltaTime;
            // Abs keeps z between 0 and -heightY, and the absolute sine repeats every pi/Speed
            // seconds, about 0.63 s at Speed 5.
            float transformedHeight = Mathf.Abs(heightY * Mathf.Sin(Speed * Timer));
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, -transformedHeight);
        }
    }

    void OnCollisionEnter(Collision other)
    {
        if (other.collider.CompareTag("road"))
        {
            jump = true;
        }

    }
}
