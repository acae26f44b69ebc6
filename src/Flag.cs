/*
 * Slides a flag in sideways, with a sound, the first time Show is called while it is hidden, and
 * slides it back on Reset. A static toggle flipped at the end of each tween tells the two apart:
 * the first completion marks it shown, the next one hides the object.
 */
using UnityEngine;

public class Flag : MonoBehaviour 
{
    [System.Serializable]
    private struct AnimSettings
    {
        public float offset;
        public float time;
        public iTween.EaseType easeType;
    }

    [SerializeField]
    private Transform _cachedTransform;

    [SerializeField]
    private AnimSettings _animSettings;

    private static bool _isShowed;

    private static float _initialPositionX;

    private void Awake()
    {
        _initialPositionX = _cachedTransform.localPosition.x;
    }

    public void Show()
    {
        if (!gameObject.activeSelf)
        {
            MonoSingleton<SoundController>.Instance.Play(SoundController.ESound.NewRecord);
            gameObject.SetActive(true);
            // The target is relative to the current local x, so a flag at x 0 with offset 2 slides
            // to -2.
            Tween(_cachedTransform.localPosition.x - _animSettings.offset);
        }
    }
    
    private void Tween(float posX)
    {
        iTween.MoveTo(gameObject, iTween.Hash("x", posX, "time", _animSettings.time, "isLocal", true, "oncomplete", "OnTweenComplete", "oncompletetarget", gameObject, "easetype", _animSettings.easeType));
    }

    private void OnTweenComplete()
    {
        if (_isShowed)
        {
            gameObject.SetActive(false);
        }

        _isShowed = !_isShowed;
    }

    public void Reset()
    {
        if (gameObject.activeSelf)
        {
            iTween.Stop(gameObject);
            Tween(_initialPositionX);
        }
    }
}
