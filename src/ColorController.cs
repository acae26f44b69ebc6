using UnityEngine;

/// <summary>
/// Paints the background in a colour picked at random for each round.
/// </summary>
public class ColorController : MonoSingleton<ColorController>
{
    [SerializeField]
    private SpriteRenderer[] _renderers;
    [SerializeField]
    private Color[] _colors;

    public void Reset()
    {
        Color color = _colors[Random.Range(0, _colors.Length)];

        foreach (SpriteRenderer renderer in _renderers)
        {
            renderer.color = color;
        }
    }
}
