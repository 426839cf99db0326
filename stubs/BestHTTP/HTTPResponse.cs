// Stand-in for BestHTTP (Best HTTP, the HTTP client asset): a reply as HttpClient received it.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace BestHTTP
{
    public class HTTPResponse
    {
        List<byte[]> fragments;

        internal HTTPResponse(int statusCode, Dictionary<string, List<string>> headers, byte[] data, bool streamed)
        {
            StatusCode = statusCode;
            Headers = headers;
            Data = data;
            if (streamed) fragments = new List<byte[]> { data };
        }

        public int StatusCode { get; private set; }
        public bool IsSuccess { get { return StatusCode >= 200 && StatusCode < 300; } }
        // names in lower case
        public Dictionary<string, List<string>> Headers { get; private set; }
        public byte[] Data { get; private set; }
        public string DataAsText { get { return Data == null ? null : Encoding.UTF8.GetString(Data); } }

        // a blank texture of the PNG's size (nothing is decoded); null when the data is no PNG
        public Texture2D DataAsTexture2D
        {
            get
            {
                var d = Data;
                if (d == null || d.Length < 24 || d[0] != 0x89 || d[1] != (byte)'P' || d[2] != (byte)'N' || d[3] != (byte)'G') return null;
                int width = (d[16] << 24) | (d[17] << 16) | (d[18] << 8) | d[19];
                int height = (d[20] << 24) | (d[21] << 16) | (d[22] << 8) | d[23];
                return new Texture2D(width, height);
            }
        }

        public void Dispose()
        {
            Data = null;
            fragments = null;
        }

        /// <summary>
        /// Always true here, since the whole body arrives at once; BestHTTP reports it only after
        /// the last fragment.
        /// </summary>
        public bool IsStreamingFinished { get { return true; } }

        // all of the data at the first call, then nothing
        public List<byte[]> GetStreamedFragments()
        {
            var result = fragments;
            fragments = null;
            return result;
        }
    }
}
