using UnityEngine;

/// <summary>
/// A touch sends the message to the target.
/// </summary>
public class BasicButton : MonoBehaviour
{
    [SerializeField]
    protected Transform _cachedTransform;
    [SerializeField]
    protected SpriteRenderer _cachedRenderer;

    [SerializeField]
    private GameObject _target;
    [SerializeField]
    private string _message;

    protected virtual void OnDown()
    {
        ProcessMessage();
    }

    protected void ProcessMessage()
    {
        _target.SendMessage(_message);
    }
}
