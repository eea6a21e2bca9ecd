using System;
using System.Collections.Generic;

public static class Extensions
{
    public static bool Contains<T>(this IList<T> _list, T _item)
    {
        return _list.IndexOf(_item) >= 0;
    }

    /// <summary>
    /// Invokes the action, or does nothing when nobody listens.
    /// </summary>
    public static void Execute<T1, T2, T3>(this Action<T1, T2, T3> _action, T1 _first, T2 _second, T3 _third)
    {
        _action?.Invoke(_first, _second, _third);
    }
}
