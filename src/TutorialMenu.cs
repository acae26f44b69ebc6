/*
 * Slides the tutorial's button panel up on Open and down on Close, and handles its mute, purchase
 * and rating buttons. Closing it hides the picture and hands control to GUIController, which
 * starts gameplay.
 */
using UnityEngine;

public class TutorialMenu : MonoBehaviour 
{
    [System.Serializable]
    private struct AnimSettings
    {
        public float transTime;
        public iTween.EaseType transEaseType;
    }

    [SerializeField]
    private Transform _cachedTransform;

    [SerializeField]
    private Transform _buttonsRoot;

    [SerializeField]
    private SpriteRenderer _pictureRenderer;
    
    [SerializeField]
    private MuteButton[] _muteButtons;

    [SerializeField]
    private GameObject[] _purchaseButtons;

    [SerializeField]
    private AnimSettings _animSettings;

    private static float _initialY;

    private static float _targetY;

    private void Start()
    {
        _initialY = _buttonsRoot.position.y;
        // The panel waits half the world height below its starting point; Start moves it there at
        // once so Open can slide it up. Setting the position from Vector2.up also sets x and z to
        // zero.
        _targetY = _initialY - MonoSingleton<MainCamera>.Instance.HalfWorldSize.y;
        _buttonsRoot.position = Vector2.up * _targetY;
    }

    private void OnMusicUp()
    {
        SoundController soundController = MonoSingleton<SoundController>.Instance;
        // Flips the mute flag, then refreshes the matching button; _muteButtons is indexed by
        // MuteButton.EType.
        soundController.MuteMusic = !soundController.MuteMusic;
        _muteButtons[(int)MuteButton.EType.Music].UpdateSprite();
    }

    private void OnSoundUp()
    {
        SoundController soundController = MonoSingleton<SoundController>.Instance;
        soundController.MuteSFX = !soundController.MuteSFX;
        _muteButtons[(int)MuteButton.EType.SFX].UpdateSprite();
    }

    private void OnAdsUp()
    {
        IAPController.NoAds();
    }

    private void OnRestoreUp()
    {
        IAPController.RestoreTransactions();
    }

    private void OnRatingUp()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.hophophop");
    }

    public void Open()
    {
        // Enumerating a Transform visits its direct children; each is reactivated before the slide
        // up.
        foreach(Transform parts in _cachedTransform)
        {
            parts.gameObject.SetActive(true);
        }

        MoveTo(_initialY);
    }

    public void Close()
    {
        MoveTo(_targetY);

        _pictureRenderer.gameObject.SetActive(false);
        // Gameplay starts at once; the slide-down runs alongside it.
        MonoSingleton<GUIController>.Instance.OnTutorialClose();
    }

    private void MoveTo(float posY)
    {
        iTween.MoveTo(_buttonsRoot.gameObject, iTween.Hash("y", posY, "time", _animSettings.transTime, "isLocal", true, "easetype", _animSettings.transEaseType));
    }

    /// <summary>
    /// Shows or hides every purchase button together.
    /// </summary>
    public void SetPurchaseButtons(bool state)
    {
        foreach(GameObject button in _purchaseButtons)
        {
            button.SetActive(state);
        }
    }
}
