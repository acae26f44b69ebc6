/*
 * Central game state machine: it moves between Menu, Gameplay and SuspendedGameplay, and holds the
 * static gameplay velocity and hit counter. Start creates the player, fills the element pools
 * through LevelGenerator, loads the debug menu and calls Reset. Taps from the background come in
 * through OnTap. Hits raise the speed every few hits, and game over reports the score, reopens the
 * main GUI and resets every controller.
 */
using UnityEngine;

public class GameController : MonoSingleton<GameController>
{
    public enum EState
    {
        Menu,
        Gameplay,
        SuspendedGameplay
    }
    /// <summary>
    /// Static, so other classes such as Player read it without an instance. It is changed only by
    /// Reset, OnStartGameplay and SuspendGameplay.
    /// </summary>
    public static EState State { get; private set; }

    /// <summary>
    /// Current level speed. Reset sets it to VELOCITY_MIN, and OnHit raises it by VELOCITY_STEP.
    /// </summary>
    public static float GameplayVelocity;
    public static bool AutoJump { get; set; }

    #region Variables

    [SerializeField]
    private Player _playerPrefab;
    [SerializeField]
    private Background _background;
    [SerializeField]
    private DebugMenu _debugMenu;

    private static Player _player;
    /// <summary>
    /// Counts hits since the last speed increase. It is reset to zero at each increase and on
    /// Reset.
    /// </summary>
    private static int _hitsCount;

    #endregion

    public override void Init()
    {
        base.Init();
        Localizer.SetSystemLanguage();
    }

    /// <summary>
    /// Order matters: the player must exist before its width sets Border.OffsetX, and the pools
    /// must be loaded before Reset positions them.
    /// </summary>
    private void Start()
	{
		Application.targetFrameRate = 60;
        IAPController.Start();
        StartCoroutine(Light());

        if (!IAPController.NoAdsPurchased)
        {
            TelbetorPromo.RequestTelbetorPromo();
        }

        SocialController.Authenticate();
        // instance creation
        _player = CreatePlayer();
        // Border reads this value in its own Start to push the left wall half a player-width past
        // the screen edge.
        Border.OffsetX = _player.Size.x / 2f;
        MonoSingleton<LevelGenerator>.Instance.LoadElements(LevelGenerator.EElementType.Ring, 3);
        MonoSingleton<LevelGenerator>.Instance.LoadElements(LevelGenerator.EElementType.Floor, 2);
        MonoSingleton<LevelGenerator>.Instance.LoadElements(LevelGenerator.EElementType.Cloud, 3);
        MonoSingleton<LevelGenerator>.Instance.LoadElements(LevelGenerator.EElementType.Hill, 2);
        _debugMenu.Load();
		// false repositions every pool, not just the rings.
		Reset(false);
    }

    #region Light

    /// <summary>
    /// Waits two seconds after Start, then calls Torch.TurnLightOn once.
    /// </summary>
    private System.Collections.IEnumerator Light()
    {
        yield return new WaitForSeconds(2f);
        Torch.TurnLightOn();
    }

    #endregion

    private void Update()
    {
        if (State == EState.Menu && Input.GetKeyDown(KeyCode.Escape))
        {
        }
    }	

    #region PlayerCreation

    private Player CreatePlayer()
    {
        var player = Instantiate(_playerPrefab);
        player.CachedTransform.parent = transform;
        return player;
    }

	#endregion

    #region Gameplay

    /// <summary>
    /// Pausing or resuming the app suspends or resumes play only outside the menu.
    /// </summary>
    private void OnApplicationPause(bool pause)
    {
        if (State != EState.Menu)
        {
            SuspendGameplay(pause);
        }
    }

    /// <summary>
    /// Disabling the background component stops its OnDown from reaching OnTap while play is
    /// suspended.
    /// </summary>
    public void SuspendGameplay(bool suspend)
    {
        State = suspend ? EState.SuspendedGameplay : EState.Gameplay;
        _background.enabled = !suspend;
        MonoSingleton<PlayerSprites>.Instance.OnSuspendGameplay(suspend);
    }

    /// <summary>
    /// Mathf.Clamp takes its lower bound first, so VELOCITY_MAX is passed as the lower bound and
    /// VELOCITY_MIN as the upper bound.
    /// </summary>
    public static void ClampVelocity()
    {
        GameplayVelocity = Mathf.Clamp(GameplayVelocity, GeneratorValues.VELOCITY_MAX, GeneratorValues.VELOCITY_MIN);
    }

    /// <summary>
    /// If VELOCITY_HITS_STEP is 3, the third, sixth and later hits each add VELOCITY_STEP and then
    /// reset the counter.
    /// </summary>
    public static void OnHit()
    {
        _hitsCount++;
        if (_hitsCount == GeneratorValues.VELOCITY_HITS_STEP)
        {
            GameplayVelocity += GeneratorValues.VELOCITY_STEP;
            ClampVelocity();
            _hitsCount = 0;
        }

        // AutoJump triggers a single jump on the next hit and is then cleared.
        if (AutoJump)
        {
            _player.Jump();
            AutoJump = false;
        }

        MonoSingleton<PlayerSprites>.Instance.OnHit();
    }

    /// <summary>
    /// gameOver is passed on to LevelGenerator, which then repositions only the first pool.
    /// </summary>
    private void Reset(bool gameOver)
    {
        State = EState.Menu;
        GameplayVelocity = GeneratorValues.VELOCITY_MIN;
        _hitsCount = 0;
        _player.Reset();
        MonoSingleton<GUIController>.Instance.Reset();
        MonoSingleton<ColorController>.Instance.Reset();
        MonoSingleton<SoundController>.Instance.Reset();
        LevelGenerator.RingSpawnNumber = 0;
        MonoSingleton<LevelGenerator>.Instance.SetInitialPositions(gameOver);
        _background.enabled = true;
        AutoJump = false;
    }

    #endregion

    #region Game events

    /// <summary>
    /// Menu taps only close the tutorial, Gameplay taps make the player jump, and SuspendedGameplay
    /// taps do neither. Every ring is notified in all states.
    /// </summary>
    public void OnTap()
    {
        switch (State)
        {
            case EState.Menu:
                if (GUIController.State == GUIController.EState.Tutorial)
                {
                    MonoSingleton<GUIController>.Instance.CloseTutorial();
                }
                break;
            case EState.Gameplay:
                MonoSingleton<Player>.Instance.Jump();
                break;
        }

        var rings = PoolCollection.GetPool(LevelGenerator.EElementType.Ring).Elements;
        foreach (Ring ring in rings)
        {
            ring.OnTap();
        }
    }

    public void OnStartGameplay()
    {
        State = EState.Gameplay;
        Gift.OnStartGameplay();
        MonoSingleton<MushroomBonus>.Instance.OnStartGameplay();
        AdsController.OnStartGameplay();
        MonoSingleton<Player>.Instance.OnStartGameplay();
        // Increments the saved "TotalGames" counter once per started game.
        Saving.SetValue("TotalGames", Saving.GetValue("TotalGames") + 1);
    }

    public void OnGameOver()
    {
        Gift.OnGameOver();
        Rate.OnGameOver();
        // Submits the GUI's record value to the leaderboard before Reset clears the GUI.
        SocialController.ReportScore(MonoSingleton<GUIController>.Instance.Record);
        MonoSingleton<GUIController>.Instance.OpenMain();
        Reset(true);
        AdsController.OnGameOver();
    }        

    #endregion
}
