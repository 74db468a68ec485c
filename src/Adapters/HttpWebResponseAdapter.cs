/*
 * Wraps an HttpWebResponse so its status code can be read as a nullable value; the parameterless
 * constructor, or a null response, gives a null StatusCode instead of an exception.
 */
namespace Framework.ServiceLocator.Adapters
{
    using System.Diagnostics;
    using System.Net;
    [DebuggerNonUserCode]
    public class HttpWebResponseAdapter : WebResponse
    {
        private HttpWebResponse Response { get; set; }
        public HttpWebResponseAdapter()
        {
        }
        public HttpWebResponseAdapter(HttpWebResponse response)
        {
            Response = response;
        }
        public HttpStatusCode? StatusCode { get { return Response == null ? null : (HttpStatusCode?)Response.StatusCode; } }
    }
}
