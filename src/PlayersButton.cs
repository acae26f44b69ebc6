/*
 * Counts upward on each IncreaseValue and shows that count with the players menu's PlayersCount
 * through the serialized format.
 */
using UnityEngine;

public class PlayersButton : BlinkButton
{
    [SerializeField]
    private string _format;
    [SerializeField]
    private TextMesh _textMesh;

    private int _value;

    public void IncreaseValue()
    {
        _value++;
        _textMesh.text = string.Format(_format, _value, MonoSingleton<GUIController>.Instance.Players.PlayersCount);
    }
}
