/*
 * A bonus button offering a reward: while idle its video icon slides side to side and shows
 * Reward.RewardValue. A press blinks it, centres the icon, hides the mushroom and calls
 * Reward.ShowReward; the result returns through OnConsumeReward, which animates the payout or just
 * runs the callback. HitMode stays true from the press until that result is handled.
 */
using System.Collections;
using UnityEngine;

public class RewardButton : BonusButton
{
    [SerializeField]
    private Transform _videoIcon;
    [SerializeField]
    private GameObject _mushroom;
    [SerializeField]
    private TextMesh _valueTextMesh;
    [SerializeField]
    private string _valueFormat;

    [SerializeField]
    private AnimSettings _animSettings;
    [SerializeField]
    private HitSettings _hitSettings;

    [SerializeField]
    private Flicker _flicker;

    /// <summary>
    /// Static, so all instances share one flag; set on press and cleared in AnimateAfterHit or
    /// OnConsumeReward.
    /// </summary>
    public static bool HitMode { get; private set; }

    Vector3 _videoInitialPosition;

    private void Awake()
    {
        _videoInitialPosition = _videoIcon.localPosition;
    }

    private void OnEnable()
    {
        // A disabled collider marks an earlier press; the idle state is rebuilt only while the
        // mushroom bonus is hidden.
        if (!_cachedCollider.enabled && !MonoSingleton<MushroomBonus>.Instance.IsVisible)
        {
            StopAllCoroutines();
            
            _videoIcon.localPosition = _videoInitialPosition;
            SetValueText(Reward.RewardValue);
            _mushroom.SetActive(true);

            iTween.Stop(_videoIcon.gameObject);
            MoveTo();
            EnableRenderers(true);
            _cachedCollider.enabled = true;
        }
    }

    private void OnDown()
    {
        _cachedCollider.enabled = false;
        HitMode = true;
        StartCoroutine(Hit());
    }

    private void MoveTo()
    {
        // Tweens to the mirrored x, so an icon starting at x 0.3 slides between 0.3 and -0.3
        // forever.
        iTween.MoveTo(_videoIcon.gameObject, iTween.Hash(
            "x", -_videoIcon.localPosition.x,
            "time", _animSettings.time,
            "isLocal", true,
            "easetype", _animSettings.easeType,
            "looptype", iTween.LoopType.pingPong
            ));
    }

    private IEnumerator Hit()
    {
        EnableRenderers(false);

        yield return new WaitForSeconds(BlinkButton.BLINK_TIME);

        EnableRenderers(true);
        iTween.Stop(_videoIcon.gameObject);
        _flicker.Stop();
        _videoIcon.localPosition = new Vector2(0, _videoIcon.localPosition.y);
        _mushroom.SetActive(false);

        yield return new WaitForSeconds(_hitSettings.delayToHit);

        Reward.ShowReward();
    }

    private IEnumerator AnimateAfterHit(System.Action action, int value)
    {
        yield return new WaitForSeconds(_hitSettings.delayAfterHit);

        MonoSingleton<SoundController>.Instance.Play(SoundController.ESound.Reward);
        EnableRenderers(false);
        MonoSingleton<Stars>.Instance.Tween();
        MonoSingleton<GUIController>.Instance.IncreaseValue(GUIController.EGUI.Mushroom, value);
        MonoSingleton<MushroomBonus>.Instance.Animate(action, value);

        HitMode = false;
    }

    private void SetValueText(int value)
    {
        _valueTextMesh.text = string.Format(_valueFormat, value);
    }

    public void OnConsumeReward(System.Action action, int value)
    {
        // Zero or a negative value skips the delay, sound, stars and counter, hides the button and
        // invokes the callback at once.
        if (value > 0)
        {
            StartCoroutine(AnimateAfterHit(action, value));
        }
        else
        {
            EnableRenderers(false);
            action?.Invoke();
            HitMode = false;
        }
    }

    [System.Serializable]
    private struct AnimSettings
    {
        public float time;
        public iTween.EaseType easeType;
    }

    [System.Serializable]
    private struct HitSettings
    {
        public float delayToHit;
        public float delayAfterHit;
    }
}
