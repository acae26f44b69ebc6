/*
 * On each left click, converts the mouse position to world space, finds a 2D collider on the UI
 * layer there and sends it OnDown by name, reaching the buttons' private OnDown methods.
 */
using UnityEngine;

public class InputController : MonoBehaviour
{
    private const int LEFT_MOUSE_BUTTON = 0;
    /// <summary>
    /// Bit 5 selects only Unity's built-in UI layer.
    /// </summary>
    private const int UI_LAYER_MASK = 1 << 5;

    private enum ETrigger { Up, Down, Press }

    private void Update()
    {
        if (Input.GetMouseButtonDown(LEFT_MOUSE_BUTTON))
        {
            SendTrigger(ETrigger.Down);
        }
    }

    private void SendTrigger(ETrigger type)
    {
        Vector2 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        Collider2D collider = Physics2D.OverlapPoint(point, UI_LAYER_MASK);

        if (collider != null)
        {
            string trigger = null;

            switch (type)
            {
                case ETrigger.Down:
                    trigger = "OnDown";
                    break;
            }

            collider.SendMessage(trigger);
        }
    }
}
