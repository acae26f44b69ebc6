using UnityEngine;

/// <summary>
/// Its trigger covers the hole: the player leaving it has passed through, which scores once per
/// spawn. Every third ring carries a mushroom.
/// </summary>
public class Ring : Element
{
    [SerializeField]
    private GameObject _mushroom;
    [SerializeField]
    private float _killScaleTime;

    private Vector3 _initialScale;
    private bool _isHit;
    private bool _isPlayerInside;

    private void Awake()
    {
        _initialScale = CachedTransform.localScale;
    }

    public override void OnSpawn()
    {
        LevelGenerator.RingSpawnNumber++;
        _mushroom.SetActive(MonoSingleton<LevelGenerator>.Instance.IsMushroomCase);
        _isHit = false;
        _isPlayerInside = false;

        iTween.Stop(gameObject);
        CachedTransform.localScale = _initialScale;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        _isPlayerInside = true;
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        _isPlayerInside = false;

        if (!_isHit)
        {
            _isHit = true;
            MonoSingleton<GUIController>.Instance.IncreaseValue(GUIController.EGUI.Score, 1);

            if (_mushroom.activeSelf)
            {
                MonoSingleton<GUIController>.Instance.IncreaseValue(GUIController.EGUI.Mushroom, 1);
                _mushroom.SetActive(false);
            }

            GameController.OnHit();
        }
    }

    /// <summary>
    /// A tap while the player is inside gives one more jump as it leaves, if this leaving scores.
    /// </summary>
    public void OnTap()
    {
        if (_isPlayerInside && !_isHit)
        {
            GameController.AutoJump = true;
        }
    }

    public override void OnPlayerKill()
    {
        iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.zero, "time", _killScaleTime));
    }
}
