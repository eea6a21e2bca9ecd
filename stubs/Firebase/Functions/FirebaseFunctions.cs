// Stand-in for Firebase's cloud functions: the game's server is not part of this project, so its
// functions run here by name. "validate" is the store's receipt check: unpaid, it answers "0" for every
// receipt; only a test's own call sets another answer.
using System;
using System.Collections.Generic;

namespace Firebase.Functions
{
    public class FirebaseFunctions
    {
        public static FirebaseFunctions DefaultInstance { get; } = new FirebaseFunctions();

        public readonly Dictionary<string, Func<object, object>> functions = new Dictionary<string, Func<object, object>>
        {
            { "validate", _receipt => "0" }
        };

        public HttpsCallableReference GetHttpsCallable(string _name)
        {
            return new HttpsCallableReference(functions[_name]);
        }
    }
}
