/// <summary>
/// Navigation button kinds; NotDefined is 0, so it is the default value.
/// </summary>
public enum ButtonTypes
{
    NotDefined = 0,
    Previous = 1,
    Next = 2,
}
