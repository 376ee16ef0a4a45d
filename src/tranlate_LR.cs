/*
 * Slides the object along world X between 0 and RL, or 0 and -RL when LeftRight is off, keeping Y
 * and Z. With speed 2 and RL 4, each sweep takes two seconds.
 */
using UnityEngine;

public class tranlate_LR : MonoBehaviour {
[SerializeField]float speed;

[SerializeField]float RL;
public bool LeftRight;
public bool Rotate; 


void Update () {
    if(LeftRight)
      transform.position = new Vector3(Mathf.PingPong(Time.time*speed, RL),transform.position.y, transform.position.z);
    else
      transform.position = new Vector3(-Mathf.PingPong(Time.time*speed, RL),transform.position.y, transform.position.z);
    if(Rotate)
      transform.Rotate(transform.forward*speed);
}



}
