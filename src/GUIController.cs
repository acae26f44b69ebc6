/*
 * Keeps the score, record and mushroom counters and routes screen changes. Menu buttons set the
 * static State, the main menu slides out, and OnMainMenuClose then opens the window that State
 * names, or the tutorial, whose closing starts gameplay. A score that passes the record updates
 * and saves the record and raises the flag. Mushroom changes are saved and mark when the next skin
 * becomes affordable. The menus array is indexed by EState, so its order must follow the enum.
 */
using UnityEngine;

public class GUIController : MonoSingleton<GUIController>
{
    public enum EGUI
    {
        Score,
        Record,
        Mushroom
    }

    public enum EState
    {
        Main,
        Tutorial,
        Players,
        Info,
        DebugSettings,

        NotVisible
    }

    /// <summary>
    /// Record UI is shown only once at least this many games are saved and the saved record is
    /// above this score.
    /// </summary>
    private const int GAMES_FOR_RECORD_SHOWING = 1;
    private const int SCORE_FOR_RECORD_SHOWING = 1;

    [SerializeField]
    private MonoBehaviour[] _menus;

    [SerializeField]
    private GUICounter[] _guiCounters;

    [SerializeField]
    private Flag _flag;

    [SerializeField]
    private MenuRecord _menuRecord;

    public static EState State
    {
        get;
        set;
    }

    public int Score
    {
        get
        {
            return _guiCounters[(int)EGUI.Score].Value;
        }
    }

    public int Record
    {
        get
        {
            return _guiCounters[(int)EGUI.Record].Value;
        }
    }

    private static bool ShowedRecord
    {
        get
        {
            return Saving.GetValue("TotalGames") >= GAMES_FOR_RECORD_SHOWING && Saving.GetValue("Record") > SCORE_FOR_RECORD_SHOWING;
        }
    }

    public MainMenu Main
    {
        get
        {
            return (MainMenu)_menus[(int)EState.Main];
        }
    }

    private TutorialMenu Tutorial
    {
        get
        {
            return (TutorialMenu)_menus[(int)EState.Tutorial];
        }
    }

    public PlayersMenu Players
    {
        get
        {
            return (PlayersMenu)_menus[(int)EState.Players];
        }
    }

    /// <summary>
    /// Counters only add, so each starts from zero: Increase(0) just draws the score text, and the
    /// saved record and mushroom totals are added once.
    /// </summary>
    public override void Init()
    {
        base.Init();
        _guiCounters[(int)EGUI.Score].Increase(0);
        int record = Saving.GetValue("Record");
        _guiCounters[(int)EGUI.Record].Increase(record);
        _menuRecord.SetValue(record, false); 
        ((MushroomCounter)_guiCounters[(int)EGUI.Mushroom]).Increase(Saving.GetValue("Mushrooms"), Players.CurrentPrice);
    }

    private void Start()
    {
        SetCountersVisible(true);
    }

    public void OpenMain()
    {
        State = EState.Main;
        ((MushroomCounter)_guiCounters[(int)EGUI.Mushroom]).OnMainOpen();
        SetCountersVisible(true);
        MonoSingleton<Player>.Instance.SetVisible(true);
        Main.Open();
    }

    public void CloseTutorial()
    {
        Tutorial.Close();
    }

    public void OnMainMenuOpen()
    {
        MonoSingleton<Player>.Instance.ScaleTo(false);
    }

    /// <summary>
    /// Reached after the main menu's slide-out; the Main and NotVisible states match no case and do
    /// nothing.
    /// </summary>
    public void OnMainMenuClose()
    {
        switch (State)
        {
            case EState.Tutorial:
                Tutorial.Open();
                break;

            case EState.Players:
            case EState.Info:
            case EState.DebugSettings:
                SetCountersVisible(false);
                MonoSingleton<Player>.Instance.SetVisible(false);
                ((Window)_menus[(int)State]).Open();
                break;
        }
    }

