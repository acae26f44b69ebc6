/*
 * Builds the grid of skin buttons from a template, unlocks as many as the saved open count, and
 * tracks the price and unlock state of the next skin in saved values. The Facebook slot uses its
 * own button in the grid and is skipped when the open count advances. Each time the window is
 * shown, the buttons grow in row by row through a looping value tween.
 */
using UnityEngine;

public class PlayersMenu : Window
{
    [System.Serializable]
    private struct AnimSettings
    {
        public float totalTime;
        public iTween.EaseType easeType;
        public float scaleFrom;
    }

    [SerializeField]
    private Transform _buttonsRoot;

    [SerializeField]
    private PlayerButton _sourceButton;

    [SerializeField]
    private FacebookPlayerButton _facebookButton;

    [SerializeField]
    private int _facebookNumber;

    [SerializeField]
    private int _defaultOpen;

    [SerializeField]
    private int _columnsCount;

    [SerializeField]
    private int _rowsCount;

    [SerializeField]
    private Vector2 _buttonsRootPos;

    [SerializeField]
    private Vector2 _gap;

    [SerializeField]
    private int[] _prices;

    [SerializeField]
    private AnimSettings _animSettings;

    private PlayerButton[] _playersButtons;

    private static float _scaleTo;

    private static int _valueToCounter;

    public int OpenPlayers
    {
        get
        {
            // Saved count of unlocked skins, starting at _defaultOpen.
            return Saving.GetValue("OpenPlayers", _defaultOpen);
        }

        private set
        {
            Saving.SetValue("OpenPlayers", value);
        }
    }

    public int CurrentPrice
    {
        get
        {
            // The modulo wraps the index, so when all skins are open the first price is returned
            // instead of reading past the array.
            return _prices[OpenPlayers % _prices.Length];
        }
    }

    public Sprite CurrentSprite
    {
        get
        {
            return MonoSingleton<PlayerSprites>.Instance.MainSprites(OpenPlayers, false);
        }
    }

    public int PlayersCount
    {
        get
        {
            return _prices.Length;
        }
    }

    public static bool IsUnlockCase
    {
        get
        {
            return Saving.GetValue("SkinUnlockCase") == 1;
        }

        set
        {
            Saving.SetValue("SkinUnlockCase", (value) ? 1 : 0);
        }
    }

    public bool AllOpen
    {
        get
        {
            return OpenPlayers == PlayersCount;
        }
    }

    public static float FacebookScaleMultiplier
    {
        get;
        private set;
    }

    private void Awake()
    {
        // Buttons are placed before the root is moved; clones are children of the root and follow
        // it. The template is destroyed only after all clones are made from it.
        _playersButtons = CreateButtons(_sourceButton);
        _buttonsRoot.localPosition = new Vector3(_buttonsRootPos.x, _buttonsRootPos.y, _buttonsRoot.localPosition.z);
        _scaleTo = _sourceButton.CachedTransform.localScale.x;
        // Ratio of the Facebook button's scale to a normal button's, reapplied while it is locked
        // during the grow-in.
        FacebookScaleMultiplier = _facebookButton.CachedTransform.localScale.x / _sourceButton.CachedTransform.localScale.x;
        Destroy(_sourceButton.gameObject);

        if (OpenPlayers == _facebookNumber)
        {
            OpenPlayers++;
        }
        
        // Non-user unlocks only set sprites and raise the players button's count; nothing is
        // saved.
        for (int i = 0; i < OpenPlayers; i++)
        {
            UnlockPlayer(false, i);
        }

        _facebookButton.ProcessUnlock();
    }

    protected override void Start()
    {
        base.Start();
        int number = Saving.GetValue("CurrentPlayer");
        MonoSingleton<Player>.Instance.SetSprite(MonoSingleton<PlayerSprites>.Instance.MainSprites(number, false), number, false);
    }

