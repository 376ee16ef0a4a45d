/*
 * Destroys its GameObject delayTime seconds after Awake, through Invoke.
 */
using UnityEngine;

public class AutoDestroy : MonoBehaviour
{
    public float delayTime;

    void Awake()
    {
        Invoke("DestroySelf", delayTime);
    }

    void DestroySelf()
    {
        Destroy(gameObject);
    }
}
