// Stand-in for the Unity engine's SerializeField attribute.
using System;

namespace UnityEngine
{
    public class SerializeField : Attribute
    {
    }
}
