/*
 * Builds HTTP requests against the configured base or fallback address, adds standard headers,
 * sends them, and sends every response through _retrieveResponseAndCheckErrorCodes. That checker
 * retries after a random delay in three cases: when no response arrives, where it also swaps to
 * the other address; when the server reports it is busy; and after renewing an illegal session. In
 * every other case it passes the error or the success to the callbacks. Each retry rebuilds the
 * request with RetryCount raised by one and goes back through the same checker, so the loop ends
 * on success, on error, or when AbortCommunication is set. The other helpers build URLs from path
 * placeholders and query strings.
 */
using System;
using System.Collections.Generic;
using Belvinia.Request;
using Belvinia.Entities;
using BestHTTP;

namespace Belvinia.Services
{
	/// <summary>
	/// Class that implements the communication protocol
	/// </summary>
    public class CommunicationModule : ICommunicationModule
    {
		public const string AUTHORIZATION_HEADER = "Authorization";
		public static readonly string DISABLED_URL_PARAMETER = string.Empty;
		public const int ASYNC_POLL_MAX_RETRY_COUNT = 20;
		/// <summary>
		/// Delay bounds of 0.5 to 1.5 seconds, read only by _getAsyncRandomWaitInterval.
		/// </summary>
		public const float ASYNC_POLL_MIN_TIME_FOR_NEXT_CALL_SECONDS = 500 / 1000f;
		public const float ASYNC_POLL_MAX_TIME_FOR_NEXT_CALL_SECONDS = 1500 / 1000f;

		/// <summary>
		/// Checked with "&gt;", so a request whose RetryCount is 3 is still retried; the retry then
		/// carries 4 and fails the check.
		/// </summary>
		public const int NO_INTERNET_MAX_RETRY_COUNT = 3;

		public const int SERVER_BUSY_MAX_RETRY_COUNT = 20;

		/// <summary>
		/// Every retry waits a random 1.0 to 2.5 seconds between these bounds, whatever the cause
		/// of the retry.
		/// </summary>
		public const float REPEATABLE_ERROR_MIN_TIME_FOR_NEXT_CALL_SECONDS = 1000 / 1000f;
		public const float REPEATABLE_ERROR_MAX_TIME_FOR_NEXT_CALL_SECONDS = 2500 / 1000f;

		public static readonly string HEADER_LOCATION = "location";

		private QueryStringFactory _queryStringFactory;

		private IDelayDispatcher _delayDispatcher;

		/// <summary>
		/// Initializes a new instance of the <see cref="CommunicationModule"/> class.
		/// </summary>
		public CommunicationModule()
		{
			RequestFactory = new PlayliveHttpRequestFactory();
			_queryStringFactory = new QueryStringFactory();
		}

		/// <summary>
		/// Static, so setting it stops pending and future retries of every instance, and no
		/// callback is raised for the dropped request.
		/// </summary>
		protected static bool AbortCommunication { get; set; }

		/// <summary>
		/// Gets or sets the session service.
		/// </summary>
		/// <value>The session service.</value>
		public ISessionsService SessionsService { get; set; }

		/// <summary>
		/// Factory responsible for creating request objects
		/// </summary>
		/// <value>The request factory.</value>
		public IRequestFactory RequestFactory { get; set; }

		public IDelayDispatcher DelayDispatcher
		{
			get
			{
				// The dispatcher is created on first use from the first Controller found in the
				// scene. Unless one is assigned, such an object must exist by the time the first
				// retry is scheduled.
				if (_delayDispatcher == null)
				{
					var controller = UnityEngine.Object.FindObjectOfType<Controller>();
					_delayDispatcher = new UnityDelayDispatcher(controller);
				}
				return _delayDispatcher;		
			}
			set
			{
				_delayDispatcher = value;
			}
		}

		/// <summary>
		/// Sends a request to the server.
		/// </summary>
		/// <returns>The request that will be performed. The Send() method will be called automatically for you</returns>
		public IRequest PerformRequest(string uri,
			HTTPMethods method = HTTPMethods.Get, Action<IRequest,IResponse> callback = null, 
			Action<Exception> errorCallback = null, HeaderCollection customHeaders = null, string body = null, bool isFullURL = false, bool includeStandardHeaders = true, bool useErrorCallbackOnError = true)
		{
			var url = createURLFromURI(uri, isFullURL);

			HeaderCollection headers = null;

			if (includeStandardHeaders)
			{
				headers = this.createStandardHeaders();
			}
			else
			{
				headers = new HeaderCollection();
			}

			// Custom headers are merged in after the standard ones, so both sets are present on
			// the request.
			if (customHeaders != null)
			{
				headers.MergeWithOther(customHeaders);
			}

			// build request
			var request = RequestFactory.CreateRequestObject(url, method, headers, body);

			// send request
			request.Send(
			(request_, response_) => 
			{
				// With useErrorCallbackOnError false, responses with status 400 or above reach the
				// success callback.
				_retrieveResponseAndCheckErrorCodes(request_, response_, callback, errorCallback, useErrorCallbackOnError);
			});

			return request;
		}

