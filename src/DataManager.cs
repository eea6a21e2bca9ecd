/// <summary>
/// The game's databases, set by the host from its assets.
/// </summary>
public static class DataManager
{
    public static TaskDatabase tasks;
    public static ItemDatabase items;
}
