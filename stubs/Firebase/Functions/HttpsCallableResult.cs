// Stand-in for Firebase's callable function result.
namespace Firebase.Functions
{
    public class HttpsCallableResult
    {
        public object Data { get; }

        public HttpsCallableResult(object _data)
        {
            Data = _data;
        }
    }
}
