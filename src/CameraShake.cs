using UnityEngine;

/// <summary>
/// Sits on the main camera. A crash shakes it for a short time around where it stood, and then puts
/// it back there.
/// </summary>
public class CameraShake : MonoBehaviour
{
    public static CameraShake CameraShakecs;

    public float shakeDuration = 0.5f;
    public float shakeAmount = 0.3f;

    float shakeTimer;
    Vector3 originalPos;

    void Start()
    {
        CameraShakecs = this;
    }

    public void allow_to_shake()
    {
        // A shake that starts during another keeps the first resting place.
        if (shakeTimer <= 0)
        {
            originalPos = transform.localPosition;
        }
        shakeTimer = shakeDuration;
    }

    void Update()
    {
        if (shakeTimer > 0)
        {
            shakeTimer -= Time.deltaTime;
            transform.localPosition = shakeTimer > 0 ? originalPos + Random.insideUnitSphere * shakeAmount : originalPos;
        }
    }
}
