using System;

namespace Mimenia.SDK.Items
{
    public static class PlayerItems
    {
        /// <summary>
        /// Raised with the player, the item's id, the count and what caused the change.
        /// </summary>
        public static event Action<Player, int, int, Plugins.StatisticTag> ItemsUpdatedEventGlobal;

        public static void ItemsUpdated(Player _player, int _id, int _count, Plugins.StatisticTag _tag)
        {
            ItemsUpdatedEventGlobal?.Invoke(_player, _id, _count, _tag);
        }
    }
}
