/*
 * Each time the component is enabled, pushes every rigidbody within radius away from this object's
 * position.
 */
using UnityEngine;

public class AddExplosion : MonoBehaviour
{
    public float radius = 5.0f;
    public float power = 10.0f;

    public void OnEnable()
    {
        Vector3 explosionPos = transform.position;
        Collider[] colliders = Physics.OverlapSphere(explosionPos, radius);
        foreach (Collider hit in colliders)
        {
            Rigidbody rb = hit.GetComponent<Rigidbody>();

            if (rb != null)
            {
                // Kinematic bodies ignore forces, so they are made dynamic before the push.
                rb.isKinematic = false;
                rb.AddExplosionForce(power, explosionPos, radius, 3.0f);
            }
               
        }
    }
}
