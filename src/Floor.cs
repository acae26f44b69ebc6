using UnityEngine;

/// <summary>
/// The rows of teeth: a top part against the top edge of the screen and a bottom part against the
/// bottom edge.
/// </summary>
public class Floor : Element
{
    public enum EPart
    {
        Top,
        Bottom
    }

    [SerializeField]
    private SpriteRenderer[] _parts;

    public void SetPartsPositions()
    {
        float halfHeight = MonoSingleton<MainCamera>.Instance.HalfWorldSize.y;
        SetPartY(EPart.Top, halfHeight - _parts[(int)EPart.Top].bounds.extents.y);
        SetPartY(EPart.Bottom, -halfHeight + _parts[(int)EPart.Bottom].bounds.extents.y);
    }

    private void SetPartY(EPart part, float y)
    {
        Transform partTransform = _parts[(int)part].transform;
        partTransform.localPosition = new Vector3(partTransform.localPosition.x, y, partTransform.localPosition.z);
    }

    /// <summary>
    /// The y of the teeth tips: the top part's lower edge or the bottom part's upper edge.
    /// </summary>
    public float GetTeethY(EPart part)
    {
        Bounds bounds = _parts[(int)part].bounds;
        return part == EPart.Top ? bounds.min.y : bounds.max.y;
    }
}
