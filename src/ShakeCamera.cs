using System.Collections;
using UnityEngine;

/// <summary>
/// Shakes the camera for a moment when the player dies, then puts it back.
/// </summary>
public class ShakeCamera : MonoSingleton<ShakeCamera>
{
    [SerializeField]
    private float _time;
    [SerializeField]
    private float _amplitude;

    public void OnPlayerKill()
    {
        StartCoroutine(Shake());
    }

    private IEnumerator Shake()
    {
        Vector3 position = transform.position;

        for (float time = 0f; time < _time; time += Time.deltaTime)
        {
            transform.position = position + new Vector3(Random.Range(-_amplitude, _amplitude), Random.Range(-_amplitude, _amplitude));
            yield return null;
        }

        transform.position = position;
    }
}