    private PlayerButton[] CreateButtons(PlayerButton source)
    {
        PlayerButton[] buttons = new PlayerButton[_columnsCount * _rowsCount];
        Vector2 sourceSize = source.GetComponent<SpriteRenderer>().bounds.size;
        // Total grid size; subtracting half of it and adding half a button centres the grid on
        // zero. With three columns of width 1 and gap 0.5 the width is 4, so the columns sit at
        // -1.5, 0 and 1.5.
        Vector2 separationSize = new Vector2(sourceSize.x * _columnsCount + _gap.x * (_columnsCount - 1), sourceSize.y * _rowsCount + _gap.y * (_rowsCount - 1));

        for (int i = 0; i < _columnsCount; i++)
        {
            for (int j = 0; j < _rowsCount; j++)
            {
                Vector2 pos = new Vector2((sourceSize.x + _gap.x) * i, -(sourceSize.y + _gap.y) * j);
                pos = new Vector2(pos.x - separationSize.x / 2f + sourceSize.x / 2f, pos.y + separationSize.y / 2f - sourceSize.y / 2f);

                // Numbers run row by row, left to right, and index the buttons array.
                int number = j * _columnsCount + i;
                PlayerButton button = null;

                if (number == _facebookNumber)
                {
                    button = _facebookButton;
                    button.CachedTransform.position = new Vector3(pos.x, pos.y, -1f);
                }
                else
                {
                    button = AddButton(source, pos);
                }

                button.Number = number;
                buttons[button.Number] = button;
            }
        }
        
        return buttons;
    }

    private PlayerButton AddButton(PlayerButton source, Vector2 pos)
    {
        PlayerButton button = Instantiate(source);
        // Placed in world space before parenting; assigning the parent keeps that world position.
        button.CachedTransform.position = new Vector3(pos.x, pos.y, -1f);
        button.CachedTransform.parent = _buttonsRoot;
        return button;
    }

    public void UnlockPlayer(bool byUser, int index)
    {
        if (index != _facebookNumber)
        {
            PlayerButton button = _playersButtons[index];

            if (!button.Unlocked)
            {
                button.Unlocked = true;
                button.CachedRenderer.sprite = MonoSingleton<PlayerSprites>.Instance.MainSprites(index, false);
            }
        }

        // A user unlock also equips the new skin, clears the saved unlock case and advances the
        // open count past the Facebook slot.
        if (byUser)
        {
            MonoSingleton<Player>.Instance.SetSprite(MonoSingleton<PlayerSprites>.Instance.MainSprites(index, false), index, true);
            IsUnlockCase = false;
            OpenPlayers++;

            if (OpenPlayers == _facebookNumber)
            {
                OpenPlayers++;
            }
        }

        // The Facebook slot is skipped here; its own button counts it once it is unlocked.
        if (index != _facebookNumber)
        {
            MonoSingleton<GUIController>.Instance.Main.Players.IncreaseValue();
        }
    }

    protected override void SetVisible(bool state)
    {
        base.SetVisible(state);
        _buttonsRoot.gameObject.SetActive(state);

        if (state)
        {
            foreach (PlayerButton button in _playersButtons)
            {
                // All buttons start at zero scale, then the rows grow in one after another.
                button.CachedTransform.localScale = Vector2.zero;
            }

            ValueTo();
        }
    }

    private void ValueTo()
    {
        // Each loop lasts totalTime divided by the row count, so 1 second over 4 rows gives 0.25
        // seconds per row.
        iTween.ValueTo(gameObject, iTween.Hash("from", _animSettings.scaleFrom, "to", _scaleTo, "time", _animSettings.totalTime / _rowsCount, "onupdate", "OnValueTo", "onupdatetarget", gameObject, "oncomplete", "OnOpen", "oncompletetarget", gameObject, "easetype", _animSettings.easeType, "looptype", iTween.LoopType.loop));
    }

    private void OnValueTo(float value)
    {
        for (int i = 0; i < _columnsCount; i++)
        {
            // _valueToCounter selects the row being grown; with 3 columns, row 2 covers indices 6
            // to 8.
            int index = i + _columnsCount * _valueToCounter;
            _playersButtons[index].CachedTransform.localScale = Vector2.one * value;

            if (index == _facebookNumber && !_playersButtons[index].Unlocked)
            {
                _playersButtons[index].CachedTransform.localScale *= FacebookScaleMultiplier;
            }
        }
    }

    private void OnOpen()
    {
        // Each completed loop moves on to the next row; after the last row the tween is stopped
        // and the counter returns to zero for the next opening.
        _valueToCounter++;

        if (_valueToCounter == _rowsCount)
        {
            iTween.Stop(gameObject);
            _valueToCounter = 0;
        }
    }
}
