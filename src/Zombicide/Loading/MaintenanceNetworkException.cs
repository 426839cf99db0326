/*
 * Network failure of the maintenance request, meaning either no response or a non-success status.
 * It records the URL and the status code, which is 0 when there was no response. Because it
 * derives from ServerUnreachableException, handlers that catch that base also catch this.
 */
using BestHTTP;
using Selrolor.Playlive;

namespace Selrolor.Zombicide.Loading
{
	public class MaintenanceNetworkException : ServerUnreachableException
	{
		public MaintenanceNetworkException(HTTPRequest originalRequest, HTTPResponse response) :
			base(GetErrorMessage(originalRequest, response))
		{
			Url = originalRequest.Uri.OriginalString;
			StatusCode = response != null ? response.StatusCode : 0;
		}

		public int StatusCode { get; private set; }

		public string Url { get; private set; }

		private static string GetErrorMessage(HTTPRequest originalRequest, HTTPResponse response) =>
			response == null
				? $"Failed to receive maintenance information. No responce from server recived by URL {originalRequest.Uri}"
				: $"Failed to receive maintenance information. Server return {response.StatusCode} error by URL {originalRequest.Uri}";
	}
}
