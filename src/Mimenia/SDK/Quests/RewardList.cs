using System.Collections.Generic;

namespace Mimenia.SDK.Quests
{
    public class RewardList
    {
        /// <summary>
        /// The items that a task rewards; an item stands here once for each time it is given.
        /// </summary>
        public List<ItemData> items = new List<ItemData>();

        public List<ItemData> GetItems()
        {
            return items;
        }
    }
}
