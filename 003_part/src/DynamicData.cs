/// <summary>
/// Keeps four static run values (time, distance, score, prop-use time) in fields that hold the
/// value minus a random offset picked once per process in the static constructor; each property
/// adds the offset back on read. Example: with RandomScore 600, setting RunScore to 50 stores -550
/// and reading returns 50. Clear resets all four through the setters.
/// </summary>
public class DynamicData {
    static float runTime;
    static float runDistance;
    static float runScore;
    static int RandomTime = 1;
    static int RandomScore = 2;
    static int RandomDistance = 3;
    static int RandomPropTime = 4;
    static float usePropTime;

    static DynamicData() {
        RandomTime = UnityEngine.Random.Range(105, 666);
        RandomScore = UnityEngine.Random.Range(584, 1258);
        RandomDistance = UnityEngine.Random.Range(32, 985);
        RandomPropTime = UnityEngine.Random.Range(85, 875);
    }

    public static float RunTime {
        get { return runTime + RandomTime; }
        set { runTime = value - RandomTime; }
    }
    public static float RunDistance {
        get { return runDistance + RandomDistance; }
        set { runDistance = value - RandomDistance; }
    }
    public static float RunScore {
        get { return runScore + RandomScore; }
        set { runScore = value - RandomScore; }
    }
    public static float UsePropTime {
        get { return usePropTime + RandomPropTime; }
        set { usePropTime = value - RandomPropTime; }
    }

    public static void Clear() {
        RunTime = 0;
        RunScore = 0;
        RunDistance = 0;
        UsePropTime = 0;
    }
}
