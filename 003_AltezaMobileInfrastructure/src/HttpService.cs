using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

using Newtonsoft.Json;

using Alteza.Mobile.Infrastructure.Exceptions;
using Alteza.Mobile.Infrastructure.Entities;

namespace Alteza.Mobile.Infrastructure
{
    /// <summary>
    /// Every public call builds its own HttpClient and gives back a RestHttpResponse rather than
    /// throwing. A failure shows up in Exception, and StatusCode holds whatever the server
    /// returned.
    /// </summary>
    internal static class HttpService
    {
        #region GET
        /// <summary>
        /// Builds an empty response and lets GetRequest fill it. A non-success status gives Data as
        /// a new T instance, not null. This needs T to have a public parameterless constructor,
        /// otherwise Activator fails and the failure ends up in Exception.
        /// </summary>
        public static async Task<RestHttpResponse<T>> Get<T>(string request, TimeSpan? timeOut = null)
        {
            RestHttpResponse<T> responseRest = new RestHttpResponse<T>();
            try
            {
                await GetRequest(request, null, responseRest, timeOut);
            }
            catch (Exception ex)
            {
                responseRest.Exception = ex;
            }
            return responseRest;
        }

        public static async Task<RestHttpResponse<T>> Get<T>(string request, Dictionary<string, string> headers, TimeSpan? timeOut = null)
        {
            RestHttpResponse<T> responseRest = new RestHttpResponse<T>();
            try
            {
                await GetRequest(request, headers, responseRest, timeOut);
            }
            catch (Exception ex)
            {
                responseRest.Exception = ex;
            }
            return responseRest;
        }

        /// <summary>
        /// Data is true only for 200, 201, 202 or 204, and the body is never read. The call blocks
        /// on Result, so the returned task has already finished.
        /// </summary>
        public static Task<RestHttpResponse<bool>> GetBool(string requestUri, Dictionary<string, string> headers, TimeSpan? timeOut = null)
        {
            RestHttpResponse<bool> responseRest = new RestHttpResponse<bool>();
            using (HttpClient httpClient = new HttpClient())
            {
                try
                {
                    httpClient.DefaultRequestHeaders.Accept.Clear();
                    httpClient.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
                    AddHeaders(headers, httpClient);
                    AddTimeOut(httpClient, timeOut);

                    // Blocking on Result wraps a network failure or timeout in an
                    // AggregateException, and that wrapper is what lands in Exception.
                    using (HttpResponseMessage response = httpClient.GetAsync(requestUri).Result)
                    {
                        responseRest.StatusCode = response.StatusCode;
                        responseRest.Data = ValidStatusCode(response.StatusCode);
                    }
                }
                catch (Exception ex)
                {
                    responseRest.Exception = ex;
                }
            }
            return Task.FromResult(responseRest);
        }

        #endregion


        #region POST

        public static async Task<RestHttpResponse<T>> Post<T>(string requestUri, object data, TimeSpan? timeOut = null)
        {
            RestHttpResponse<T> responseRest = new RestHttpResponse<T>();
            try
            {
                await PostRequest(requestUri, data, null, responseRest, timeOut);
            }
            catch (Exception ex)
            {
                responseRest.Exception = ex;
            }
            return responseRest;
        }

        public static async Task<RestHttpResponse<T>> Post<T>(string requestUri, object data, Dictionary<string, string> headers, TimeSpan? timeOut = null)
        {
            RestHttpResponse<T> responseRest = new RestHttpResponse<T>();
            try
            {
                await PostRequest(requestUri, data, headers, responseRest, timeOut);
            }
            catch (Exception ex)
            {
                responseRest.Exception = ex;
            }
            return responseRest;
        }

