/// <summary>
/// The level generator's tuning; the debug window changes it. The world moves left, so velocities
/// are negative: VELOCITY_MAX is the fastest and each step adds VELOCITY_STEP.
/// </summary>
public static class GeneratorValues
{
    public static float RING_MIN_GAP_X = 3f;
    public static float RING_MAX_GAP_X = 4.5f;

    public static float VELOCITY_MIN = -3f;
    public static float VELOCITY_MAX = -6f;
    public static float VELOCITY_STEP = -0.5f;

    public static int VELOCITY_HITS_STEP = 5;
}
