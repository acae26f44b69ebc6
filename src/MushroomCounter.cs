/*
 * Mushroom counter with two displays: in menus the format gets the total and the target price,
 * during gameplay a second format gets the total alone. The last target is kept so OnMainOpen can
 * redraw it.
 */
using UnityEngine;

public class MushroomCounter : GUICounter 
{
    [SerializeField]
    private string _gameplayFormat;

    private int _targetValue;

    private bool _isGameplay;
    
    public void Increase(int add, int targetValue)
    {
        Value += add;

        if (!_isGameplay)
        {
            _textMesh.text = string.Format(_format, Value, targetValue);
        }
        else
        {
            _textMesh.text = string.Format(_gameplayFormat, Value);
        }

        _targetValue = targetValue;
    }

    public void OnStartGameplay()
    {
        _textMesh.text = string.Format(_gameplayFormat, Value);
        _isGameplay = true;
    }

    public void OnMainOpen()
    {
        _textMesh.text = string.Format(_format, Value, _targetValue);
        _isGameplay = false;
    }
}
