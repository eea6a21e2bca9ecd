// Stand-in for the Unity engine's Application: the host sets whether the network is reachable.
namespace UnityEngine
{
    public static class Application
    {
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
    }
}