		public IRequest PerformFileUpload(string uri,
			IDictionary<string, string> fields, byte[] fileContent, 
			string contentFieldName = "content", 
			Action<IRequest,IResponse> callback = null, 
			Action<Exception> errorCallback = null, 
			HeaderCollection customHeaders = null, bool isFullURL = false)
		{
			var url = createURLFromURI(uri, isFullURL);

			var headers = this.createStandardHeaders();

			if (customHeaders != null)
			{
				headers.MergeWithOther(customHeaders);
			}

			// build request
			var request = RequestFactory.CreateRequestObjectWithBinaryContent(url, HTTPMethods.Post, headers, fields, contentFieldName, fileContent);
			// Uploads get the largest possible timeout, and _retryRequest copies it to each
			// retried request through request.Timeout.
			request.SetTimeout(System.Int32.MaxValue);

			// send request
			request.Send(
			(request_, response_) => 
			{
				_retrieveResponseAndCheckErrorCodes(request_, response_, callback, errorCallback, true);
			});

			return request;
		}

		/// <summary>
		/// Creates the URL from URI.
		/// </summary>
		/// <returns>The URL from URI.</returns>
		/// <param name="uri">The target URI (can be relative)</param>
		/// <param name="isFullURL">Set to true if the URI is a full URI</param>
		protected Uri createURLFromURI(string uri, bool isFullURL = false)
		{
			// A full URL skips the choice between base and fallback address, so a retry of it
			// keeps the same address.
			if (isFullURL)
			{
				return new Uri(uri);
			}

			// Settings.UseFallbackUri picks the root, and it can be flipped by a retry that
			// reached the other address.
			string baseURI = Settings.BaseUri.OriginalString;
			if (Settings.UseFallbackUri)
			{
				baseURI = Settings.FallbackUri.OriginalString;
			}

			// Avoids a doubled slash: a base of ".../api/" or ".../api" with "users" gives
			// ".../api/users" either way.
			if (baseURI.EndsWith("/"))
			{
				return new Uri(string.Format("{0}{1}", baseURI, uri));
			}
			else
			{
				return new Uri(string.Format("{0}/{1}", baseURI, uri));
			}
		}


		/// <summary>
		/// Creates the standard headers.
		/// </summary>
		/// <returns>The standard headers (containing Content-Type, Authorization, Host, Accept-Version)</returns>
		protected HeaderCollection createStandardHeaders()
		{
			var headers = new HeaderCollection();

			// set content type
			headers.Add("Content-Type", "application/json");

			// Authorization is added only when a session with a non-empty id exists. Session
			// renewal in the response checker depends on this header being present.
			if (this.SessionsService != null)
			{
				// set authorization header if possible
				var session = this.SessionsService.CurrentSession;
				if (session != null && !string.IsNullOrEmpty(session.id))
				{
					headers.Add(CommunicationModule.AUTHORIZATION_HEADER, session.id);
				}
			}

			// set host header
			headers.Add("Host", string.Format("{0}:{1}", Settings.BaseUri.Host, Settings.BaseUri.Port));

			// set api version
			headers.Add("Accept-Version", Settings.APIVersion);

			return headers;
		}

		protected string addUrlParameterIfExistFromFiltersOrCurrentSession(Criteria.FilterCollection filters, List<string> ignoredFields, string fieldName, string uri)
		{
			// A matching filter is written into the path and added to ignoredFields. Collection
			// values, other than strings, are left out of the path and are not added to
			// ignoredFields.
			if (filters.ContainsKey(fieldName))
			{
				var value = filters[fieldName].Value;
				if (value is System.Collections.IEnumerable && !(value is String))
				{
					// do not convert collections
					return uri;
				}
				ignoredFields.Add(fieldName);
				return this.attachUrlParameter(value.ToString(), fieldName, uri);
			}
			// Try to default to current session label:
			if ("application_id" == fieldName && this.SessionsService.CurrentSession != null && this.SessionsService.CurrentSession.application_id != null)
			{
				return this.attachUrlParameter(this.SessionsService.CurrentSession.application_id, fieldName, uri);
			}

			return uri;
		}

