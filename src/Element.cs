using UnityEngine;

/// <summary>
/// A level element: in gameplay it scrolls left with the world and, once wholly past the left
/// edge of the screen, is spawned again on the right.
/// </summary>
public class Element : MonoBehaviour
{
    [SerializeField]
    private LevelGenerator.EElementType _type;
    [SerializeField]
    private Transform _cachedTransform;
    [SerializeField]
    private Renderer _cachedRenderer;

    private Vector2 _size;

    public Transform CachedTransform
    {
        get { return _cachedTransform; }
    }

    /// <summary>
    /// Read once at full scale: a ring shrunk at a game over is laid out again at its real size.
    /// </summary>
    public Vector2 Size
    {
        get
        {
            if (_size.x == 0f)
            {
                _size = _cachedRenderer.bounds.size;
            }

            return _size;
        }
    }

    public Vector2 HalfSize
    {
        get { return Size / 2f; }
    }

    private void Update()
    {
        if (GameController.State == GameController.EState.Gameplay)
        {
            _cachedTransform.position += Vector3.right * GameController.GameplayVelocity * Time.deltaTime;

            if (_cachedTransform.position.x + HalfSize.x < -MonoSingleton<MainCamera>.Instance.HalfWorldSize.x)
            {
                LevelGenerator.SpawnElement(_type);
            }
        }
    }

    public virtual void OnSpawn()
    {
    }

    public virtual void OnPlayerKill()
    {
    }
}
