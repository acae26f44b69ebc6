/*
 * Controls the player body: a jump is an impulse plus a spin, and during play the player is pulled
 * back to its starting x. It also swaps sprites to blink its eyes. Death runs through chained
 * Invoke calls: Kill, then OnPlayerKill after the flicker loop, then OnGameOver after
 * _toGameOverTime, which hands off to GameController. The rigidbody's isKinematic flag acts as the
 * alive-and-playing switch: OnStartGameplay clears it and Kill sets it.
 */
using UnityEngine;

public class Player : MonoSingleton<Player>
{
    #region Variables

    [SerializeField]
    private Transform _cachedTransform;
    [SerializeField]
    private Rigidbody2D _cachedRigidbody2d;
    [SerializeField]
    private SpriteRenderer _cachedRenderer;
	[SerializeField]
	private SpriteFlicker _spriteFlicker;

    [SerializeField]
    private float _toGameOverTime;

	#region AnimVariables

	[System.Serializable]
	private struct AnimSettings
	{
		public float time;
		public iTween.EaseType easeType;
	}
	[SerializeField]
	private AnimSettings _animSettings;

	[System.Serializable]
	private struct BlinkTimes
	{
		public float openEyesMin;
		public float openEyesMax;
		public float closeEyes;
		public float jump;
	}
	[SerializeField]
	private BlinkTimes _blinkTimes;

	#endregion

	#region BouncyVariables

	[SerializeField]
	private float _jumpForce;
	[SerializeField]
    private float _torque;

    #endregion

    private Vector2 _initialPos;
	private Vector3 _initialScale;

    #endregion
    #region Properties

    public Transform CachedTransform
    {
        get
        {
            return _cachedTransform;
        }
    }

    public Rigidbody2D CachedRigidbody2d
    {
        get
        {
            return _cachedRigidbody2d;
        }
    }

    public Vector2 Size
    {
        get
        {
            return _cachedRenderer.bounds.size;
        }
    }

    #region BouncyProperties

    public float JumpForce
    {
        get
        {
            return _jumpForce;
        }
        set
        {
            _jumpForce = value;
        }
    }

    public float Torque
    {
        get
        {
            return _torque;
        }
        set
        {
            _torque = value;
        }
    }

    #endregion

    public static int Number
    {
        get
        {
			return Saving.GetValue("CurrentPlayer");
        }
    }

    #endregion

    public override void Init()
    {
        base.Init();
        // Captures the spawn position and scale that Reset and FixedUpdate return to.
        _initialPos = _cachedTransform.position;
		_initialScale = _cachedTransform.localScale;
    }

    private void Start()
	{
		// Grows from the zero scale set by Reset up to the initial scale.
		ScaleTo(false);
	}

	private void OnEnable()
	{
		// Starts the self-repeating menu blink each time the object becomes active.
		StartCoroutine(BlinkInMenu());
	}

    private void FixedUpdate()
    {
        if (GameController.State == GameController.EState.Gameplay)
        {
            // Moves 10 * deltaTime of the remaining gap each physics step. For example, with 0.02
            // s steps that is 20%, so the player drifts back to its start x after being pushed.
            _cachedRigidbody2d.position = new Vector2(Mathf.Lerp(_cachedTransform.position.x, _initialPos.x, 10f * Time.deltaTime),
                _cachedRigidbody2d.position.y);
        }
    }

    public void OnStartGameplay()
    {
		CachedRigidbody2d.isKinematic = false;
		StopAllCoroutines();
		// Play begins with an immediate jump.
		Jump();
    }

    #region Jump

    public void Jump()
    {
        // A kinematic body means the player is in the menu or dead, so taps do nothing.
        if (!_cachedRigidbody2d.isKinematic)
        {
			MonoSingleton<SoundController>.Instance.Play(SoundController.ESound.Jump);
            // Clears velocity first so every jump reaches the same height, however fast the player
            // was falling.
            _cachedRigidbody2d.velocity = Vector2.zero;
            _cachedRigidbody2d.AddForce(_jumpForce * Vector2.up);
            _cachedRigidbody2d.angularVelocity = 0f;
            _cachedRigidbody2d.AddTorque(_torque);
			// Shows the eyes-closed sprite for a moment.
			StartCoroutine(Blink());
        }
    }

	#endregion

