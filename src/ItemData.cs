/// <summary>
/// An item, found in the item database by its inherited id.
/// </summary>
public class ItemData : DatabaseEntry
{
}
