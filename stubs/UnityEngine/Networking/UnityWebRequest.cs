// Stand-in for UnityEngine.Networking.UnityWebRequest (Unity's engine is not available here): no network, every request
// says on the console what it was asked for and fails at once.
using System;

namespace UnityEngine.Networking
{
    /// <summary>A request that never reaches the network: sending it finishes it with a connection error.</summary>
    public class UnityWebRequest : IDisposable
    {
        public enum Result
        {
            InProgress = 0,
            Success = 1,
            ConnectionError = 2,
            ProtocolError = 3,
            DataProcessingError = 4
        }

        private string urlValue;
        private string methodValue;
        private Result resultValue = Result.InProgress;
        private string errorValue;
        private bool isDoneValue;

        public UnityWebRequest(string _url, string _method)
        {
            urlValue = _url;
            methodValue = _method;
        }

        public static UnityWebRequest Get(string _uri)
        {
            return new UnityWebRequest(_uri, "GET");
        }

        /// <summary>The text with every character but letters, digits and -_.~ written as %XX of its UTF-8 bytes.</summary>
        public static string EscapeURL(string _s)
        {
            return Uri.EscapeDataString(_s ?? "");
        }

        public string url
        {
            get { return urlValue; }
        }

        public string method
        {
            get { return methodValue; }
        }

        public Result result
        {
            get { return resultValue; }
        }

        public string error
        {
            get { return errorValue; }
        }

        public bool isDone
        {
            get { return isDoneValue; }
        }

        public long responseCode
        {
            get { return 0; }
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            Debug.Log("UnityWebRequest: " + methodValue + " " + urlValue + " (no network here)");
            resultValue = Result.ConnectionError;
            errorValue = "Cannot connect to destination host";
            isDoneValue = true;
            UnityWebRequestAsyncOperation operation = new UnityWebRequestAsyncOperation(this);
            operation.Complete();
            return operation;
        }

        public void Dispose()
        {
        }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        private readonly UnityWebRequest request;

        internal UnityWebRequestAsyncOperation(UnityWebRequest _request)
        {
            request = _request;
        }

        public UnityWebRequest webRequest
        {
            get { return request; }
        }
    }
}
