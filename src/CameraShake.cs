using UnityEngine;

/// <summary>
/// Shakes the camera while shakeDuration is above 0, counting it down by Time.deltaTime, then puts
/// the camera back where it was.
/// </summary>
public class CameraShake : MonoBehaviour
{
    public float shakeDuration = 0f;

    public float shakeAmount = 0.1f;

    Vector3 originalPos;

    void OnEnable()
    {
        originalPos = transform.localPosition;
    }

    void Update()
    {
        if (shakeDuration > 0)
        {
            // The offset changes side every frame.
            shakeAmount = -shakeAmount;
            transform.localPosition = originalPos + new Vector3(shakeAmount, shakeAmount, 0);
            shakeDuration -= Time.deltaTime;
        }
        else
        {
            shakeDuration = 0f;
            transform.localPosition = originalPos;
        }
    }
}
