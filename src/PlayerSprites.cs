/*
 * Supplies player sprites by skin index and applies sprite changes to the player on suspend and on
 * hit. Skin 0 has special sprites that replace its main sprite in menu animations and while
 * suspended.
 */
using UnityEngine;

public class PlayerSprites : MonoSingleton<PlayerSprites>
{
    private const int MAIN_NUMBER = 0;
    [SerializeField]
	private Sprite[] _mainSprites;
	[SerializeField]
    private Sprite[] _additionalSprites;
    [SerializeField]
	private Sprite[] _specialSprites;

    public Sprite MainSprites(int index, bool forAnimation)
    {
        // For skin 0 in animation, a random special sprite; otherwise the main sprite at the
        // index.
        return forAnimation && index == MAIN_NUMBER ? _specialSprites[Random.Range(0, _specialSprites.Length)] : _mainSprites[index];
	}

	public Sprite AdditionalSprites(int index)
    {
        return _additionalSprites[index];
	}

    public void OnSuspendGameplay(bool suspend)
    {
        // Only skin 0 changes on suspend, to the last special sprite. Resuming leaves the sprite
        // unchanged.
        if (suspend && Player.Number == MAIN_NUMBER)
        {
            MonoSingleton<Player>.Instance.SetSprite(_specialSprites[_specialSprites.Length - 1]);
        }
    }

    public void OnHit()
    {
        if (Player.Number == MAIN_NUMBER)
        {
            MonoSingleton<Player>.Instance.SetSprite(MainSprites(MAIN_NUMBER, false));
        }
    }
}
