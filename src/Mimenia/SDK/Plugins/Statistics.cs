using UnityEngine;

namespace Mimenia.SDK.Plugins
{
    /// <summary>
    /// The analytics service is not part of this project: properties go to the log.
    /// </summary>
    public static class Statistics
    {
        public static void SetUserProperty(string _name, string _value)
        {
            Debug.Log("User property " + _name + " = " + _value);
        }
    }
}
