namespace Mimenia.SDK.Plugins
{
    /// <summary>
    /// What caused a change of the player's items.
    /// </summary>
    public enum StatisticTag
    {
        Spend
    }
}