        /// <summary>
        /// The body is the object serialized with Newtonsoft as JSON. The result only reports
        /// whether the status counted as success.
        /// </summary>
        public static Task<RestHttpResponse<bool>> Post(string requestUri, object data, Dictionary<string, string> headers = null, TimeSpan? timeOut = null)
        {
            RestHttpResponse<bool> responseRest = new RestHttpResponse<bool>();
            using (HttpClient httpClient = new HttpClient())
            {
                try
                {
                    httpClient.DefaultRequestHeaders.Accept.Clear();
                    httpClient.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
                    AddHeaders(headers, httpClient);
                    AddTimeOut(httpClient, timeOut);


                    StringContent stringContent = new StringContent(JsonConvert.SerializeObject(data),
                        Encoding.UTF8, "application/json");

                    using (HttpResponseMessage response = httpClient.PostAsync(requestUri, stringContent).Result)
                    {
                        responseRest.StatusCode = response.StatusCode;
                        responseRest.Data = ValidStatusCode(response.StatusCode);
                    }
                }
                catch (Exception ex)
                {
                    responseRest.Exception = ex;
                }
            }
            return Task.FromResult(responseRest);
        }

        /// <summary>
        /// This is used for form-encoded token requests. data.ToString() must already be a
        /// urlencoded string such as "a=1&amp;b=2", because the value is sent exactly as given. No
        /// Accept type and no extra headers are set.
        /// </summary>
        public static async Task<RestHttpResponse<T>> PostRequestCustom<T>(string requestUri, object data, TimeSpan? timeOut = null)
        {
            RestHttpResponse<T> responseRest = new RestHttpResponse<T>();
            using (HttpClient httpClient = new HttpClient())
            {
                try
                {
                    httpClient.DefaultRequestHeaders.Accept.Clear();
                    AddTimeOut(httpClient, timeOut);

                    StringContent stringContent = new StringContent(data.ToString(),
                        Encoding.UTF8, "application/x-www-form-urlencoded");

                    using (HttpResponseMessage response = httpClient.PostAsync(requestUri, stringContent).Result)
                    {
                        responseRest.StatusCode = response.StatusCode;
                        // The body is read before the status check because error bodies are
                        // searched for sign-in messages.
                        string resultString = await response.Content.ReadAsStringAsync();
                        if (ValidStatusCode(response.StatusCode))
                        {
                            responseRest.Data = JsonConvert.DeserializeObject<T>(resultString);
                        }
                        else
                        {
                            // Failures are matched by text contained in the server's error body.
                            // "Invalid user credentials" becomes InvalidUserCredentials, and an
                            // expired refresh token or inactive session becomes SessionExpired.
                            // Any other error leaves Data at its default with no Exception set.
                            if (resultString.Contains("Invalid user credentials"))
                                throw new SecurityException(SecurityException.ReasonType.InvalidUserCredentials, string.Empty);
                            if(resultString.Contains("Invalid refresh token") || resultString.Contains("Session not active"))
                                throw new SecurityException(SecurityException.ReasonType.SessionExpired, string.Empty);
                        }
                    }
                }
                catch (Exception ex)
                {
                    responseRest.Exception = ex;
                }
            }
            return responseRest;
        }

        #endregion




        #region PUT
        /// <summary>
        /// Unlike the GET and POST overloads, this takes no custom headers. Data stays at
        /// default(T) on a non-success status.
        /// </summary>
        public static async Task<RestHttpResponse<T>> Put<T>(string requestUri, object data, TimeSpan? timeOut = null)
        {
            RestHttpResponse<T> responseRest = new RestHttpResponse<T>();
            using (HttpClient httpClient = new HttpClient())
            {
                try
                {
                    httpClient.DefaultRequestHeaders.Accept.Clear();
                    httpClient.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
                    AddTimeOut(httpClient, timeOut);


                    StringContent stringContent = new StringContent(JsonConvert.SerializeObject(data),
                        Encoding.UTF8, "application/json");

                    using (HttpResponseMessage response = httpClient.PutAsync(requestUri, stringContent).Result)
                    {
                        responseRest.StatusCode = response.StatusCode;
                        if (ValidStatusCode(response.StatusCode))
                        {
                            var resultString = await response.Content.ReadAsStringAsync();
                            responseRest.Data = JsonConvert.DeserializeObject<T>(resultString);
                        }
                    }
                }
                catch (Exception ex)
                {
                    responseRest.Exception = ex;
                }
            }
            return responseRest;
        }