    #region Kill

    public void Kill()
    {
        // The renderer is disabled below, so repeated hits kill only once until Reset turns it
        // back on.
        if (_cachedRenderer.enabled)
        {
			MonoSingleton<SoundController>.Instance.Play(SoundController.ESound.Death);
            _cachedRigidbody2d.isKinematic = true;
            _cachedRigidbody2d.velocity = Vector2.zero;
            _cachedRigidbody2d.angularVelocity = 0f;
			_cachedRenderer.enabled = false;
			_spriteFlicker.gameObject.SetActive(true);
            MonoSingleton<ShakeCamera>.Instance.OnPlayerKill();
            // Waits for one flicker loop before the next step.
            Invoke("OnPlayerKill", _spriteFlicker.LoopTime);
        }
    }

    private void OnPlayerKill()
    {
        _spriteFlicker.gameObject.SetActive(false);
        var rings = PoolCollection.GetPool(LevelGenerator.EElementType.Ring);
        foreach (var ring in rings.Elements)
        {
            ring.OnPlayerKill();
        }
        // Holds the scene for _toGameOverTime before returning to the menu.
        Invoke("OnGameOver", _toGameOverTime);
    }

    private void OnGameOver()
    {
        StartCoroutine(BlinkInMenu());
        // GameController.OnGameOver calls Reset, which runs CancelInvoke and restores position and
        // scale.
        MonoSingleton<GameController>.Instance.OnGameOver();
    }

    #endregion

    public void SetVisible(bool state)
    {
        if (gameObject.activeSelf != state)
        {
            gameObject.SetActive(state);
        }
    }

    #region Sprites

    public void SetSprite(Sprite sprite)
    {
		if (_cachedRenderer.sprite != sprite)
		{
			_cachedRenderer.sprite = sprite;
		}
    }

	/// <summary>
	/// Stores the chosen skin number only when the sprite actually changes. newSkin restarts the
	/// menu blink with the new skin.
	/// </summary>
	public void SetSprite(Sprite sprite, int number, bool newSkin)
	{
		if (_cachedRenderer.sprite != sprite)
		{
			_cachedRenderer.sprite = sprite;
			Saving.SetValue("CurrentPlayer", number);
			if (newSkin)
			{
				StopAllCoroutines();
				StartCoroutine(BlinkInMenu());
			}
		}
	}

	#endregion

	#region AnimSpawningAndDespawning

	public void ScaleTo(bool zero)
	{
		// Scales to zero or back to the initial scale, using the configured time and easing.
		var hash = iTween.Hash("scale", zero ? Vector3.zero : _initialScale, "time", _animSettings.time, "easetype", _animSettings.easeType);
		iTween.ScaleTo(gameObject, hash);
	}

	#endregion

	#region AnimBlinking

	private System.Collections.IEnumerator Blink()
	{
		// Number is read from saved data each time, so a skin change applies on the next blink.
		SetSprite(MonoSingleton<PlayerSprites>.Instance.AdditionalSprites(Number));
		yield return new WaitForSeconds(_blinkTimes.jump);
		SetSprite(MonoSingleton<PlayerSprites>.Instance.MainSprites(Number, false));
	}

	private System.Collections.IEnumerator BlinkInMenu()
	{
		SetSprite(MonoSingleton<PlayerSprites>.Instance.MainSprites(Number, true));
		yield return new WaitForSeconds(Random.Range(_blinkTimes.openEyesMin, _blinkTimes.openEyesMax));
		SetSprite(MonoSingleton<PlayerSprites>.Instance.AdditionalSprites(Number));
		yield return new WaitForSeconds(_blinkTimes.closeEyes);
		SetSprite(MonoSingleton<PlayerSprites>.Instance.MainSprites(Number, true));
		// Restarts itself forever, until StopAllCoroutines ends it.
		StartCoroutine(BlinkInMenu());
	}

	#endregion

	public void Reset()
	{
		_cachedTransform.rotation = Quaternion.identity;
		_cachedTransform.position = _initialPos;
		// Leaves the player invisible until ScaleTo(false) grows it back.
		_cachedTransform.localScale = Vector3.zero;
		_cachedRenderer.enabled = true;
		// Cancels any pending OnPlayerKill or OnGameOver step.
		CancelInvoke();
	}
}
