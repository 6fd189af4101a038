using System;
using System.Net;

namespace Alteza.Mobile.Infrastructure.Entities
{
    /// <summary>
    /// Wraps an HTTP result, holding the payload, the status code and any exception caught.
    /// </summary>
    public class RestHttpResponse<T>
    {
        public T Data { get; set; }

        public Exception Exception { get; set; }

        /// <summary>
        /// This is true whenever an exception was recorded, whatever the status code says.
        /// </summary>
        public bool IsException
        {
            get
            {
                return Exception != null;
            }
        }

        public HttpStatusCode StatusCode { get; set; }
    }
}