		protected string attachQueryString(Criteria criteria, List<string> ignoredFields, string uri, IEnumerable<string> customParamters = null)
		{
			var queryString = _queryStringFactory.Generate(criteria, ignoredFields, customParamters);
			return attachQueryString(queryString, uri);
		}


		protected string attachQueryString(Dictionary<string, object> criteria, string uri)
		{
			var queryString = _queryStringFactory.Generate(criteria);
			return attachQueryString(queryString, uri);
		}

		protected string attachQueryString(string queryString, string uri)
		{
			// For example "users" and "a=1" give "users?a=1". An empty query string leaves the uri
			// unchanged.
			if (!string.IsNullOrEmpty(queryString))
			{
				return string.Format("{0}?{1}", uri, queryString);
			}
			return uri;
		}

		protected string attachUrlParameter(string parameterValue, string fieldName, string uri)
		{
			// For example "apps/{application_id}" with "42" gives "apps/42"; without the
			// placeholder the value is appended, giving "apps/42" from "apps".
			var replacementKey = "{" + fieldName + "}";
			if (uri.Contains(replacementKey))
			{
				return uri.Replace(replacementKey, parameterValue);
			}
			return attachUrlParameter(parameterValue, uri);
		}

		protected string attachUrlParameter(string parameterValue, string uri)
		{
			return string.Format("{0}/{1}", uri, parameterValue);
		}

		protected string injectUrlParameter(string parameterValue, string fieldName, string uri)
		{
			// Unlike attachUrlParameter, this never appends. A null value leaves the placeholder
			// in place.
			if (parameterValue == null) {
				return uri;
			}
			var replacementKey = "{" + fieldName + "}";
			return uri.Replace(replacementKey, parameterValue);
		}

		protected virtual void _processResponseAsText(IRequest request, IResponse response, Action<string> callback, Action<Exception> errorCallback)
		{
			var text = response.BodyAsText;
			// An empty or missing body counts as a protocol failure, not as an empty success.
			if (string.IsNullOrEmpty(text))
			{
				CallbackTools.NotifyError(new ProtocolBrokenException("Empty body returned back from the server"), errorCallback);
			}
			else
			{            
				CallbackTools.NotifySuccess(text, callback);
			}
		}

		protected void _processResponseAsTextAndHeaders(IRequest request, IResponse response, Action<string,HeaderCollection> callback, Action<Exception> errorCallback)
		{
			var text = response.BodyAsText;
			if (string.IsNullOrEmpty(text))
			{
				CallbackTools.NotifyError(new ProtocolBrokenException("Empty body returned back from the server"), errorCallback);
			}
			else
			{            
				CallbackTools.NotifySuccess(text, response.Headers, callback);
			}
		}

		protected void _retrieveResponseAndCheckErrorCodes(IRequest request, IResponse response, 
			Action<IRequest,IResponse> callback, Action<Exception> errorCallback, bool useErrorCallbackOnError)
		{
			// A null or unreceived response is treated as no connection, and the retry swaps to
			// the other address.
			if (response == null || !response.IsReceived)
			{
				// no internet connection available, if it is the first try, thus wait some times
				if (!this._isNoInternetRetryCountExceeded(request))
				{
					this._retryRequest(request, callback, errorCallback, true, useErrorCallbackOnError);
				}
				// no internet, but busy retry count is exceed: error callback.
				else
				{
					CallbackTools.NotifyError(new ServerUnreachableException("No internet connection."), errorCallback);
				}
			}
			else if (response.StatusCode >= 400 && useErrorCallbackOnError)
			{
				// The error body is parsed into a typed exception so the branches below can choose
				// by its type.
				var exception = BaseException.FromRawJSONError(response.BodyAsText, response.StatusCode);

				// Busy responses are retried on the same address until RetryCount passes 20.
				if (exception is ServerIsBusyException && !this._isBusyRetryCountExceeded(request))
				{
					// if busy, wait till retry session request is permitted
					this._retryRequest(request, callback, errorCallback, false, useErrorCallbackOnError);
				}	
				else if (exception is IllegalSessionException && Settings.UseAutomaticSessionRenewal 
					&& this.SessionsService.CanRenewSession() && request.Headers.ContainsKey(CommunicationModule.AUTHORIZATION_HEADER))
				{
					// try to renew the session
					this.SessionsService.RenewSession(() => {
						// The renewed id is written into the old request's header collection,
						// which _retryRequest passes on to the rebuilt request.
						request.Headers[CommunicationModule.AUTHORIZATION_HEADER] = this.SessionsService.CurrentSession.ID;
						this._retryRequest(request, callback, errorCallback, false, useErrorCallbackOnError);
					}, errorCallback);
				}
				else
				{
					// forward all other encountered exceptions
					CallbackTools.NotifyError(exception, errorCallback);
				}
			}
			else
			{
				// Reached for status codes below 400, or for any status when
				// useErrorCallbackOnError is false.
				CallbackTools.NotifySuccess(request, response, callback);
			}
		}

