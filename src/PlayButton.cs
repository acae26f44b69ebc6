/*
 * A blinking button that switches between its scene layout and a serialized special position and
 * scale.
 */
using UnityEngine;

public class PlayButton : BlinkButton
{
    [SerializeField]
    private Vector3 _specialPosition;
    [SerializeField]
    private Vector3 _specialScale;

    private Vector3 _initialPosition;
    private Vector3 _initialScale;

    public enum EMode { Default, Special }

    /// <summary>
    /// Captures the starting layout in Awake, before any SetMode call, so Default can restore it.
    /// </summary>
    private void Awake()
    {
        _initialPosition = _cachedTransform.localPosition;
        _initialScale = _cachedTransform.localScale;
    }

    /// <summary>
    /// Each mode sets both position and scale, so switching back leaves nothing over.
    /// </summary>
    public void SetMode(EMode mode)
    {
        switch (mode)
        {
            case EMode.Default:
                _cachedTransform.localPosition = _initialPosition;
                _cachedTransform.localScale = _initialScale;
                break;
            case EMode.Special:
                _cachedTransform.localPosition = _specialPosition;
                _cachedTransform.localScale = _specialScale;
                break;
        }
    }
}
