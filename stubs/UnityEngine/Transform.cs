// Stand-in for the Unity engine's Transform: every GameObject has one.
namespace UnityEngine
{
    public class Transform : Component
    {
    }
}
