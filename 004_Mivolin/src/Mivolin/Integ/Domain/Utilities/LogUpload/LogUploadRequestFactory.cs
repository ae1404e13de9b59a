/*
 * Builds an HTTP POST that uploads one file as multipart form data. It writes the part header
 * naming the file, then the file's bytes, then the closing boundary, all into the request body
 * before returning. The caller only has to send the request, which is why WebRequestHelper passes
 * a null method for it and leaves it unchanged.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using Mivolin.Common.Network;
using Mivolin.Common.Utility;

namespace Mivolin.Integ.Domain.Utilities.LogUpload
{
    /// <summary>
    /// Builds a multipart/form-data POST that carries the file as its one part, named "file".
    /// </summary>
    public class LogUploadRequestFactory : ILogUploadRequestFactory
    {
        private readonly IRequestFactory _requestFactory;

        public LogUploadRequestFactory(IRequestFactory requestFactory)
        {
            _requestFactory = requestFactory;
        }

        public HttpWebRequest CreateRequest(string url, FileInfo file)
        {
            // A random boundary makes it very unlikely that the zip's bytes contain the delimiter
            // line.
            var boundary = "----" + Guid.NewGuid().ToString("N");
            var head = Encoding.UTF8.GetBytes(string.Format(
                "--{0}\r\nContent-Disposition: form-data; name=\"file\"; filename=\"{1}\"\r\nContent-Type: application/zip\r\n\r\n",
                boundary, file.Name));
            var tail = Encoding.UTF8.GetBytes(string.Format("\r\n--{0}--\r\n", boundary));

            var request = _requestFactory.BasicRequest(url);
            request.Method = HTTP.POST;
            request.ContentType = "multipart/form-data; boundary=" + boundary;
            // ContentLength is fixed before anything is written, so it must equal the header, file
            // and trailer byte counts exactly.
            request.ContentLength = head.Length + file.Length + tail.Length;
            using (var stream = request.GetRequestStream())
            {
                stream.Write(head, 0, head.Length);
                // The file is streamed rather than loaded whole, so a large zip never has to fit
                // in memory.
                using (var content = file.OpenRead())
                    content.CopyTo(stream);
                stream.Write(tail, 0, tail.Length);
            }
            return request;
        }
    }
}
