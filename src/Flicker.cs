/*
 * Base for effects that step through numbered states on a timer; subclasses override OnFlick to
 * apply each index and start Flick themselves.
 */
using System.Collections;
using UnityEngine;

public class Flicker : MonoBehaviour
{
    [SerializeField]
    protected SpriteRenderer _cachedRenderer;

    [SerializeField]
    protected int _defaultNumber;
    [SerializeField]
    protected float _delayBetweenFlicks;

    protected virtual void OnEnable()
    {
        Stop();
    }

    public IEnumerator Flick(float delay, int count)
    {
        for (int i = 0; i < count; i++)
        {
            OnFlick(i);
            yield return new WaitForSeconds(delay);
        }

        // Starts a fresh pass after the last index, so cycling repeats until Stop halts all
        // coroutines.
        StartCoroutine(Flick(delay, count));
    }

    protected virtual void OnFlick(int index) { }

    public virtual void Stop()
    {
        StopAllCoroutines();
    }
}
