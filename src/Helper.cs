/// <summary>
/// The "off" values of the level's timer and constraint fields in MyConstants, as in Context's
/// TargetTypeTimerEnum and TargetTypeContraintsEnum (Default = 0).
/// </summary>
public static class Helper
{
    public static class EnumTargetTypeTimer
    {
        public const int FALSE = 0;
    }

    public static class TargetTypeConstraintsEnum
    {
        public const int FALSE = 0;
    }
}
