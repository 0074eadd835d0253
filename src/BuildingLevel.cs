/// <summary>
/// Three ordered building levels, with default underlying values 0, 1 and 2.
/// </summary>
public enum BuildingLevel
{
    One, Two, Three
}
