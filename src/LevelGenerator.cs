/*
 * Builds and recycles the scrolling level from pooled elements of four kinds: rings, floors,
 * clouds and hills. LoadElements creates a pool per type. SetInitialPositions lays out each pool
 * in a row from a per-type start x, spacing and height, and SpawnElement appends a recycled
 * element after the rightmost one. Ring heights alternate above and below zero through the shared
 * _lastRingY, and cloud heights alternate through a flag.
 */
using System.Linq;
using UnityEngine;

public class LevelGenerator : MonoSingleton<LevelGenerator>
{
	/// <summary>
	/// The enum value indexes _elementsPrefabs, _elementsRoots and the pool list in
	/// SetInitialPositions. Count is a sentinel, not a real type.
	/// </summary>
	public enum EElementType
    {
		Ring,
        Floor,
        Cloud,
        Hill,

        Count
    }

    /// <summary>
    /// Only read by IsMushroomCase here; GameController sets it back to 0 on Reset.
    /// </summary>
    public static int RingSpawnNumber;

    [SerializeField]
    private Element[] _elementsPrefabs;
    [SerializeField]
    private Transform[] _elementsRoots;

    /// <summary>
    /// True for 3, 6, 9 and so on. It is false for 0, 1, 2, 4 and 5.
    /// </summary>
    public bool IsMushroomCase
    { 
        get
        {
            return RingSpawnNumber >= 3 && RingSpawnNumber % 3 == 0;
        }
    }

    /// <summary>
    /// Sign of the previous ring's height. It decides whether the next ring goes above or below
    /// zero.
    /// </summary>
    private static float _lastRingY;

    private static float _cloudDefaultY;
    /// <summary>
    /// Flips on every cloud placement so clouds alternate between two heights.
    /// </summary>
    private static bool _cloudHeightFlag;

    public override void Init()
    {
        base.Init();
        _lastRingY = Random.Range(-1f, 1f);
    }

	/// <summary>
	/// Floor parts are tuned right after their pool exists. The cloud default height is read from
	/// the prefab, not from a pooled copy.
	/// </summary>
	public void LoadElements(EElementType type, int count)
	{
        PoolCollection.CreatePool(type, _elementsPrefabs[(int) type], count);

	    switch (type)
	    {
            case EElementType.Ring:
                break;

            case EElementType.Floor:
                TuneFloors();
                break;

            case EElementType.Cloud:
                _cloudDefaultY = _elementsPrefabs[(int) type].CachedTransform.position.y;
                break;

            case EElementType.Hill:
                break;
	    }
	}

    /// <summary>
    /// Casts each pool index to EElementType, so pools must be stored in enum order. With gameover
    /// true, only pools[0], the rings, is laid out again.
    /// </summary>
    public void SetInitialPositions(bool gameover)
    {
        var pools = PoolCollection.GetPools();
        int poolsCount = gameover ? 1 : pools.Length;
        for (int i = 0; i < poolsCount; i++)
        {
            var pool = pools[i];
            for (int j = 0; j < pool.Elements.Count; j++)
            {
                // Element j goes at offset + (gap + width) * j. Ring gaps are drawn afresh for
                // each j, so ring spacing varies; floors and hills abut with no gap.
                pool.Elements[j].CachedTransform.position = new Vector2(GetOffsetX((EElementType) i) +
                                                                    (GapX((EElementType) i) + pool.Elements[0].Size.x) * j,
                                                                    GetElementHeight((EElementType) i));
                pool.Elements[j].CachedTransform.parent = _elementsRoots[i];
                pool.Elements[j].OnSpawn();
            }
        }
    }

    /// <summary>
    /// Places the element handed out by the pool one gap plus one width to the right of the pool's
    /// largest x.
    /// </summary>
    public static void SpawnElement(EElementType type)
    {
        var pool = PoolCollection.GetPool(type);
        var element = pool.GetElement();
        var maxX = pool.Elements.Max(t => t.CachedTransform.position.x);
        element.CachedTransform.position = new Vector2(maxX + (GapX(type) + element.Size.x), GetElementHeight(type));
    }

    private static float GapX(EElementType type)
    {
        float result = 0f;
	    switch (type)
	    {
            case EElementType.Ring:
                // Random float between the debug-editable minimum and maximum.
                result = Random.Range(GeneratorValues.RING_MIN_GAP_X, GeneratorValues.RING_MAX_GAP_X);
                break;

            case EElementType.Cloud:
                // Clouds use a fixed gap; Floor and Hill fall through to 0.
                result = 3.3f;
                break;
	    }
        
        return result;
    }

    private static float GetOffsetX(EElementType type)
    {
		float result = 0f;
	    switch (type)
	    {
            case EElementType.Ring:
			    // Rings start just outside the right screen edge: half the screen width plus half
			    // a ring. Other types start at x = 0.
			    result = MonoSingleton<MainCamera>.Instance.HalfWorldSize.x + PoolCollection.GetPool(type).Elements[0].HalfSize.x;
                break;
	    }
        
        return result;
    }

    private static float GetElementHeight(EElementType type)
    {
        float result = 0f;
        switch (type)
        {
            case EElementType.Ring:
                var floor = (Floor) PoolCollection.GetPool(EElementType.Floor).Elements[0];

                // From a negative last height, the next ring goes between 0.95 above it and 3.54
                // below the top teeth. From zero or above, it goes between 4.22 above the bottom
                // teeth and 0.95 below the last height. So each ring shifts at least 0.95.
                if (_lastRingY < 0f)
                {
                    var maxY = floor.GetTeethY(Floor.EPart.Top) - 3.54f;
                    result = Random.Range(_lastRingY + 0.95f, maxY);
                }
                else
                {
                    var minY = floor.GetTeethY(Floor.EPart.Bottom) + 4.22f;
                    result = Random.Range(minY, _lastRingY - 0.95f);
                }
                _lastRingY = result;
                break;

            case EElementType.Floor:
                result = 0f;
                break;
                
            case EElementType.Cloud:
                // Alternates 0.88 with the prefab's original height, starting with the prefab
                // height because the flag starts false.
                result = _cloudHeightFlag ? 0.88f : _cloudDefaultY;
                _cloudHeightFlag = !_cloudHeightFlag;
                break;

            case EElementType.Hill:
                floor = (Floor) PoolCollection.GetPool(EElementType.Floor).Elements[0];
                // Hills sit 1.76 below the bottom teeth.
                result = floor.GetTeethY(Floor.EPart.Bottom) - 1.76f;
                break;
        }

        return result;
    }

    /// <summary>
    /// Requires the Floor pool to exist; it is called from LoadElements right after the pool is
    /// created.
    /// </summary>
    private static void TuneFloors()
    {
        var floors = PoolCollection.GetPool(EElementType.Floor).Elements;
        foreach (Floor floor in floors)
        {
            floor.SetPartsPositions();
        }
    }
}
