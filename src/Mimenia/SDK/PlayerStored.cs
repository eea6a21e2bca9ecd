using UnityEngine;

namespace Mimenia.SDK
{
    /// <summary>
    /// A part of the player that is saved with it.
    /// </summary>
    public abstract class PlayerStored : MonoBehaviour
    {
        public abstract JsonObject Serialize();

        public abstract void Deserialize(JsonObject _data);
    }
}
