/*
 * A blinking button whose sprite shows whether its sound type, effects or music, is muted in the
 * SoundController; call UpdateSprite after toggling to refresh it.
 */
using UnityEngine;

public class MuteButton : BlinkButton
{
    public enum EType { SFX, Music }

    [SerializeField]
    private EType _type;
    [SerializeField]
    private Sprite _muteSprite;

    private Sprite _defaultSprite;
    
    private void Start()
    {
        // Keeps the scene's sprite as the unmuted look before the first update.
        _defaultSprite = _cachedRenderer.sprite;
        UpdateSprite();
    }

    public void UpdateSprite()
    {
        Sprite sprite = null;

        switch (_type)
        {
            case EType.SFX:
                sprite = MonoSingleton<SoundController>.Instance.MuteSFX ? _muteSprite : _defaultSprite;
                break;
            case EType.Music:
                sprite = MonoSingleton<SoundController>.Instance.MuteMusic ? _muteSprite : _defaultSprite;
                break;
        }

        if (_cachedRenderer.sprite != sprite)
        {
            _cachedRenderer.sprite = sprite;
        }
    }
}
