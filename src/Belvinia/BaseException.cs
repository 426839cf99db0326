/*
 * Builds typed exceptions from server error responses. FromRawJSONError reads type, title and
 * detail from the body. It chooses a subclass by the first segment of type or, when there is no
 * type, by the HTTP status, and falls back to BaseException. The message is the title alone, or
 * "title: detail" when a detail is present.
 */
using System;
using System.Collections.Generic;

namespace Belvinia
{
    // Server errors: HTTP status >= 400 with a JSON body {"type": "/kind/detail-path", "title", "status", "detail"}.
    public class BaseException : Exception
    {
        #region constructors

        // statusCode 0: an error found by the client.
        public BaseException(string type, uint statusCode, string title, string detail = null)
            : base(string.IsNullOrEmpty(detail) ? title : string.Format("{0}: {1}", title, detail))
        {
            // For example, title "Not found" with detail "no profile" gives the message "Not
            // found: no profile".
            this.Type = type;
            this.StatusCode = statusCode;
            this.Title = title;
            this.Detail = detail;
        }

        #endregion

        #region properties

        /// <summary>
        /// The setter is protected so that FromRawJSONError can put the server's full type onto a
        /// subclass after constructing it.
        /// </summary>
        public string Type { get; protected set; }

        public uint StatusCode { get; private set; }

        public string Title { get; private set; }

        public string Detail { get; private set; }

        #endregion

        #region methods

        public static BaseException FromRawJSONError(string json, uint statusCode)
        {
            string type = null;
            string title = null;
            string detail = null;
            try
            {
                // A body that parses to something other than an object, such as an array, leaves
                // all three fields null, just as an unparsable body does.
                var fields = string.IsNullOrEmpty(json) ? null : JSONConverter.ToObject(json) as Dictionary<string, object>;
                if (fields != null)
                {
                    type = _field(fields, "type");
                    title = _field(fields, "title");
                    detail = _field(fields, "detail");
                }
            }
            catch (Exception)
            {
                // not JSON: the text itself is all there is
            }
            if (title == null)
            {
                // With no title, the raw body becomes the title; an empty body gives, for example,
                // "HTTP status 502".
                title = string.IsNullOrEmpty(json) ? string.Format("HTTP status {0}", statusCode) : json;
            }

            BaseException result;
            // For example, type "/illegal-session/expired" gives kind "illegal-session" and so an
            // IllegalSessionException. A body without a type and status 404 gives an
            // UndefinedObjectException.
            switch (_kind(type, statusCode))
            {
                case "invalid-argument":
                    result = new InvalidArgumentException(title, detail, statusCode);
                    break;
                case "undefined-object":
                    result = new UndefinedObjectException(title, detail, statusCode);
                    break;
                case "illegal-session":
                    result = new IllegalSessionException(title, detail, statusCode);
                    break;
                case "invalid-operation":
                    result = new InvalidOperationException(title, detail, statusCode);
                    break;
                case "server-is-busy":
                    result = new ServerIsBusyException(title, detail, statusCode);
                    break;
                case "internal-server-error":
                    result = new InternalServerError(title, detail, statusCode);
                    break;
                case "protocol-broken":
                    result = new ProtocolBrokenException(title, detail, statusCode);
                    break;
                default:
                    // An unknown kind returns a plain BaseException that already carries the type,
                    // so it skips the override below.
                    return new BaseException(type, statusCode, title, detail);
            }
            // When the body had no type, the Type set by the subclass's constructor is kept.
            if (type != null)
            {
                result.Type = type;
            }
            return result;
        }

        private static string _kind(string type, uint statusCode)
        {
            if (!string.IsNullOrEmpty(type))
            {
                // A given type outranks the status: status 500 with type "/invalid-argument/x"
                // still yields "invalid-argument". A type of "/" alone yields "", which matches no
                // case.
                return type.TrimStart('/').Split('/')[0];
            }
            switch (statusCode)
            {
                case 400:
                case 422:
                    return "invalid-argument";
                case 401:
                case 403:
                    return "illegal-session";
                case 404:
                case 410:
                    return "undefined-object";
                case 405:
                case 409:
                    return "invalid-operation";
                case 429:
                case 503:
                    return "server-is-busy";
                default:
                    // 503 is caught above as busy, while other 5xx codes such as 502 count as
                    // internal errors. Unlisted 4xx codes, such as 418, give null and so a plain
                    // BaseException.
                    return statusCode >= 500 ? "internal-server-error" : null;
            }
        }

        private static string _field(Dictionary<string, object> fields, string name)
        {
            object value;
            // Values that are not strings are turned into text with ToString, and a null value
            // counts as absent.
            return fields.TryGetValue(name, out value) && value != null ? value.ToString() : null;
        }

        #endregion
    }
}
