/// <summary>
/// Holds only compile-time constants (eleven strings and one integer) with no state or methods.
/// </summary>
public class RoomProperty
{
    public const string MaxProps = "MaxProps";
    public const string CurrentProps = "CurrentProps";
    public const string CurrentMobs = "CurrentMobs";
    public const string CurrentWave = "CurrentWave";

    /// <summary>
    /// These stored values differ from the member names, as does Building's value "Buildin" below.
    /// </summary>
    public const string Map = "C0";
    public const string Mode = "C1";

    public const int MaxPropsInt = 250;
    public const string FriendlyFire = "FriendlyFire";
    public const string Building = "Buildin";
    public const string StartTime = "PropertyStartTime";
    public const string Password = "Password";
    public const string TimeDay = "TimeDay";
}
