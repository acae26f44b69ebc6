/*
 * Sets the orthographic camera size from either a fixed anchor height or the screen height, then
 * stores the visible world size for layout code. Callers read WorldSize only after Init runs.
 */
using UnityEngine;

public class MainCamera : MonoSingleton<MainCamera>
{
    private enum ESizeMode
    {
        Proportional,
        PixelPerfect
    }

    #region Variables

    [SerializeField]
    private ESizeMode _sizeMode;
    [SerializeField]
    private int anchorHeight;
    [SerializeField]
    private float pixelsToUnit = 100f;

    #endregion

    #region Properties

    public Vector2 WorldSize { get; private set; }
    public Vector2 HalfWorldSize
    {
        get
        {
            return WorldSize / 2f;
        }
    }

    #endregion

    public override void Init()
    {
        base.Init();

        // Half the chosen pixel height divided by pixels per unit. For example, anchor 1280 and
        // 100 units give 6.4.
        Camera.main.orthographicSize = (_sizeMode == ESizeMode.Proportional ? anchorHeight : Screen.height) / 2f / pixelsToUnit;
        // Doubles the top-right viewport corner, which equals the visible width and height only
        // while the camera is centred on the origin.
        WorldSize = Camera.main.ViewportToWorldPoint(new Vector3(1f, 1f, Camera.main.nearClipPlane)) * 2f;
    }
}