        public static Task<RestHttpResponse<bool>> Put(string requestUri, object data, TimeSpan? timeOut = null)
        {
            RestHttpResponse<bool> responseRest = new RestHttpResponse<bool>();
            using (HttpClient httpClient = new HttpClient())
            {
                try
                {
                    httpClient.DefaultRequestHeaders.Accept.Clear();
                    httpClient.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
                    AddTimeOut(httpClient, timeOut);


                    StringContent stringContent = new StringContent(JsonConvert.SerializeObject(data),
                        Encoding.UTF8, "application/json");

                    using (HttpResponseMessage response = httpClient.PutAsync(requestUri, stringContent).Result)
                    {
                        responseRest.StatusCode = response.StatusCode;
                        responseRest.Data = ValidStatusCode(response.StatusCode);
                    }
                }
                catch (Exception ex)
                {
                    responseRest.Exception = ex;
                }
            }
            return Task.FromResult(responseRest);
        }

        public static Task<RestHttpResponse<bool>> Put(string requestUri, object data, Dictionary<string, string> headers, TimeSpan? timeOut = null)
        {
            RestHttpResponse<bool> responseRest = new RestHttpResponse<bool>();
            using (HttpClient httpClient = new HttpClient())
            {
                try
                {
                    httpClient.DefaultRequestHeaders.Accept.Clear();
                    httpClient.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
                    AddHeaders(headers, httpClient);
                    AddTimeOut(httpClient, timeOut);

                    StringContent stringContent = new StringContent(JsonConvert.SerializeObject(data),
                        Encoding.UTF8, "application/json");

                    using (HttpResponseMessage response = httpClient.PutAsync(requestUri, stringContent).Result)
                    {
                        responseRest.StatusCode = response.StatusCode;
                        responseRest.Data = ValidStatusCode(response.StatusCode);
                    }
                }
                catch (Exception ex)
                {
                    responseRest.Exception = ex;
                }
            }
            return Task.FromResult(responseRest);
        }

        #endregion

        public static string UrlServiceFormatter(this string urlWebApi)
        {
            string endPoint = urlWebApi;
            if (endPoint.Length > 0 && endPoint.LastIndexOf('/') == endPoint.Length - 1)
            {
                endPoint = endPoint.Substring(0, endPoint.LastIndexOf('/'));
            }
            return endPoint;
        }

        #region PRIVATE METHODS

        /// <summary>
        /// Headers go on DefaultRequestHeaders, so a key that is a content header, or a value the
        /// parser rejects, throws and is reported as the call's Exception.
        /// </summary>
        private static void AddHeaders(Dictionary<string, string> headers, HttpClient httpClient)
        {
            if (headers != null && headers.Any())
            {
                foreach (var item in headers)
                {
                    httpClient.DefaultRequestHeaders.Add(item.Key, item.Value);
                }
            }
        }

        /// <summary>
        /// With no time limit given, ten seconds is used. HttpClient rejects zero or a negative
        /// span, except the infinite value.
        /// </summary>
        private static void AddTimeOut(HttpClient httpClient, TimeSpan? timeOut)
        {
            if (timeOut != null)
            {
                httpClient.Timeout = timeOut.Value;
            }
            else
            {
                httpClient.Timeout = TimeSpan.FromSeconds(10);
            }
        }


        /// <summary>
        /// This is a second deadline of the same length as HttpClient.Timeout, so a GET is cut off
        /// by whichever one fires first.
        /// </summary>
        private static CancellationTokenSource GetCancellationToken(TimeSpan? timeOut)
        {
            CancellationTokenSource cancellationTokenSource;
            if (timeOut != null)
            {
                cancellationTokenSource = new CancellationTokenSource(timeOut.Value);
            }
            else
            {
                cancellationTokenSource = new CancellationTokenSource(TimeSpan.FromSeconds(10));
            }
            return cancellationTokenSource;
        }

