/// <summary>
/// The bonus level's progress type: collected coins, the progress type whose handlers in Context
/// count a bonus level (Context's TargetTypeProgressUpdateEnum.ProgressType1 = 1).
/// </summary>
public static class TargetTypeProgressUpdate
{
    public const int AddProgressFromTargetCollected = 1;
}
