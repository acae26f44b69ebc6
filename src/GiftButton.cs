/*
 * A bonus button whose gift icon rocks while idle; a press disables it, blinks it, pulses the
 * icon's scale, plays the gift sound, fires the Stars burst and consumes the gift. Enabling
 * restores the idle rocking only if the collider is off and the mushroom bonus is hidden.
 */
using System.Collections;
using UnityEngine;

public class GiftButton : BonusButton
{
    private Vector3 _giftScale;
    [SerializeField]
    private Transform _giftIcon;

    [SerializeField]
    private RotateSettings _rotateSettings;
    [SerializeField]
    private HitSettings _hitSettings;

    private void Awake()
    {
        _giftScale = _giftIcon.localScale;
    }

    /// <summary>
    /// A disabled collider marks an earlier press; this cancels any half-run Hit and rebuilds the
    /// idle state.
    /// </summary>
    private void OnEnable()
    {
        if (!_cachedCollider.enabled && !MonoSingleton<MushroomBonus>.Instance.IsVisible)
        {
            StopAllCoroutines();

            iTween.Stop(_giftIcon.gameObject);
            EnableRenderers(true);
            _giftIcon.localScale = _giftScale;
            RotateTo();

            _cachedCollider.enabled = true;
        }
    }

    private void OnDown()
    {
        _cachedCollider.enabled = false;
        StartCoroutine(Hit());
    }

    private void RotateTo()
    {
        // Starts at +angleY about z so the ping-pong to -angleY swings evenly; angleY 15 rocks
        // between 15 and -15 degrees.
        _giftIcon.localRotation = Quaternion.Euler(Vector3.forward * _rotateSettings.angleY);

        iTween.RotateTo(_giftIcon.gameObject, iTween.Hash(
            "z", -_rotateSettings.angleY,
            "time", _rotateSettings.time,
            "isLocal", true,
            "easetype", _rotateSettings.easeType,
            "looptype", iTween.LoopType.pingPong
            ));
    }

    private IEnumerator Hit()
    {
        EnableRenderers(false);

        // Waits the same span BlinkButton uses, so both kinds of button blink alike.
        yield return new WaitForSeconds(BlinkButton.BLINK_TIME);

        EnableRenderers(true);
        iTween.Stop(_giftIcon.gameObject);

        _giftIcon.localRotation = Quaternion.identity;
        _giftIcon.localScale = _hitSettings.giftInitialScale;

        yield return new WaitForSeconds(_hitSettings.giftDelayToScale);

        MonoSingleton<SoundController>.Instance.Play(SoundController.ESound.Gift);

        iTween.ScaleTo(_giftIcon.gameObject, iTween.Hash(
            "scale", _hitSettings.giftTargetScale,
            "time", _hitSettings.giftScaleTime,
            "isLocal", true,
            "easetype", _hitSettings.giftScaleEaseType,
            "looptype", iTween.LoopType.pingPong
            ));

        // The pulse keeps ping-ponging until this total elapses and the tween is stopped, so
        // giftScaleTotalTime sets its length.
        yield return new WaitForSeconds(_hitSettings.giftScaleTotalTime);

        iTween.Stop(_giftIcon.gameObject);
        EnableRenderers(false);

        MonoSingleton<Stars>.Instance.Tween();
        Gift.ConsumeGift(true);
    }

    [System.Serializable]
    private struct HitSettings
    {
        public Vector3 giftInitialScale;
        public Vector3 giftTargetScale;

        public float giftDelayToScale;

        public float giftScaleTime;
        public float giftScaleTotalTime;

        public iTween.EaseType giftScaleEaseType;
    }

    [System.Serializable]
    private struct RotateSettings
    {
        public float angleY;
        public float time;

        public iTween.EaseType easeType;
    }
}
