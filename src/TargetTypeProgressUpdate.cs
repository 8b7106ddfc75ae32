/// <summary>
/// The bonus level's progress type: collected coins, Context's ProgressType1, whose handlers count
/// a bonus level.
/// </summary>
public static class TargetTypeProgressUpdate
{
    public const int AddProgressFromTargetCollected = (int)Context.TargetTypeProgressUpdateEnum.ProgressType1;
}