        private static async Task GetRequest<T>(string request, Dictionary<string, string> headers, RestHttpResponse<T> responseRest, TimeSpan? timeOut = null)
        {
            try
            {
                var handler = new HttpClientHandler();
                if (handler.SupportsAutomaticDecompression)
                {
                    handler.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
                }
                using (HttpClient httpClient = new HttpClient(handler: handler))
                {
                    httpClient.DefaultRequestHeaders.Accept.Clear();
                    httpClient.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
                    AddHeaders(headers, httpClient);
                    AddTimeOut(httpClient, timeOut);
                    var cancellationToken = GetCancellationToken(timeOut);

                    // The token source is not disposed after the request.
                    using (HttpResponseMessage response = httpClient.GetAsync(request, cancellationToken.Token).Result)
                    {
                        responseRest.StatusCode = response.StatusCode;
                        if (ValidStatusCode(response.StatusCode))
                        {
                            var resultString = await response.Content.ReadAsStringAsync();
                            // Some services return the JSON as a quoted JSON string. Unwrapping it
                            // once first means the inner text can be parsed as T, for example
                            // "\"[1]\"" becomes "[1]" and then [1].
                            if(typeof(T) != typeof(string) && !string.IsNullOrEmpty(resultString)&& resultString.StartsWith("\""))
                            {
                                resultString = JsonConvert.DeserializeObject<string>(resultString);
                            }
                            responseRest.Data = JsonConvert.DeserializeObject<T>(resultString);
                        }
                        else
                            responseRest.Data = Activator.CreateInstance<T>();
                    }
                }
            }
            catch (Exception ex)
            {
                responseRest.Exception = ex;
            }
        }


        /// <summary>
        /// Unlike GetRequest, this has no catch of its own. Its callers catch the exceptions and
        /// store them.
        /// </summary>
        private static async Task PostRequest<T>(string requestUri, object data, Dictionary<string, string> headers, RestHttpResponse<T> responseRest, TimeSpan? timeOut = null)
        {
            using (HttpClient httpClient = new HttpClient())
            {
                httpClient.DefaultRequestHeaders.Accept.Clear();
                httpClient.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
                AddHeaders(headers, httpClient);
                AddTimeOut(httpClient, timeOut);

                StringContent stringContent = new StringContent(JsonConvert.SerializeObject(data),
                    Encoding.UTF8, "application/json");

                using (HttpResponseMessage response = httpClient.PostAsync(requestUri, stringContent).Result)
                {
                    responseRest.StatusCode = response.StatusCode;
                    if (ValidStatusCode(response.StatusCode))
                    {
                        var resultString = await response.Content.ReadAsStringAsync();
                        responseRest.Data = JsonConvert.DeserializeObject<T>(resultString);
                    }
                }
            }
        }

        /// <summary>
        /// The headers overload is used for authorized deletes. The body is never read, and Data
        /// only reports a success status.
        /// </summary>
        public static Task<RestHttpResponse<bool>> Delete(string request, Dictionary<string, string> headers, TimeSpan? timeOut = null)
        {
            RestHttpResponse<bool> responseRest = new RestHttpResponse<bool>();
            using (HttpClient httpClient = new HttpClient())
            {
                try
                {
                    httpClient.DefaultRequestHeaders.Accept.Clear();
                    httpClient.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));

                    AddHeaders(headers, httpClient);
                    AddTimeOut(httpClient, timeOut);

                    using (HttpResponseMessage response = httpClient.DeleteAsync(request).Result)
                    {
                        responseRest.StatusCode = response.StatusCode;
                        responseRest.Data = ValidStatusCode(response.StatusCode);
                    }
                }
                catch (Exception ex)
                {
                    responseRest.Exception = ex;
                }
            }
            return Task.FromResult(responseRest);
        }

        public static Task<RestHttpResponse<bool>> Delete(string request, TimeSpan? timeOut = null)
        {
            RestHttpResponse<bool> responseRest = new RestHttpResponse<bool>();
            using (HttpClient httpClient = new HttpClient())
            {
                try
                {
                    httpClient.DefaultRequestHeaders.Accept.Clear();
                    httpClient.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));

                    AddTimeOut(httpClient, timeOut);

                    using (HttpResponseMessage response = httpClient.DeleteAsync(request).Result)
                    {
                        responseRest.StatusCode = response.StatusCode;
                        responseRest.Data = ValidStatusCode(response.StatusCode);
                    }
                }
                catch (Exception ex)
                {
                    responseRest.Exception = ex;
                }
            }
            return Task.FromResult(responseRest);
        }

        private static bool ValidStatusCode(HttpStatusCode statusCode)
        {
            bool valueReturn = false;

            if (statusCode == HttpStatusCode.OK
                || statusCode == HttpStatusCode.Created
                || statusCode == HttpStatusCode.Accepted
                || statusCode == HttpStatusCode.NoContent)
            {
                valueReturn = true;
            }
            return valueReturn;
        }
        #endregion
    }
}
