using System.Collections.Generic;

/// <summary>
/// A data asset of the game: its entries, found by id.
/// </summary>
public class Database
{
    public List<DatabaseEntry> entries = new List<DatabaseEntry>();

    public DatabaseEntry this[int id] => entries.Find(e => e.id == id);

    public virtual string GetCategory(byte _index)
    {
        return _index.ToString();
    }
}
