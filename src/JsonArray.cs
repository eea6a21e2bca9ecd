/*
 * A JSON array, which FromJson fills recursively with converted elements.
 */
using System.Collections.Generic;

public class JsonArray : List<object>
{
}
