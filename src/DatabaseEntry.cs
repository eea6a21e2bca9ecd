/// <summary>
/// An entry of a Database, which finds entries by this id.
/// </summary>
public class DatabaseEntry
{
    public int id;
}
