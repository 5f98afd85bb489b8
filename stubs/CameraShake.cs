// Stand-in for the camera-shake asset: StartShake jiggles the object's local position at random for
// the given duration (scaled time), then puts it back.
using System.Collections;
using UnityEngine;

public class CameraShake : MonoBehaviour
{
    [System.Serializable]
    public class Properties
    {
        public float duration = 1f;
        public float amplitude = 0.1f;
    }

    public Properties CameraShakeProperties = new Properties();

    Vector3 origin;
    int shakes;

    public void StartShake(Properties properties)
    {
        StartCoroutine(Shake(properties));
    }

    IEnumerator Shake(Properties p)
    {
        if (shakes++ == 0) origin = transform.localPosition;
        for (float t = 0f; t < p.duration; t += Time.deltaTime)
        {
            transform.localPosition = origin + new Vector3(Random.Range(-p.amplitude, p.amplitude), Random.Range(-p.amplitude, p.amplitude), 0f);
            yield return null;
        }
        if (--shakes == 0) transform.localPosition = origin;
    }
}
