/*
 * Hides a pressed button's renderer for BLINK_TIME seconds, shows it again, then calls the
 * inherited ProcessMessage, so the action runs only after the blink.
 */
using System.Collections;
using UnityEngine;

public class BlinkButton : BasicButton
{
    public const float BLINK_TIME = 0.1f;

    protected override void OnDown()
    {
        StartCoroutine(Blink());
    }

    private IEnumerator Blink()
    {
        _cachedRenderer.enabled = false;

        yield return new WaitForSeconds(BLINK_TIME);

        _cachedRenderer.enabled = true;

        OnBlinkComplete();
    }

    private void OnBlinkComplete()
    {
        ProcessMessage();
    }
}
