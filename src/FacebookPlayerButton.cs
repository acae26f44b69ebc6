/*
 * A skin button that stays locked until its first press, which opens the Facebook page and unlocks
 * it for good through the saved SkinUnlockFacebook flag.
 */
using UnityEngine;

public class FacebookPlayerButton : PlayerButton
{
    [SerializeField]
    private CircleCollider2D _cachedCollider;

    [SerializeField]
    private GameObject _picture;
    [SerializeField]
    private Flicker _flicker;

    public void ProcessUnlock()
    {
        Unlocked = Saving.GetValue("SkinUnlockFacebook") == 1;

        if (Unlocked)
        {
            Unlock();
        }
    }

    /// <summary>
    /// Unlock runs before base.OnDown, so the same press already counts as unlocked and selects the
    /// skin.
    /// </summary>
    protected override void OnDown()
    {
        if (!Unlocked)
        {
            Application.OpenURL(URLS.FACEBOOK_BROWSER);
            Unlock();
        }

        base.OnDown();
    }

    private void Unlock()
    {
        Destroy(_picture);
        Destroy(_flicker);

        CachedRenderer.color = Color.white;
        CachedRenderer.sprite = MonoSingleton<PlayerSprites>.Instance.MainSprites(Number, false);
        // Scales the existing radius, so each Unlock call enlarges it again.
        _cachedCollider.radius *= PlayersMenu.FacebookScaleMultiplier;

        Unlocked = true;
        Saving.SetValue("SkinUnlockFacebook", Unlocked ? 1 : 0);
        MonoSingleton<GUIController>.Instance.Main.Players.IncreaseValue();
    }
}
