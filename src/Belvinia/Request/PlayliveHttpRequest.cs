/*
 * Wraps a BestHTTP request behind IRequest, built either from a raw UTF-8 text body or from a
 * multipart form of text fields plus one binary part. Both constructors create the underlying
 * request, copy the caller's headers onto it and hook progress updates, so most properties read
 * straight through to that request. Send installs a completion handler, logs the outgoing request
 * and starts it; the handler ignores aborted requests, logs the response and hands the caller a
 * wrapped response or null. For any URL containing "/sessions", both log lines show a placeholder
 * instead of the body.
 */
namespace Belvinia.Request
{
	using System;
	using System.Collections.Generic;
	using System.Text;
	using BestHTTP;
	using BestHTTP.Forms;


	public class PlayliveHttpRequest : IRequest
	{
		private readonly HTTPRequest _request;
		private readonly HeaderCollection _headers;
		private readonly string _bodyAsText;

		/// <summary>
		/// Percentage written by updateProgress from BestHTTP's progress callback and read through
		/// Progress.
		/// </summary>
		private double progress;

		public PlayliveHttpRequest(Uri url, HTTPMethods method, HeaderCollection headers = null, string body = null, bool useStreaming = false)
		{
			_headers = headers;
			_request = new HTTPRequest(url, method, null);
			_request.OnProgress = updateProgress;
			_request.UseStreaming = useStreaming;

			if (_headers != null)
			{
				foreach (var i in _headers)
					_request.SetHeader(i.Key, i.Value);
			}

			_bodyAsText = body;
			if (_bodyAsText != null)
			{
				_request.RawData = Encoding.UTF8.GetBytes(_bodyAsText);
			}
		}

		/// <summary>
		/// Multipart variant: unlike the text constructor, it starts with HTTPManager's default
		/// timeout and always streams. BodyAsText stays null here, so Send logs the placeholder
		/// text instead of the form.
		/// </summary>
		public PlayliveHttpRequest(Uri url, HTTPMethods method, HeaderCollection headers = null, IDictionary<string, string> fields = null,
			string binaryContentFieldName = "content", byte[] content = null)
		{
			_headers = headers;
			Fields = fields;
			BinaryContentFieldName = binaryContentFieldName;
			BinaryContent = content;

			_request = new HTTPRequest(url, method, null);
			_request.Timeout = HTTPManager.RequestTimeout;
			_request.OnProgress = updateProgress;

			//This must be here, so RAW PUT content is sent correctly
			_request.UseStreaming = true;

			var form = new HTTPMultiPartForm();
			if (fields != null)
			{
				foreach (string name in fields.Keys)
				{
					form.AddField(name, fields[name]);
				}
			}
			form.AddBinaryData(binaryContentFieldName, content);
			_request.RawData = form.GetData();

			if (_headers != null)
			{
				foreach (string key in _headers.Keys)
				{
					_request.SetHeader(key, _headers[key]);
				}
			}

			// Runs after the custom headers are set, so the form's own request setup is applied
			// last.
			form.PrepareRequest(_request);

		}//ctor

		public byte[] Body { get { return _request.RawData; } }

		public string BodyAsText { get { return _bodyAsText; } }
		public string State { get { return _request.State.ToString(); } }
		public string AbsoluteURL { get { return _request.Uri.AbsoluteUri; } }
		public Uri URL { get { return _request.Uri; } }
		public HeaderCollection Headers { get { return _headers; } }
		public HTTPMethods Method { get { return _request.MethodType; } }
		public uint RetryCount { get; set; }
		public IDictionary<string, string> Fields { get; private set; }
		public string BinaryContentFieldName { get; private set; }
		public byte[] BinaryContent { get; private set; }
		/// <summary>
		/// Whole seconds, truncated by the cast: a 90.7 second timeout reads as 90.
		/// </summary>
		public uint Timeout { get { return (uint)_request.Timeout.TotalSeconds; } }
		public double Progress { get { return progress; } }

		public void SetTimeout(uint seconds)
		{
			_request.Timeout = TimeSpan.FromSeconds(seconds);
		}

		public void Send(Action<IRequest, IResponse> callback = null)
		{
			// Assigned on every Send, replacing any handler left by an earlier call.
			_request.Callback = (innerRequest, innerResponse) =>
			{
				// Once Abort has been called, the caller's callback is never invoked.
				if (_request.State == HTTPRequestStates.Aborted)
					return; // aborted 

				// The caller gets a null response whenever BestHTTP passes no request or no
				// response.
				if (innerRequest == null || innerResponse == null)
				{
					if (callback != null)
						callback(this, null);
				}
				else
				{
					string responseBody = innerResponse.DataAsText ?? "NO BODY OR NOT A TEXT";
					if (AbsoluteURL.Contains("/sessions")) {
						responseBody = "TOP SECRET";
					}
					Log.Debug("RESPONSE {0} {1}\nSTATUS CODE: {2}\nHEADERS: {3}\nBODY: {4}",
							innerRequest.MethodType, innerRequest.Uri.AbsoluteUri, innerResponse.StatusCode,
							HeaderCollection.FromDictionary(innerResponse.Headers), responseBody);

					if (callback != null)
						callback(this, new PlayliveHttpResponse(innerResponse));
				}
			};

			string body = (BodyAsText ?? "NO BODY OR NOT A TEXT"); 
			if (AbsoluteURL.Contains("/sessions")) {
				body = "TOP SECRET";
			}
			Log.Debug("REQUEST {0} {1}\nHEADERS: {2}\nBODY: {3}",
				Method, AbsoluteURL, Headers, body);

			_request.Send();
		}

		public void Abort()
		{
			_request.Abort();
		}

		private void updateProgress(HTTPRequest r, int current, int max)
		{
			// The cast to double comes before dividing, so integer division does not round the
			// ratio down to 0. Example: 512 of 2048 gives 25.0.
			progress = ((double)current / max) * 100.0;
		}
	}
}
