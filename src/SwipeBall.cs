/*
 * Moves a ball sideways by dragging across the ground plane while it also creeps forward each
 * physics step. Update turns a drag into a clamped target and eases toward it. FixedUpdate pushes
 * the ball forward, and after the stage completes it zeroes the ball's velocity and also slides
 * the level object.
 */
using UnityEngine;

public class SwipeBall : MonoBehaviour {
    // Start is called before the first frame update
    public static SwipeBall SwipeBallClass;
    public Rigidbody BallRb;

    private Vector3 velocity;
    private Vector2 LastMousePosition;
    GameObject CurrentLevel;
    public float ForwardSpeed;
    bool MoveByTouch;

    Vector3 _mouseStartPos;
    Vector3 PlayerStartPos;
    float YPos;
   
    [Range(1,100)]
    public float maxAcceleration = 1;
    void Start()
    {
        SwipeBallClass = this;
        BallRb = GetComponent<Rigidbody>();
        CurrentLevel = GameObject.FindWithTag("level");
        // Overrides whatever value the inspector gave maxAcceleration.
        maxAcceleration = 8;
        ForwardSpeed = .5f;
        YPos = transform.position.y;
    }

    // Update is called once per frame
    void Update()
    {
    	 if(Input.GetMouseButtonDown(0))
        {
            MoveByTouch = true;
            Plane _plane = new Plane(Vector3.up, 0);
            float dist;
            Ray _ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (_plane.Raycast(_ray, out dist))
            {
                // The drag start pairs the cursor's hit point on the plane y = 0 with the ball's
                // position at that moment, so later motion follows the drag offset rather than the
                // absolute cursor.
                _mouseStartPos = _ray.GetPoint(dist);
                PlayerStartPos = transform.position;
            }
        }
        else if(Input.GetMouseButtonUp(0))
        {
            MoveByTouch = false;
        }

        if (MoveByTouch && MenuMangarer_ColorBlocks.MenuMangarer_ColorBlocksCls.GameStateOn)
        {
            Plane _plane = new Plane(Vector3.up, 0);
            float dist;
            Ray _ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            if (_plane.Raycast(_ray, out dist))
            {
                Vector3 dragValue = _ray.GetPoint(dist) - _mouseStartPos;

                Vector3 targetPos = PlayerStartPos + dragValue;
                // Keeps the target within x of -5.5 to 5.5. At 60 fps with maxAcceleration 8, the
                // ball closes about 8/60, roughly 13 percent, of the remaining gap each frame.
                targetPos.x = Mathf.Clamp(targetPos.x, -5.5f, 5.5f);
                transform.position = Vector3.Lerp(transform.position, targetPos, Time.deltaTime * maxAcceleration);

            }
        }
        
    }
    void FixedUpdate(){
        if(BallManager.BallManagerClass.IstageCompleted){
            BallRb.velocity = Vector3.zero;
            CurrentLevel.transform.Translate(CurrentLevel.transform.forward * Time.deltaTime);
            // With ForwardSpeed 0.5, the ball moves half of the normal one unit per second once
            // the stage is done.
            BallRb.MovePosition(transform.position + transform.forward * ForwardSpeed * Time.fixedDeltaTime);
            return;
        }
        if(MenuMangarer_ColorBlocks.MenuMangarer_ColorBlocksCls.GameStateOn)
        BallRb.MovePosition(transform.position + transform.forward * Time.fixedDeltaTime);
    }
   
}
