/*
 * Task categories, stored as bytes, which Program casts for GetCategory.
 */
namespace Mimenia.SDK.Quests
{
    public enum QuestType : byte
    {
        Order,
        Daily,
        Event
    }
}
