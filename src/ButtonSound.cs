/*
 * Plays the chosen SoundController sound when this object receives OnDown.
 */
using UnityEngine;

public class ButtonSound : MonoBehaviour
{
    [SerializeField]
    private SoundController.ESound _sound;

    private void OnDown()
    {
        MonoSingleton<SoundController>.Instance.Play(_sound);
    }
}
