using UnityEngine;

namespace Mimenia.SDK.Entities
{
    /// <summary>
    /// A game entity that a tutorial can point at.
    /// </summary>
    public class EntityBase : MonoBehaviour
    {
    }
}
