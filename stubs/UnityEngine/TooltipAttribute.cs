// Stand-in for the Unity engine's Tooltip attribute.
using System;

namespace UnityEngine
{
    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string _tooltip)
        {
        }
    }
}
