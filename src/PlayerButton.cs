/*
 * A character choice button: pressing an unlocked one plays the button sound, closes the players
 * menu and gives the Player its sprite and number; a locked one only plays the locked sound.
 */
using UnityEngine;

public class PlayerButton : MonoBehaviour
{
    [SerializeField]
    private Transform _cachedTransform;
    [SerializeField]
    private SpriteRenderer _cachedRenderer;

    public Transform CachedTransform
    {
        get { return _cachedTransform; }
    }

    public SpriteRenderer CachedRenderer
    {
        get { return _cachedRenderer; }
    }

    /// <summary>
    /// Both are set from outside; Number goes to the Player with the sprite.
    /// </summary>
    public bool Unlocked { get; set; }
    public int Number { get; set; }

    protected virtual void OnDown()
    {
        if (Unlocked)
        {
            MonoSingleton<SoundController>.Instance.Play(SoundController.ESound.BasicButton);
            MonoSingleton<GUIController>.Instance.Players.Close();
            MonoSingleton<Player>.Instance.SetSprite(_cachedRenderer.sprite, Number, false);
        }
        else
        {
            MonoSingleton<SoundController>.Instance.Play(SoundController.ESound.LockedCharacter);
        }
    }
}
