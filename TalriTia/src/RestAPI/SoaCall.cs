/*
 * Both WebApiCall overloads hand off to Send. Send builds a new HttpClient for each call, posts
 * data as the body, optionally signs it with an access key and an HMAC header, and returns the
 * response body as a string without checking the status code. RemoteConnectionRequest and
 * RemoteConnectionResponse are data shapes for callers.
 */
using System;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using TalriTia.Global;

namespace TalriTia.RestAPI
{
    public enum RequestType
    {
        POST
    }

    public class RemoteConnectionRequest
    {
        public string IP { get; set; }
        public string PORT { get; set; }
        public int ConnTimeout { get; set; }
    }

    public class RemoteConnectionResponse
    {
        public Header header { get; set; }
    }

    /// <summary>
    /// Web API 호출: 본문(data)을 보내고 응답 본문을 그대로 돌려준다 (HTTP 오류 코드여도 본문을 돌려줌)
    /// </summary>
    public class SoaCall
    {
        /// <summary>
        /// token_type becomes the body's media type.
        /// </summary>
        public Task<string> WebApiCall(string baseAddress, RequestType reqeustType, string controllerName, string data, string token_type = "application/json")
        {
            // Unsigned, with HttpClient's default timeout.
            return Send(baseAddress, reqeustType, controllerName, data, token_type, null, null, 0);
        }

        /// <summary>
        /// accessKey 와 본문의 HMAC-SHA256 서명(secureKey)을 헤더에 붙여 호출, timeout(초) 0 은 기본값
        /// </summary>
        public Task<string> WebApiCall(string baseAddress, RequestType reqeustType, string controllerName, string data, string accessKey, string secureKey, int timeout)
        {
            // The body is always sent as JSON here.
            return Send(baseAddress, reqeustType, controllerName, data, "application/json", accessKey, secureKey, timeout);
        }

        private async Task<string> Send(string baseAddress, RequestType reqeustType, string controllerName, string data, string token_type, string accessKey, string secureKey, int timeout)
        {
            using (HttpClient client = new HttpClient())
            using (HttpRequestMessage request = new HttpRequestMessage(new HttpMethod(reqeustType.ToString()), baseAddress.TrimEnd('/') + controllerName))
            {
                // Otherwise the HttpClient default of 100 seconds applies.
                if (timeout > 0)
                    client.Timeout = TimeSpan.FromSeconds(timeout);

                // A null data is sent, and signed, as an empty body.
                request.Content = new StringContent(data ?? string.Empty, Encoding.UTF8, token_type);

                // secureKey must be non-null when accessKey is given; Encoding.GetBytes throws on
                // null.
                if (accessKey != null)
                {
                    using (HMACSHA256 hmac = new HMACSHA256(Encoding.UTF8.GetBytes(secureKey)))
                    {
                        request.Headers.Add("X-Access-Key", accessKey);
                        // The signature is the Base64 HMAC-SHA256 of the exact UTF-8 body bytes,
                        // keyed by secureKey.
                        request.Headers.Add("X-Signature", Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(data ?? string.Empty))));
                    }
                }

                // A network failure or timeout throws; an HTTP error status does not.
                using (HttpResponseMessage response = await client.SendAsync(request).ConfigureAwait(false))
                {
                    return await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                }
            }
        }
    }
}
