using System.Diagnostics;
using System.Net;
using Framework.ServiceLocator.Adapters;

namespace Framework.ServiceLocator
{
    /// <summary>
    /// MSTest will not allow us to mock methods from within static classes so we need to wrap our WebClient methods inside a regular class
    /// </summary>
    public static class WebClientAdapter
	{

		[DebuggerNonUserCode]
		public static string DownloadString(string address)
		{
			try
			{
				using (var webClient = new WebClient())
				{
					return webClient.DownloadString(address);
				}
			}
			catch (WebException ex)
			{
				// ex.Response is null for failures that carry no HTTP reply, such as name
				// resolution or timeouts, and the adapter receives that null.
				var response = new HttpWebResponseAdapter(ex.Response as HttpWebResponse);
				// Message, inner exception and status are kept, so callers still see the HTTP
				// error body through the adapter.
				throw new WebException(ex.Message, ex.InnerException, ex.Status, response);
			}
		}
	}
}
