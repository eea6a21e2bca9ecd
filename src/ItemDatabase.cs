public class ItemDatabase : Database
{
    /// <summary>
    /// The item that purchases buy: the gems.
    /// </summary>
    public ItemData bankCurrency;

    public static ItemDatabase instance { get { return DataManager.items; } }
}
