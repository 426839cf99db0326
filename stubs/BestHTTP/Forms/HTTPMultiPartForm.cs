// Stand-in for BestHTTP (Best HTTP, the HTTP client asset): a multipart/form-data body of
// text fields and binary parts.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace BestHTTP.Forms
{
    public class HTTPMultiPartForm
    {
        readonly string boundary = "BestHTTP_" + Guid.NewGuid().ToString("N");
        readonly List<(string name, string fileName, byte[] content)> parts = new List<(string, string, byte[])>();

        public void AddField(string fieldName, string value)
        {
            parts.Add((fieldName, null, Encoding.UTF8.GetBytes(value ?? "")));
        }

        public void AddBinaryData(string fieldName, byte[] content)
        {
            parts.Add((fieldName, fieldName, content ?? new byte[0]));
        }

        public void PrepareRequest(HTTPRequest request)
        {
            request.SetHeader("Content-Type", "multipart/form-data; boundary=\"" + boundary + "\"");
        }

        public byte[] GetData()
        {
            using (var stream = new MemoryStream())
            {
                foreach (var part in parts)
                {
                    var head = new StringBuilder();
                    head.Append("--").Append(boundary).Append("\r\n");
                    head.Append("Content-Disposition: form-data; name=\"").Append(part.name).Append('"');
                    if (part.fileName != null) head.Append("; filename=\"").Append(part.fileName).Append("\"\r\nContent-Type: application/octet-stream");
                    head.Append("\r\n\r\n");
                    Write(stream, head.ToString());
                    stream.Write(part.content, 0, part.content.Length);
                    Write(stream, "\r\n");
                }
                Write(stream, "--" + boundary + "--\r\n");
                return stream.ToArray();
            }
        }

        static void Write(Stream stream, string text)
        {
            var bytes = Encoding.UTF8.GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}
