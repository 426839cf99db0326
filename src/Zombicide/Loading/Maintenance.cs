/*
 * Decides whether the game may proceed by fetching a small JSON document from a configurable URL.
 * Initialize sends the request with a unique query suffix. DecodeResponse checks the response,
 * parses it, compares the installed version with a required minimum and reads a maintenance flag.
 * It then settles the promise with success, or with a separate exception type for each kind of
 * failure. IsInitialized becomes true only after a successful check and is cleared by Dispose or
 * by a new Initialize.
 */
using System;
using System.Collections.Generic;
using BestHTTP;
using Selrolor.Playlive;
using Selrolor.Zombicide.Backend;
using RSG;
using UnityEngine;
using UnityEngine.Purchasing;

namespace Selrolor.Zombicide.Loading
{
	public class Maintenance : MonoBehaviour, IDisposable, Backend.Types.IInitializable
	{
		private const string UNIQUE_URL_FROMAT = "{0}?{1}";
		
		/// <summary>
		/// The URL is stored in PlayerPrefs. Setting null or empty removes the stored value so the
		/// getter falls back to its default, and every set is saved immediately.
		/// </summary>
		public string Url
		{
			get => PlayerPrefs.GetString("Selrolor.Maintenance.Url", "https://localhost");
			set
			{
				if (string.IsNullOrEmpty(value))
					PlayerPrefs.DeleteKey("Selrolor.Maintenance.Url");
				else
					PlayerPrefs.SetString("Selrolor.Maintenance.Url", value);

				PlayerPrefs.Save();	
			}
		}
		
		public void Dispose()
		{
			IsInitialized = false;
		}
		
		public void DecodeResponse(Action resolve, Action<Exception> reject, HTTPRequest originalRequest, HTTPResponse response)
		{
			// Each stage below runs only while no exception has been recorded, so the first
			// failure is the one reported.
			Exception exception = null;
			IDictionary<string, object> dictionary = null;
			
			if (exception == null)
			{
				if (response == null || !response.IsSuccess)
					exception = new MaintenanceNetworkException(originalRequest, response);
			}
			
			if (exception == null)
			{
				try
				{
					var json = BackendHelpers.ContentToText(response.Data);
					if (string.IsNullOrEmpty(json))
						throw new Exception("No data recived");
					
					var decodedObject = MiniJson.JsonDecode(json);
					if (decodedObject == null)
						throw new Exception("No data recived");
					
					// The body may be a single object or an array holding exactly one object. An
					// array of any other length is rejected.
					if (decodedObject is IList<object> list)
						dictionary = list.Count == 1 ? list[index: 0] as IDictionary<string, object> : null;
					else
						dictionary = decodedObject as IDictionary<string, object>;
					
					if (dictionary == null)
						throw new Exception("Invalid data recived");
				}
				catch (Exception error)
				{
					exception = new MaintenanceDecodeException($"Failed to read maintenance information. {error.Message}", error);
				}
			}
			
			if (exception == null)
			{
				try
				{
					var json = BackendHelpers.ContentToText(response.Data);
					if (string.IsNullOrEmpty(json))
						throw new Exception("No data recived");
					
					var decodedObject = MiniJson.JsonDecode(json);
					if (decodedObject == null)
						throw new Exception("Invalid data recived");
					
					if (decodedObject is IList<object> list)
						dictionary = list.Count == 1 ? list[index: 0] as IDictionary<string, object> : null;
					else
						dictionary = decodedObject as IDictionary<string, object>;
					
					if (dictionary == null)
						throw new Exception("Invalid data recived");
				}
				catch (Exception error)
				{
					exception = new MaintenanceDecodeException($"Failed to read maintenance information. {error.Message}", error);
				}
			}

			if (exception == null)
			{
				try
				{
					// System.Version compares component by component as numbers, so installed 1.2
					// against required 1.10 counts as out of date. A string with fewer than two
					// components, or a value that is not a string, ends in the catch as a decode
					// error.
					var applicationVersion = new Version(Application.version);
					var requiredVersion = new Version((string)dictionary[key: "app_version"]);
					
					if (applicationVersion < requiredVersion)
						exception = new MaintenanceApplicationOutOfDateException(requiredVersion);
				}
				catch (Exception error)
				{
					exception = new MaintenanceDecodeException($"Application version related data is invalid. {error.Message}", error);
				}
			}
			
			if (exception == null)
			{
				try
				{
					var maintenanceOn = (bool)dictionary[key: "maintenance"];
					// The end time is read and converted even when maintenance is off, so a
					// missing or unparsable value fails the check either way.
					var maintenanceOnTime = BackendHelpers.ConvertToDateTime((string)dictionary[key: "maintenance_end_time"]);

					if (maintenanceOn)
						exception = new MaintenanceOngoingException(maintenanceOnTime);
				}
				catch (Exception error)
				{
					exception = new MaintenanceDecodeException($"Maintenance ongoing related data is invalid. {error.Message}", error);
				}
			}
		
			// The request and response are disposed before the promise settles, so continuations
			// must not use them.
			originalRequest.Dispose();
			
			response?.Dispose();

			if (exception == null)
				resolve();
			else
				reject(exception);
		}
		
		public bool IsInitialized { get; private set; }

		public IPromise Initialize()
		{
			IPromise promise = null;
			string url = null;
			
			IsInitialized = false;

			if (promise == null)
			{
				if (string.IsNullOrEmpty(Url))
					promise = Promise.Rejected(new InvalidOperationException("URL is not defined"));
				
				// The base URL, a question mark and a newly generated id form the address, so
				// every request URL is distinct.
				url = string.Format(UNIQUE_URL_FROMAT, Url, BackendHelpers.GenerateId());
			}
			
			if (promise == null)
			{
				promise = new Promise((resolve, reject) =>
				                      {
					                      try
					                      {
						                      new HTTPRequest(
							                                      new Uri(url), false, true, (originalRequest, response) =>
							                                                                 {
								                                                                 DecodeResponse(resolve, reject, originalRequest, response);
					                                                                 }).Send();
					                      }
					                      catch (Exception error)
					                      {
						                      // Failures while building the Uri or sending the
						                      // request reject the promise instead of escaping to
						                      // the caller.
						                      reject(error);
					                      }
				                      });
			}
			
			promise.Then(() => { IsInitialized = true; },
			             error =>
			             {
				             // An out-of-date build and ongoing maintenance are logged as
				             // warnings, and anything else as an error. Callers still get the
				             // original promise and handle the rejection themselves.
				             var possible = error is MaintenanceApplicationOutOfDateException || error is MaintenanceOngoingException;
				             var description = $"[Maintenance] Initializing of maintenance failed with Error = {error}";
				             
				             if (possible)
					             Debug.LogWarning(description, this);
				             else 
					             Debug.LogError(description, this);
			             });
				
			return promise;
		}
	}
}
