using System;
using UnityEngine;

namespace Mimenia.SDK
{
    /// <summary>
    /// The player: its PlayerStored parts on the same GameObject are saved together in PlayerPrefs,
    /// each under its own key.
    /// </summary>
    public class Player : MonoBehaviour
    {
        private const string SaveKey = "player";

        public static Player Current { get; private set; }

        /// <summary>
        /// Raised after a load with the player and whether nothing was saved before.
        /// </summary>
        public static event Action<Player, bool> OnLoaded;
        public static event Action<Player, bool> OnAfterLoaded;

        public int level;

        public PlayerValue LifeTimeValue => GetComponent<PlayerValue>();

        public bool IsCurrent()
        {
            return Current == this;
        }

        private void Awake()
        {
            Current = this;
        }

        private void Start()
        {
            var first = !PlayerPrefs.HasKey(SaveKey);
            var data = first ? new JsonObject() : JsonObject.FromJson(PlayerPrefs.GetString(SaveKey));
            foreach (var part in GetComponents<PlayerStored>())
            {
                part.Deserialize(JSONHelper.Get(data, part.GetType().Name, (JsonObject) null));
            }
            OnLoaded?.Invoke(this, first);
            OnAfterLoaded?.Invoke(this, first);
        }

        /// <summary>
        /// Saves the current player: _write puts its parts into PlayerPrefs, _flush writes PlayerPrefs out.
        /// </summary>
        public static void Save(bool _write, bool _flush)
        {
            if (_write)
            {
                var data = new JsonObject();
                foreach (var part in Current.GetComponents<PlayerStored>())
                {
                    data.Add(part.GetType().Name, part.Serialize());
                }
                PlayerPrefs.SetString(SaveKey, data.ToString());
            }
            if (_flush)
            {
                PlayerPrefs.Save();
            }
        }
    }
}
