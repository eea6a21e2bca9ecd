// Stand-in for the Unity engine's HideInInspector attribute.
using System;

namespace UnityEngine
{
    public class HideInInspector : Attribute
    {
    }
}
