/*
 * Helpers that invoke caller-supplied callbacks only when they are not null, so service code can
 * report results without null checks. Error variants first log the exception's text and then pass
 * the callback a failure value: the exception itself, false, or null.
 */
using System;
using Belvinia.Request;

namespace Belvinia
{
	public static class CallbackTools
	{
		public static Action<IRequest, IResponse> Convert (Action callback)
		{
			if (callback == null)
				return null;

			// The adapter ignores both the request and response arguments, so the wrapped action
			// only learns that the call happened.
			Action<IRequest, IResponse> result = (request, response) => callback ();

			return result;
		}

		public static void Call (Action callback)
		{
			if (callback != null)
				callback ();
		}

		public static void NotifyError (Exception error, Action<Exception> errorCallback)
		{
			Log.Error (error.ToString ());
			if (errorCallback != null)
				errorCallback (error);
		}

		public static void NotifyError (Exception error, Action<bool> callback)
		{
			Log.Error (error.ToString ());

			if (callback != null)
				callback (false);
		}

		/// <summary>
		/// The class constraint lets null stand for failure, so callers must treat a null result as
		/// an error.
		/// </summary>
		public static void NotifyError<T> (Exception error, Action<T> callback)
			where T : class
		{
			Log.Error (error.ToString ());

			if (callback != null)
				callback (null);
		}

		public static void NotifySuccess (Action<bool> callback)
		{
			if (callback != null)
				callback (true);
		}

		public static void NotifySuccess (string text, Action<string> callback)
		{
			if (callback != null)
				callback (text);
		}

		public static void NotifySuccess (string text, HeaderCollection headers, Action<string, HeaderCollection> callback)
		{
			if (callback != null)
				callback (text, headers);
		}

        public static void NotifySuccess(IRequest request, IResponse response, Action<IRequest, IResponse> callback)
        {
			if (callback != null)
				callback(request, response);
		}

		public static void NotifySuccess (uint count, Action<uint> callback)
		{
			if (callback != null)
				callback (count);
		}
	}
}
