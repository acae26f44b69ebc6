/*
 * Lays out the level's side, top and bottom colliders once at Start, using the camera's world size
 * and the first pooled floor's teeth heights, then removes the component. The left wall is
 * optional, and its offset comes from the static OffsetX, which GameController sets from the
 * player's width.
 */
using UnityEngine;

public class Border : MonoBehaviour
{
    [SerializeField]
    private Transform _leftTransform;
    [SerializeField]
    private Transform _topTransform;
    [SerializeField]
    private Transform _bottomTransform;

    public static float OffsetX { get; set; }

    private void Start()
    {
        if (_leftTransform != null)
        {
            // Puts the wall's centre half its width outside the left screen edge. For example,
            // half-width 2.8 and wall width 0.5 give x = -3.05.
            _leftTransform.localPosition = Vector2.left * (MonoSingleton<MainCamera>.Instance.HalfWorldSize.x + _leftTransform.localScale.x / 2f);
            // Pushes the wall further left by OffsetX, so it ends half a player-width beyond the
            // edge.
            _leftTransform.localPosition += Vector3.left * OffsetX;
            _leftTransform.localScale = new Vector2(_leftTransform.localScale.x, MonoSingleton<MainCamera>.Instance.WorldSize.y);
        }

        // Reads teeth heights from the Floor pool's first element, so that pool must already exist
        // with at least one element.
        var floor = (Floor) PoolCollection.GetPool(LevelGenerator.EElementType.Floor).Elements[0];
        // The bottom border's upper edge sits on the bottom teeth, and the top border's lower edge
        // sits on the top teeth.
        _bottomTransform.localPosition = new Vector2(_bottomTransform.localPosition.x,
            floor.GetTeethY(Floor.EPart.Bottom) - _bottomTransform.localScale.y / 2f);
        _topTransform.localPosition = new Vector2(_topTransform.localPosition.x,
            floor.GetTeethY(Floor.EPart.Top) + _topTransform.localScale.y / 2f);
        // Makes the border three screen widths wide.
        _bottomTransform.localScale = new Vector2(MonoSingleton<MainCamera>.Instance.WorldSize.x * 3f, _bottomTransform.localScale.y);
        _topTransform.localScale = _bottomTransform.localScale;

        // Removes only this component; the positioned transforms stay in place.
        Destroy(this);
    }
}
