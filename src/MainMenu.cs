/*
 * Slides the main menu's logo and button roots on and off screen and dispatches its buttons. Each
 * button sets GUIController.State and calls Close, which tweens the roots away and, after the
 * transition time, hides them and lets GUIController open the screen that State names. Open
 * reverses this and reports back once the roots are in place. ProcessBigButton picks the play
 * button mode and which big button, if any, is shown.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour 
{
    [System.Serializable]
    private struct AnimSettings
    {
        public float transTime;
        public iTween.EaseType transEaseType;
    }

    private enum EBigButton
    {
        Gift,
        Skin,
        Reward
    }

    private enum ERoot
    {
        Logo,
        Buttons
    }

    [SerializeField]
    private Transform[] _roots;

    [SerializeField]
    private PlayButton _playButton;

    [SerializeField]
    private PlayersButton _playersButton;

    [SerializeField]
    private MonoBehaviour[] _bigButtons;

    [SerializeField]
    private AnimSettings _animSettings;

    [SerializeField]
    private float _bigButtonSFXDelay;

    /// <summary>
    /// Parallel arrays indexed by ERoot: the tween axis, the on-screen coordinate and the
    /// off-screen coordinate of each root. They are filled in Start, so _roots must hold the logo
    /// at 0 and the buttons at 1.
    /// </summary>
    private static string[] _tweenAxes;

    private static float[] _initialCoords;

    private static float[] _targetCoords;
    
    private void Start()
    {
        MonoSingleton<SoundController>.Instance.Play(SoundController.ESound.MenuStart);
        _tweenAxes = new string[_roots.Length];
        _initialCoords = new float[_roots.Length];
        _targetCoords = new float[_roots.Length];
        _initialCoords[(int)ERoot.Logo] = _roots[(int)ERoot.Logo].position.x;
        _initialCoords[(int)ERoot.Buttons] = _roots[(int)ERoot.Buttons].position.y;
        // The logo leaves by one full world width to the left and the buttons by half the world
        // height downward.
        _targetCoords[(int)ERoot.Logo] = _roots[(int)ERoot.Logo].position.x - MonoSingleton<MainCamera>.Instance.WorldSize.x;
        _targetCoords[(int)ERoot.Buttons] = _roots[(int)ERoot.Buttons].position.y - MonoSingleton<MainCamera>.Instance.HalfWorldSize.y;
        _tweenAxes[(int)ERoot.Logo] = "x";
        _tweenAxes[(int)ERoot.Buttons] = "y";
    }

    public PlayersButton Players
    {
        get
        {
            return _playersButton;
        }
    }

    private void OnPlayUp()
    {
        // While RewardButton.HitMode is set the play button does nothing.
        if (!RewardButton.HitMode)
        {
            MonoSingleton<SoundController>.Instance.Play(SoundController.ESound.MenuStart);
            // State must be set before Close, which skips the player scaling for the tutorial, and
            // before OnMainMenuClose reads it to open the tutorial.
            GUIController.State = GUIController.EState.Tutorial;
            MonoSingleton<GUIController>.Instance.OnPlayUp();
            Close();
        }
    }

    private void OnLikeUp()
    {
        Application.OpenURL("https://facebook.com/examplestudiogames?fref=ts");
    }

    private void OnInfoUp()
    {
        GUIController.State = GUIController.EState.Info;
        Close();
    }

    private void OnShareUp()
    {
        Share.ShareText();
    }

    private void OnTwitterUp()
    {
        Application.OpenURL("https://twitter.com/examplestudiogames");
    }

    private void OnGameCenterUp()
    {
        SocialController.ShowLeaderboardUI();
    }

    private void OnPlayersUp()
    {
        GUIController.State = GUIController.EState.Players;
        Close();
    }

    private void OnDebugUp()
    {
        GUIController.State = GUIController.EState.DebugSettings;
        Close();
    }

    public void Open()
    {
        SetRootsActive(true);

        for (int i = 0; i < _roots.Length; i++)
        {
            MoveTo((ERoot)i, _initialCoords[i]);
        }

        // Invoke waits for the tween to finish before telling GUIController the menu is open.
        Invoke("OnOpen", _animSettings.transTime);
    }

    private void Close()
    {
        if (GUIController.State != GUIController.EState.Tutorial)
        {
            MonoSingleton<Player>.Instance.ScaleTo(true); 
        }

        for (int i = 0; i < _roots.Length; i++)
        {
            MoveTo((ERoot)i, _targetCoords[i]);
        }

        Invoke("OnClose", _animSettings.transTime);
    }

    private void OnOpen()
    {
        MonoSingleton<GUIController>.Instance.OnMainMenuOpen();
    }

    private void OnClose()
    {
        SetRootsActive(false);
        // Moves the hidden logo to the right so the next Open slides it in from the right: with
        // world width 10 and start x 0, it leaves to -10, jumps to 10 and returns to 0.
        _roots[(int)ERoot.Logo].position += Vector3.right * MonoSingleton<MainCamera>.Instance.WorldSize.x * 2f;
        MonoSingleton<GUIController>.Instance.OnMainMenuClose();
    }

    public void OnConsumeReward(System.Action action, int value)
    {
        ((RewardButton)_bigButtons[(int)EBigButton.Reward]).OnConsumeReward(action, value);
    }

    public void ProcessBigButton(bool withAnim)
    {
        // Special mode needs at least one locked skin plus a pending unlock, a due ad reward or a
        // positive gift value.
        PlayButton.EMode mode = (!MonoSingleton<GUIController>.Instance.Players.AllOpen && (PlayersMenu.IsUnlockCase || AdsController.RewardCase() || Gift.GiftValue > 0)) ? PlayButton.EMode.Special : PlayButton.EMode.Default;
        _playButton.SetMode(mode);

        foreach (MonoBehaviour button in _bigButtons)
        {
            button.gameObject.SetActive(false);
        }

        if (mode == PlayButton.EMode.Special)
        {
            MonoSingleton<SoundController>.Instance.Play(SoundController.ESound.BigButton, _bigButtonSFXDelay);

            // Only one big button is shown, in the order skin, gift, reward; all were hidden
            // above.
            if (PlayersMenu.IsUnlockCase)
            {
                _bigButtons[(int)EBigButton.Skin].gameObject.SetActive(true);

                if (withAnim)
                {
                    ((SkinButton)_bigButtons[(int)EBigButton.Skin]).ScaleButton();
                }
            }
            else if (Gift.GiftValue > 0)
            {
                _bigButtons[(int)EBigButton.Gift].gameObject.SetActive(true);
            }
            else if (AdsController.RewardCase())
            {
                _bigButtons[(int)EBigButton.Reward].gameObject.SetActive(true);
            }

            // Runs for every special mode, whichever button was chosen.
            AdsController.ResetRewardGames();
        }
    }


    private void MoveTo(ERoot root, float pos)
    {
        iTween.Stop(gameObject);
        iTween.MoveTo(_roots[(int)root].gameObject, iTween.Hash(_tweenAxes[(int)root], pos, "time", _animSettings.transTime, "isLocal", true, "easetype", _animSettings.transEaseType));
    }

    private void SetRootsActive(bool state)
    {
        foreach (Transform root in _roots)
        {
            root.gameObject.SetActive(state);
        }
    }

    public void Reset()
    {
        ProcessBigButton(false);
    }
}
