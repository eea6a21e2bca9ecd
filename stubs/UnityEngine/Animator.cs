// Stand-in for the Unity engine's Animator.
namespace UnityEngine
{
    public class Animator : Component
    {
    }
}
