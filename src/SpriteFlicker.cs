using UnityEngine;

/// <summary>
/// Cycles through _sprites; _defaultNumber must be a valid index into it.
/// </summary>
public class SpriteFlicker : Flicker
{
    [SerializeField]
    private Sprite[] _sprites;

    /// <summary>
    /// One cycle through every sprite.
    /// </summary>
    public float LoopTime
    {
        get { return _delayBetweenFlicks * _sprites.Length; }
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        StartCoroutine(Flick(_delayBetweenFlicks, _sprites.Length));
    }

    protected override void OnFlick(int index)
    {
        _cachedRenderer.sprite = _sprites[index];
    }

    public override void Stop()
    {
        base.Stop();
        _cachedRenderer.sprite = _sprites[_defaultNumber];
    }
}
