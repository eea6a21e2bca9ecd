// Stand-in for the Unity engine's Debug: the log goes to the console.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object _message)
        {
            Console.WriteLine(_message);
        }

        public static void LogWarning(object _message)
        {
            Console.WriteLine("Warning: " + _message);
        }
    }
}
