// Stand-in for the Unity engine's MonoBehaviour: GameObject sends it Awake, OnEnable and Start.
namespace UnityEngine
{
    public class MonoBehaviour : Component
    {
    }
}
