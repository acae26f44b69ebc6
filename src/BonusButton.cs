using UnityEngine;

/// <summary>
/// Base of the big bonus buttons of the main menu.
/// </summary>
public class BonusButton : MonoBehaviour
{
    [SerializeField]
    protected Collider2D _cachedCollider;
    [SerializeField]
    private Renderer[] _renderers;

    protected void EnableRenderers(bool state)
    {
        foreach (Renderer renderer in _renderers)
        {
            renderer.enabled = state;
        }
    }
}
