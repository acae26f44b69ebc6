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

    public Transform CachedTransform
    {
        get { return _cachedTransform; }
    }

    public Vector2 Size
    {
        get { return _cachedRenderer.bounds.size; }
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
