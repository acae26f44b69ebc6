using UnityEngine;

/// <summary>
/// On the borders around the play area: the player touching one dies.
/// </summary>
public class DeathZone : MonoBehaviour
{
    private void OnCollisionEnter2D(Collision2D collision)
    {
        MonoSingleton<Player>.Instance.Kill();
    }
}
