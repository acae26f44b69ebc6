/*
 * Shows a value in a TextMesh and plays a chain of iTween scale steps. After the last step and a
 * delay, it hides and runs a stored callback. Each tween's oncomplete calls Tween again, so
 * _tweenNumber walks through the configured scales. OnStartGameplay cancels any running chain and
 * restores the initial state.
 */
using UnityEngine;

public class MushroomBonus : MonoSingleton<MushroomBonus>
{
	[System.Serializable]
	private struct AnimSettings
	{
		public Vector3[] scales;
		public float scaleTime;
		public float delayAfterAnim;
		public iTween.EaseType easeType;
	}

	[SerializeField]
	private Transform _cachedTransform;
	[SerializeField]
	private TextMesh _textMesh;
	[SerializeField]
	private string _format;
	[SerializeField]
	private AnimSettings _animSettings;

	public bool IsVisible
	{
		get
		{
			return gameObject.activeSelf;
		}
	}

	private System.Action _action;
	private int _tweenNumber;
	private Vector3 _initialScale;

	public override void Init()
    {
        base.Init();
		_initialScale = _cachedTransform.localScale;
        SetVisible(false);
    }

	public void Animate(System.Action action, int value)
	{
		// Replaces any earlier pending callback.
		_action = action;
		SetText(value);
		Tween();
	}

	private void Tween()
	{
		SetVisible(true);

		// With three scales, calls 1 to 3 start tweens and the fourth resets the counter and
		// schedules completion.
		if (_tweenNumber < _animSettings.scales.Length)
		{
			var hash = iTween.Hash("scale", _animSettings.scales[_tweenNumber],
	              "time", _animSettings.scaleTime,
	              "isLocal", true,
	              "oncomplete", "Tween",
	              "oncompletetarget", gameObject,
	              "easetype", _animSettings.easeType);
			iTween.ScaleTo(gameObject, hash);
			_tweenNumber++;
		}
		else
		{
			_tweenNumber = 0;
			Invoke("OnTweenComplete", _animSettings.delayAfterAnim);
		}
	}

    private void OnTweenComplete()
    {
		// Hides and runs the callback only when PlayersMenu.IsUnlockCase is true; otherwise it
		// stays visible with the callback kept.
		if (PlayersMenu.IsUnlockCase)
        {
            SetVisible(false);
			if (_action != null)
			{
				_action();
				_action = null;
			}
        }
    }

    private void SetText(int value)
    {
        // _format must hold a {0} placeholder for the value.
        _textMesh.text = string.Format(_format, value);
    }

    private void SetVisible(bool state)
    {
        if (gameObject.activeSelf != state)
        {
            gameObject.SetActive(state);
        }
    }    

    public void OnStartGameplay()
    {
        // Stops active tweens and the pending OnTweenComplete so neither can fire during play.
        iTween.Stop(gameObject);
        CancelInvoke();
        SetVisible(false);
        _cachedTransform.localScale = _initialScale;
        _tweenNumber = 0;
        _action = null;
    }
}
