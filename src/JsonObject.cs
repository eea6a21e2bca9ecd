/*
 * Parses JSON text into plain dictionaries and lists and writes them back with Newtonsoft.Json.
 * FromJson reads a JToken tree, and FromToken rebuilds it recursively: objects become JsonObject,
 * arrays become JsonArray, and scalars become their JValue contents.
 */
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

/// <summary>
/// A JSON object; nested objects and arrays read from text come back as JsonObject and JsonArray.
/// </summary>
public class JsonObject : Dictionary<string, object>
{
    public static JsonObject FromJson(string _text)
    {
        // With DateParseHandling.None, a date-like string stays a string instead of becoming a
        // DateTime.
        var reader = new JsonTextReader(new StringReader(_text)) { DateParseHandling = DateParseHandling.None };
        // The cast throws InvalidCastException when the top level of the text is an array or a
        // scalar.
        return (JsonObject) FromToken(JToken.ReadFrom(reader));
    }

    private static object FromToken(JToken _token)
    {
        if (_token is JObject jObject)
        {
            var result = new JsonObject();
            foreach (var property in jObject.Properties())
            {
                result.Add(property.Name, FromToken(property.Value));
            }
            return result;
        }
        if (_token is JArray jArray)
        {
            var result = new JsonArray();
            foreach (var item in jArray)
            {
                result.Add(FromToken(item));
            }
            return result;
        }
        return ((JValue) _token).Value;
    }

    public override string ToString()
    {
        return JsonConvert.SerializeObject(this);
    }
}
