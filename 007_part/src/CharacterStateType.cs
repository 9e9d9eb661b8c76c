/// <summary>
/// Running is 0 and so the default; SplineRun is 1.
/// </summary>
public enum CharacterStateType
{
    Running,
    SplineRun,
}
