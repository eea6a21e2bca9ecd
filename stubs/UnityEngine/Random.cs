// Stand-in for the Unity engine's Random.
namespace UnityEngine
{
    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        public static float value => (float) random.NextDouble();
    }
}
