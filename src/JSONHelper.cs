using System;
using System.Globalization;

public static class JSONHelper
{
    /// <summary>
    /// The value under the key as T (a number read from JSON text becomes the int or float asked for),
    /// or the fallback when the key is missing.
    /// </summary>
    public static T Get<T>(JsonObject _data, string _key, T _fallback)
    {
        if (!_data.TryGetValue(_key, out var value))
        {
            return _fallback;
        }
        return value is T result ? result : (T) Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
    }
}
