/*
 * Shows an integer in a text mesh through a format string, fetching that format from the language
 * manager on first use when a localization key is set.
 */
using UnityEngine;
using SmartLocalization;

public class GUICounter : MonoBehaviour
{
    [SerializeField]
    protected TextMesh _textMesh;
    
    [SerializeField]
    protected string _format;

    [SerializeField]
    private string _localizationKey;

    private bool _isLocalized;

    public int Value
    {
        get;
        protected set;
    }

    /// <summary>
    /// Value only changes by addition; the first call localizes the format, and the format's {0}
    /// receives the new total.
    /// </summary>
    public void Increase(int add)
    {
        Value += add;
        Localize();
        _textMesh.text = string.Format(_format, Value);
    }

    private void Localize()
    {
        if (!_isLocalized)
        {
            if (_localizationKey != string.Empty)
            {
                _format = LanguageManager.Instance.GetTextValue(_localizationKey); 
            }
            
            _isLocalized = true;
        }
    }

    public void SetVisible(bool state)
    {
        gameObject.SetActive(state);
    }
}
