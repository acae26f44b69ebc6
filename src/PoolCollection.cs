using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// One pool of level elements per LevelGenerator.EElementType.
/// </summary>
public static class PoolCollection
{
    private static readonly Pool[] _pools = new Pool[(int)LevelGenerator.EElementType.Count];

    public static void CreatePool(LevelGenerator.EElementType type, Element prefab, int count)
    {
        _pools[(int)type] = new Pool(prefab, count);
    }

    public static Pool GetPool(LevelGenerator.EElementType type)
    {
        return _pools[(int)type];
    }

    public static Pool[] GetPools()
    {
        return _pools;
    }
}

public class Pool
{
    public List<Element> Elements { get; private set; }

    public Pool(Element prefab, int count)
    {
        Elements = new List<Element>();

        for (int i = 0; i < count; i++)
        {
            Elements.Add(Object.Instantiate(prefab));
        }
    }

    /// <summary>
    /// The element furthest left, the one that has left the screen, readied for its next run.
    /// </summary>
    public Element GetElement()
    {
        Element element = Elements.OrderBy(e => e.CachedTransform.position.x).First();
        element.OnSpawn();
        return element;
    }
}
