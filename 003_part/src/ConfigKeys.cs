/// <summary>
/// Declares four constant string keys, three ending in an underscore, for lookup by other code.
/// </summary>
public class ConfigKeys {
    public const string K_Resurrect_Count     = "k_resurrect_count_";
    public const string K_High_Score          = "k_high_score_";
    public const string K_High_Distance       = "k_high_distance_";
    public const string K_Last_High_Score_Day = "highestScoreDay";
}
