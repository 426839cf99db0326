/*
 * Creates PlayliveHttpRequest objects for IRequestFactory and records each one in RequestRegistry.
 * This lets RequestRegistry.AbortAll reach it, and lets ClearFinished drop it once its state is no
 * longer Initial, Queued or Processing.
 */
namespace Belvinia.Request
{
	using System;
	using System.Collections.Generic;
	using BestHTTP;

	public class PlayliveHttpRequestFactory : IRequestFactory
	{
		public PlayliveHttpRequestFactory() { }

		public IRequest CreateRequestObject(Uri url, HTTPMethods method, HeaderCollection headers = null, 
			string body = null,
			bool useStreaming = false)
		{
			IRequest result = new PlayliveHttpRequest(url, method, headers, body, useStreaming);
			RequestRegistry.Register(result);
			return result;
		}

        /// <summary>
        /// Registered in the same way as the text variant, for multipart uploads.
        /// </summary>
        public IRequest CreateRequestObjectWithBinaryContent(Uri url, HTTPMethods method, HeaderCollection headers = null, IDictionary<string, string> fields = null,
            string binaryContentFieldName = "content", byte[] content = null)
        {
            IRequest result = new PlayliveHttpRequest(url, method, headers, fields, binaryContentFieldName, content);
            RequestRegistry.Register(result);
            return result;
        }
	}
}
