/// <summary>
/// Match states whose third value, 3, equals HasSymbol | HasMatch numerically.
/// </summary>
internal enum MatchState
{
    HasSymbol = 1,
    HasMatch = 2,
    HasSymbolAndMatch = 3,
}
