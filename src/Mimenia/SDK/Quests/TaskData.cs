/*
 * A task entry: its category and the items it rewards.
 */
namespace Mimenia.SDK.Quests
{
    public class TaskData : DatabaseEntry
    {
        public QuestType Category;
        public RewardList RewardList = new RewardList();
    }
}