		protected void _retryRequest(IRequest request, 
			Action<IRequest,IResponse> callback, Action<Exception> errorCallback, bool changeURIToFallback, bool useErrorCallbackOnError)
		{
			if (AbortCommunication)
			{
				return;
			}

            DelayDispatcher.DispatchLater(_getRepeatableErrorRandomWaitInterval(), () =>
            {
				// Checked again after the delay, because the flag may have been set while the
				// retry was waiting.
				if (AbortCommunication)
				{
					return;
				}

				var newURI = _prepareRetriedRequestURI(request, changeURIToFallback);

				// A request that had a binary field name is rebuilt as an upload with the same
				// fields and content; any other request is rebuilt from its text body.
				var newRequest = request.BinaryContentFieldName == null
					? RequestFactory.CreateRequestObject(newURI, request.Method, request.Headers, request.BodyAsText)
					: RequestFactory.CreateRequestObjectWithBinaryContent(newURI, request.Method, request.Headers, request.Fields, request.BinaryContentFieldName, request.BinaryContent);
				// The incremented count is what the limit checks read on the next failure.
				newRequest.RetryCount = request.RetryCount + 1;
				newRequest.SetTimeout(request.Timeout);

				// send new request
				newRequest.Send(
					(newRequest_, newResponse_) =>
					{
						// switch uris for next requests in case the retry happenend, but not for timeout issues
						if (changeURIToFallback && newResponse_ != null && newResponse_.IsReceived)
						{
							// Only after a retry that swapped address gets a response is the
							// shared setting flipped, so that later URLs built by createURLFromURI
							// use the address that answered.
							Settings.UseFallbackUri = !Settings.UseFallbackUri;
						}
						this._retrieveResponseAndCheckErrorCodes(newRequest_, newResponse_, 
							callback, errorCallback, useErrorCallbackOnError);
					});

			});
		}

		private Uri _prepareRetriedRequestURI(IRequest request, bool changeURIToFallback)
		{
			var newURI = request.URL;

			// For example, with UseFallbackUri false, a URL containing the BaseUri string has that
			// part replaced by the FallbackUri string. URLs containing neither string are kept as
			// they are.
			if (changeURIToFallback && Settings.FallbackUri != null)
			{
				// convert the URL to the currently used internal URL
				var prevURL = request.URL.OriginalString;
				// if the url is any of the defined base- fallback urls
				if (prevURL.Contains(Settings.BaseUri.OriginalString)
					|| prevURL.Contains(Settings.FallbackUri.OriginalString))
				{
					// must also use the fallback URI when the property is changed
					var usingFallback = Settings.UseFallbackUri;
					var baseUrl = Settings.BaseUri.OriginalString;
					var fallbackUri = Settings.FallbackUri.OriginalString;
					if (usingFallback)
					{
						baseUrl = Settings.FallbackUri.OriginalString;
						fallbackUri = Settings.BaseUri.OriginalString;
					}
					var newUrl = prevURL.Replace(baseUrl, fallbackUri);
					newURI = new Uri(newUrl);
				}
			}
			return newURI;
		}

		protected bool _isBusyRetryCountExceeded(IRequest request)
		{
            // Allows retries while RetryCount is 20 or less.
            return request.RetryCount > CommunicationModule.SERVER_BUSY_MAX_RETRY_COUNT;
		}

		protected bool _isNoInternetRetryCountExceeded(IRequest request)
		{
			return request.RetryCount > CommunicationModule.NO_INTERNET_MAX_RETRY_COUNT;
		}

		protected static float _getAsyncRandomWaitInterval()
		{
			// Returns a value between the two async-poll bounds in seconds.
			return UnityEngine.Random.Range(ASYNC_POLL_MIN_TIME_FOR_NEXT_CALL_SECONDS, ASYNC_POLL_MAX_TIME_FOR_NEXT_CALL_SECONDS);
		}

		protected static float _getRepeatableErrorRandomWaitInterval()
		{
			return UnityEngine.Random.Range(REPEATABLE_ERROR_MIN_TIME_FOR_NEXT_CALL_SECONDS, REPEATABLE_ERROR_MAX_TIME_FOR_NEXT_CALL_SECONDS);
		}
    }
}
