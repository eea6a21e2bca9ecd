// Stand-in for the Unity engine's Mathf.
using System;

namespace UnityEngine
{
    public static class Mathf
    {
        public static int RoundToInt(float _value)
        {
            return (int) Math.Round(_value);
        }
    }
}
