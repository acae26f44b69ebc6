/*
 * Shows the best score in one of two formats, blinking the text while a new record is displayed,
 * and restores the plain display after a run ends without a new record.
 */
using UnityEngine;
using SmartLocalization;

public class MenuRecord : MonoBehaviour 
{
    [SerializeField]
    private MeshRenderer _cachedRenderer;

    [SerializeField]
    private TextMesh _textMesh;

	[SerializeField]
	private string _simpleFormat;
    
    [SerializeField]
    private string _recordFormat;

    [SerializeField]
    private string _localizationKeySimple;

    [SerializeField]
    private string _localizationKeyRecord;

    [SerializeField]
    private float _blinkRate;

    private int _value;

    private bool _recordCase;

    private bool _isLocalized;

    public void SetValue(int value, bool record)
    {
        Localize();
        _textMesh.text = string.Format((record) ? _recordFormat : _simpleFormat, value);

        // Checking IsInvoking keeps a repeated record update from stacking a second blink loop.
        if (record && !IsInvoking())
        {
            InvokeRepeating("Blink", 0f, _blinkRate);
        }

        _value = value;
        _recordCase = record;
    }

    private void Blink()
    {
        _cachedRenderer.enabled = !_cachedRenderer.enabled;
    }

    public void SetVisible(bool state)
    {
        gameObject.SetActive(state);
    }

    private void Localize()
    {
        if (!_isLocalized)
        {
            // Both keys are needed; if either is empty the serialized formats stay in use.
            if (_localizationKeySimple != string.Empty && _localizationKeyRecord != string.Empty)
            {
                _simpleFormat = LanguageManager.Instance.GetTextValue(_localizationKeySimple);
                _recordFormat = LanguageManager.Instance.GetTextValue(_localizationKeyRecord); 
            }

            _isLocalized = true;
        }
    }

    public void Reset()
    {
        // A record run keeps its blinking record text through the first Reset, which only clears
        // the flag; the next Reset without a record restores the plain text, stops the blink and
        // re-enables the renderer.
        _textMesh.text = string.Format((_recordCase) ? _recordFormat : _simpleFormat, _value);

        if (!_recordCase)
        {
            CancelInvoke();
            _cachedRenderer.enabled = true;
        }

        _recordCase = false;
    }
}
