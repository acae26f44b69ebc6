/*
 * Puts localized text, looked up by KEY through SmartLocalization, into a TextMesh on the same
 * object, then removes itself. It also offers a static switch to the system language.
 */
using UnityEngine;

using SmartLocalization;

public class Localizer : MonoBehaviour 
{
    [SerializeField]
    private string KEY;

    private void Start () 
    {
        TextMesh textMesh = GetComponent<TextMesh>();
        if (textMesh != null)
        {
            textMesh.text = LanguageManager.Instance.GetTextValue(KEY);
        }

        // Removes only this component, even when no TextMesh was found.
        Destroy(this);
    }

    public static void SetSystemLanguage()
    {
        SmartCultureInfo systemLanguage = LanguageManager.Instance.GetSupportedSystemLanguage();
        // A null result means there is no supported match, so the current language stays.
        if (systemLanguage != null)
        {
            LanguageManager.Instance.ChangeLanguage(systemLanguage);
        }
    }
}
