/// <summary>
/// The constraint and timer values of the bonus level: a timed level (Context's
/// TargetTypeTimerEnum.TimerType = 1) with no constraint that can fail it (Default = 0).
/// </summary>
public static class LevelGenerator
{
    public static class TargetTypeConstraintsEnum
    {
        public const int LevelType_InTimeLevel = 0;
    }

    public static class TargetTypeTimer
    {
        public const int TargetType_InTimeLevel = 1;
    }
}
