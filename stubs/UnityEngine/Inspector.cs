// Stand-in for the scene data that the Unity engine loads: fills a serialized field as the inspector set it.
using System.Reflection;

namespace UnityEngine
{
    public static class Inspector
    {
        public static void Set(Object _target, string _field, object _value)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (var type = _target.GetType(); type != null; type = type.BaseType)
            {
                var field = type.GetField(_field, flags);
                if (field != null)
                {
                    field.SetValue(_target, _value);
                    return;
                }
            }
            throw new System.MissingFieldException(_target.GetType().Name, _field);
        }
    }
}
