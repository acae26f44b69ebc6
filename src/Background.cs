/*
 * Stretches this object to the camera's world width and height on Awake and forwards its OnDown
 * events to GameController.OnTap.
 */
using UnityEngine;

public class Background : MonoBehaviour
{
    private void Awake()
    {
        var size = MonoSingleton<MainCamera>.Instance.WorldSize;
        transform.localScale = new Vector3(size.x, size.y, 1f);
    }

    private void OnDown()
    {
        MonoSingleton<GameController>.Instance.OnTap();
    }
}
