/*
 * Deactivates any rigidbody object entering this trigger, unless it is on layer 8 or has a
 * MakeMeMove component.
 */
using UnityEngine;

public class CleanTheRoad : MonoBehaviour
{

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.GetComponent<Rigidbody>() && other.gameObject.layer != 8)
        {
            if (other.GetComponent<MakeMeMove>())
            {
                return;
            }

            other.gameObject.SetActive(false);
        }
    }

}