    public void OnTutorialClose()
    {
        State = EState.NotVisible;

        if (ShowedRecord)
        {
            _guiCounters[(int)EGUI.Record].SetVisible(true);
        }

        ((MushroomCounter)_guiCounters[(int)EGUI.Mushroom]).OnStartGameplay();
        MonoSingleton<GameController>.Instance.OnStartGameplay();
    }

    /// <summary>
    /// A gift taken by the user plays the mushroom bonus animation first and refreshes the big
    /// button when it ends; otherwise the refresh happens at once.
    /// </summary>
    public void OnConsumeGift(bool byUser, int value)
    {
        System.Action action = delegate
        {
            Main.ProcessBigButton(true);
        };

        if (byUser)
        {
            MonoSingleton<MushroomBonus>.Instance.Animate(action, value);
        }
        else
        {
            action();
        }
    }

    public void OnConsumeSkin()
    {
        // The deduction uses the price before the unlock; UnlockPlayer then advances the open
        // count and clears the unlock flag, including one the deduction just set when enough
        // mushrooms remain.
        IncreaseValue(EGUI.Mushroom, -Players.CurrentPrice);
        Players.UnlockPlayer(true, Players.OpenPlayers);

        if (Players.AllOpen)
        {
            _guiCounters[(int)EGUI.Mushroom].SetVisible(false);
        }

        Main.ProcessBigButton(false);
    }

    public void OnConsumeReward(int value)
    {
        Main.OnConsumeReward(delegate
        {
            Main.ProcessBigButton(true);
        }, value);
    }

    private void SetCountersVisible(bool state)
    {
        _guiCounters[(int)EGUI.Score].SetVisible(state);

        if (!Players.AllOpen)
        {
            _guiCounters[(int)EGUI.Mushroom].SetVisible(state);
        }

        if (ShowedRecord)
        {
            _menuRecord.SetVisible(state);
        }
    }

    public void SetPurchaseButtons(bool state)
    {
        Tutorial.SetPurchaseButtons(state);
    }

    public void IncreaseValue(EGUI type, int count)
    {
        switch (type)
        {
            case EGUI.Score:
                // Example: record 10, score 10, count 1 gives 11, so the record becomes 11, the
                // flag slides in and the menu record switches to its blinking record text before
                // the score counter itself is updated.
                int score = _guiCounters[(int)type].Value + count;

                if (score > Record)
                {
                    SetRecord(score);
                    _flag.Show();
                    _guiCounters[(int)EGUI.Record].SetVisible(false);
                    _menuRecord.SetValue(score, true);
                }
                
                _guiCounters[(int)type].Increase(count);
                break;

            case EGUI.Mushroom:

                if (!Players.AllOpen)
                {
                    // Reaching the current skin price marks the unlock case, which is saved and
                    // later selects the skin button in MainMenu.ProcessBigButton.
                    if (_guiCounters[(int)type].Value + count >= Players.CurrentPrice)
                    {
                        PlayersMenu.IsUnlockCase = true;
                    }

                    ((MushroomCounter)_guiCounters[(int)type]).Increase(count, Players.CurrentPrice);
                    Saving.SetValue("Mushrooms", _guiCounters[(int)type].Value);
                }
                break;
        }
    }

    /// <summary>
    /// Counters only add, so the record is replaced by subtracting its current value and adding the
    /// new one: 10 becomes 0, then 11, which is saved.
    /// </summary>
    private void SetRecord(int value)
    {
        if (value > Record)
        {
            _guiCounters[(int)EGUI.Record].Increase(-Record);
            _guiCounters[(int)EGUI.Record].Increase(value);
            Saving.SetValue("Record", Record);
        }
    }

    public void OnPlayUp()
    {
        // Subtracting the current score brings it back to zero.
        IncreaseValue(EGUI.Score, -Score);
        _menuRecord.SetVisible(false);
        MonoSingleton<AdsController>.Instance.OnPlayUp();
    }

    public void Reset()
    {
        // Adding zero redraws the mushroom text and re-checks whether the current price is
        // reached.
        IncreaseValue(EGUI.Mushroom, 0);
        _guiCounters[(int)EGUI.Record].SetVisible(false);
        _flag.Reset();
        _menuRecord.Reset();
        Main.Reset();
    }
}
