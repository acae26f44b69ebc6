/*
 * Holds one tunable debug number that steps up or down, pushes each change to the DebugMenu, shows
 * it on a TextMesh and saves it in PlayerPrefs.
 */
using UnityEngine;

public class DebugItem : MonoBehaviour
{
    private const string SAVE_KEY = "Debug_";

    [SerializeField]
    private DebugMenu.EItem _item;
    [SerializeField]
    private DebugMenu _debugMenu;
    [SerializeField]
    private TextMesh _textMesh;
    [SerializeField]
    private float _stepValue;

    private string _format;
    private string _saveKey;

    public float Value { get; private set; }
    public float DefaultValue { get; set; }

    /// <summary>
    /// Must run before OnMinus or OnPlus, since it builds the format and save key; set DefaultValue
    /// first. An object named Speed saves under Debug_Speed and shows Speed: 1.5.
    /// </summary>
    public void Fill()
    {
        _format = gameObject.name + ": {0}";
        _saveKey = SAVE_KEY + gameObject.name;

        if (PlayerPrefs.HasKey(_saveKey))
        {
            Value = PlayerPrefs.GetFloat(_saveKey);
            SetValue(Value);
        }
        else
        {
            Value = DefaultValue;
            SetValue(DefaultValue);
        }
    }

    private void OnMinus()
    {
        Value -= _stepValue;
        SetValue(Value);
    }

    private void OnPlus()
    {
        Value += _stepValue;
        SetValue(Value);
    }

    private void SetValue(float value)
    {
        _debugMenu.SetValue(_item, value);
        _textMesh.text = string.Format(_format, value);
        PlayerPrefs.SetFloat(_saveKey, value);
    }
}
