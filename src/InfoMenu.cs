/*
 * A Window that also shows or hides its text object with itself.
 */
using UnityEngine;

public class InfoMenu : Window
{
    [SerializeField]
    private GameObject _text;

    protected override void SetVisible(bool state)
    {
        base.SetVisible(state);
        _text.SetActive(state);
    }
}
