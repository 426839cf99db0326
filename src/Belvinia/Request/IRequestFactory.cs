/*
 * Builds IRequest objects for a URL and HTTP method in two forms. One takes an optional text body
 * and a streaming flag. The other takes form fields plus one binary field, named "content" unless
 * another name is given.
 */
namespace Belvinia.Request
{
    using System;
    using System.Collections.Generic;
    using BestHTTP;

    public interface IRequestFactory
    {
        IRequest CreateRequestObject(Uri url, HTTPMethods method, HeaderCollection headers = null, string body = null,
            bool useStreaming = false);

        IRequest CreateRequestObjectWithBinaryContent(Uri url, HTTPMethods method, HeaderCollection headers = null,
            IDictionary<string, string> fields = null, string binaryContentFieldName = "content", byte[] content = null);
    }
}
