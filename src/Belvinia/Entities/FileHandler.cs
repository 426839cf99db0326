/*
 * Represents a file resource whose path is a URL and whose bytes are fetched on demand.
 * DownloadContent sends a GET request for path through RequestFactory; when it succeeds, the
 * response is stored in _contentResponse before the success callback runs. Content, ContentAsText
 * and ContentAsImage all read from that stored response, so they need a completed download first.
 * DownloadProgress and AbortDownload act on the request created by the most recent DownloadContent
 * call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Belvinia.Request;
using Newtonsoft.Json;
using BestHTTP;

namespace Belvinia.Entities
{
    /// <summary>
    /// Resource with type "File".
    /// </summary>
	[Serializable]
    public class FileHandler : Resource
    {
		/// <summary>
		/// Request from the latest DownloadContent call; each call replaces it, and it stays null
		/// until the first call.
		/// </summary>
		Belvinia.Request.IRequest request;

		public FileHandler()
        {
			// Default factory; callers can replace it through RequestFactory before downloading.
			this.RequestFactory = new PlayliveHttpRequestFactory();
        }

        /// <summary>
        /// File URL.
        /// </summary>
        public string path 
		{
			get { return this.getValueOrDefault<string>("path"); } 
			set { this.setValue("path", value); }
		}

		/// <summary>
		/// Resource content mime type.
		/// </summary>
		public string mimetype
		{
			get { return this.getValueOrDefault<string>("mimetype"); }
			set { this.setValue("mimetype", value); }
		}


		[JsonIgnore]
		public IRequestFactory RequestFactory { get; set; }

		/// <summary>
		/// File byte content.
		/// </summary>
		[JsonIgnore]
		public byte[] Content 
        {
            // Null until a download has succeeded.
            get { return (_contentResponse != null) ? _contentResponse.Body : null; }
        }

        /// <summary>
        /// File content as text.
        /// </summary>
		[JsonIgnore]
		public string ContentAsText
		{
            get
            {
                // The BOM-stripped text is computed once and cached, so later downloads do not
                // change the value returned here.
                _trimUTFBOM();
                return _textContentStripped;
            }
		}

		/// <summary>
		/// File content as image.
		/// </summary>
		[JsonIgnore]
		public Texture2D ContentAsImage
		{
            // Reads _contentResponse without a check, so a successful download must have happened
            // first.
            get { return _contentResponse.BodyAsImage; }
		}

		protected Belvinia.Request.IResponse _contentResponse;

		#region Overriding Resource's abstract members

		/// <summary>
		/// Gets resource type in search format.
		/// </summary>
		[JsonIgnore]
		public override string TypeInFilter { get { return "File"; } }

		#endregion

		/// <summary>
		/// File size.
		/// </summary>
		[JsonIgnore]
        public long Size
        {
            get
            {
                try
                {
                    // Reads "file_size" from the resource properties; a string such as "1024"
                    // gives 1024.
                    var size_obj = this.properties["file_size"];
                    return System.Convert.ToInt64(size_obj);
                }
                catch (System.NullReferenceException) { }
                catch (KeyNotFoundException) { }
                // A missing properties dictionary or a missing "file_size" key both end here and
                // give 0; other conversion exceptions are not caught.
                return 0;
            }
        }


		[JsonIgnore]
		public virtual double DownloadProgress
		{
			get
			{
				// Reports 0 before any download has started.
				if (request != null)
				{
					return request.Progress;
				}
				return 0;
			}
		}

		/// <summary>
		/// Fills <see cref="Content" /> with actual file content from <see cref="path" />.
		/// </summary>
		public void DownloadContent(bool useStreaming, Action callback = null, Action<Exception> errorCallback = null)
		{
			try {
				// new Uri(path) throws on a null or malformed path; that exception is caught below
				// and passed to errorCallback.
				request = RequestFactory.CreateRequestObject(new Uri(path), HTTPMethods.Get, null, null, useStreaming);
				request.SetTimeout(3600);
				request.Send((innerRequest, innerResponse) => {
					// A null response or a status of 400 or above (for example 404) is reported as
					// an error, and any earlier _contentResponse is kept.
					if (innerResponse == null || innerResponse.StatusCode >= 400) {
						CallbackTools.NotifyError(new Exception("File download failed: " + path), errorCallback);
						return;
					}
					// The response is stored before the callback runs, so the callback can already
					// read Content.
					_contentResponse = innerResponse;
					CallbackTools.Call(callback);
				});
			}
			catch(Exception e) {
				CallbackTools.NotifyError(e, errorCallback);
			}
		}

		public void AbortDownload()
		{
			// Does nothing when no download has been started.
			if (request != null)
			{
				request.Abort();
			}
		}
        #region Dictionary converting
        public override Dictionary<string, object> ToDictionary(bool skipNulls = false)
        {
            var res = base.ToDictionary(skipNulls);
			AddValueToDictionary("path", this.path, skipNulls, ref res);
			AddValueToDictionary("mimetype", this.mimetype, skipNulls, ref res);
            return res;
        }
        #endregion


		string _textContentStripped;

		/// <summary>
		/// The Unicode byte order mark character, trimmed from downloaded text.
		/// </summary>
		static readonly char[] UTFBOM = new char[] { '\uFEFF' };

		private void _trimUTFBOM()
		{
			if (this._textContentStripped == null)
			{
				// Leaves the cache null when there is no text yet, so a later call after a
				// download can still fill it.
				if (_contentResponse != null && _contentResponse.BodyAsText != null)
				{
					// String.Trim removes BOM characters from both ends of the text.
					this._textContentStripped = _contentResponse.BodyAsText.Trim(UTFBOM);
				}
            }
		}

	}
}
