// Stand-in for Firebase's callable function: the call runs off the caller's thread, as over the network.
using System;
using System.Threading.Tasks;

namespace Firebase.Functions
{
    public class HttpsCallableReference
    {
        private readonly Func<object, object> function;

        public HttpsCallableReference(Func<object, object> _function)
        {
            function = _function;
        }

        public Task<HttpsCallableResult> CallAsync(object _data)
        {
            return Task.Run(() => new HttpsCallableResult(function(_data)));
        }
    }
}
