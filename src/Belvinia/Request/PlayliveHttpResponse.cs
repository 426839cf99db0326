/*
 * Read-only adapter that exposes a BestHTTP response through IResponse. Each property reads the
 * wrapped response when it is accessed, and Headers builds a new HeaderCollection every time it is
 * read.
 */
namespace Belvinia.Request
{
	using System;
	using System.Collections.Generic;
	using BestHTTP;

	public class PlayliveHttpResponse : IResponse
	{
		private readonly HTTPResponse _response;

		public PlayliveHttpResponse(HTTPResponse response)
		{
			_response = response;
		}

		public byte[] Body { get { return _response.Data; } }
		public string BodyAsText { get { return _response.DataAsText; } }
		public UnityEngine.Texture2D BodyAsImage { get { return _response.DataAsTexture2D; } }
		public UInt32 StatusCode { get { return (UInt32)_response.StatusCode; } }
		public HeaderCollection Headers { get { return HeaderCollection.FromDictionary(_response.Headers); } }
		/// <summary>
		/// Reports only whether a response object was supplied to the constructor.
		/// </summary>
		public bool IsReceived { get { return _response != null; } }
		public bool IsStreamingFinished { get { return _response != null ? _response.IsStreamingFinished : false; } }

		public List<byte[]> GetStreamedFragments() { return _response.GetStreamedFragments(); }
	}
}
