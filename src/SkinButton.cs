/*
 * A button presenting the current skin: it copies the players menu's current sprite when enabled,
 * pulses a circle forever from Start, pops in from zero scale on ScaleButton, and on press plays
 * the new-character sound and tells GUIController to consume the skin.
 */
using UnityEngine;

public class SkinButton : MonoBehaviour
{
    [SerializeField]
    private Transform _cachedTransform;
    [SerializeField]
    private Transform _circle;
    [SerializeField]
    private SpriteRenderer _cachedRenderer;

    [SerializeField]
    private AnimSettings _animSettings;

    private Vector3 _initialScale;

    private void Start()
    {
        TweenCircle();
    }

    private void OnDown()
    {
        MonoSingleton<SoundController>.Instance.Play(SoundController.ESound.NewCharacter);
        MonoSingleton<GUIController>.Instance.OnConsumeSkin();
    }

    public void OnEnable()
    {
        Sprite skinSprite = MonoSingleton<GUIController>.Instance.Players.CurrentSprite;

        if (_cachedRenderer.sprite != skinSprite)
        {
            _cachedRenderer.sprite = skinSprite;
        }
    }

    public void ScaleButton()
    {
        // A zero scale means the first call; the scale then is kept as the pop-in target, so later
        // calls starting from zero keep it.
        if (_initialScale == Vector3.zero)
        {
            _initialScale = _cachedTransform.localScale;
        }

        // Stops a running pop-in so a restart begins cleanly from zero.
        iTween.Stop(gameObject);
        _cachedTransform.localScale = Vector3.zero;
        iTween.ScaleTo(gameObject, iTween.Hash(
            "scale", _initialScale,
            "time", _animSettings.buttonTime,
            "isLocal", true,
            "easetype", _animSettings.buttonEaseType
            ));
    }

    private void TweenCircle()
    {
        iTween.ScaleTo(_circle.gameObject, iTween.Hash(
            "scale", Vector3.one * _animSettings.circleScale,
            "time", _animSettings.circleTime,
            "isLocal", true,
            "easetype", _animSettings.circleEaseType,
            "looptype", iTween.LoopType.pingPong
            ));
    }

    [System.Serializable]
    private struct AnimSettings
    {
        public float buttonTime;
        public iTween.EaseType buttonEaseType;

        public float circleScale;
        public float circleTime;
        public iTween.EaseType circleEaseType;
    }
}
