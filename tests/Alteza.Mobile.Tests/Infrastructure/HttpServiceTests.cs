/*
 * Checks the static HttpService helpers against a Loopback listener. A non-success status gives
 * default data with IsException false. A refused connection or a body that cannot be deserialized
 * is not thrown but returned in the response's Exception. A 401 on the token request becomes a
 * SecurityException when its error_description matches a known sign-in error.
 */
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using Alteza.Mobile.Infrastructure;
using Alteza.Mobile.Infrastructure.Entities;
using Alteza.Mobile.Infrastructure.Exceptions;
using Newtonsoft.Json;
using Xunit;

namespace Alteza.Mobile.Tests.Infrastructure
{
    public class HttpServiceTests
    {
        [Fact]
        public async Task NonSuccessStatusGivesDefaultsWithoutException()
        {
            using (var server = new Loopback(404, "[1]"))
            {
                // The 404 body "[1]" is ignored: Get's default is an empty list, while the typed
                // Post below gives null. StatusCode still carries the real status.
                var get = await HttpService.Get<List<int>>(server.Url + "/a");
                Assert.Empty(get.Data);
                Assert.False(get.IsException);
                Assert.Equal(HttpStatusCode.NotFound, get.StatusCode);

                var post = await HttpService.Post<List<int>>(server.Url + "/a", new { });
                Assert.Null(post.Data);
                Assert.False(post.IsException);
                // The untyped Post, Put and Delete report success as a bool in Data, false for a
                // 404.
                Assert.False((await HttpService.Post(server.Url + "/a", new { })).Data);
                Assert.False((await HttpService.Put(server.Url + "/a", new { })).Data);
                Assert.False((await HttpService.Delete(server.Url + "/a")).Data);
            }
        }

        [Fact]
        public async Task GetUnwrapsJsonSentAsAString()
        {
            // The reply is a JSON string whose content is itself JSON, so Get reads the string and
            // parses it again to get [1,2].
            using (var server = new Loopback(200, "\"[1,2]\""))
                Assert.Equal(new List<int> { 1, 2 }, (await HttpService.Get<List<int>>(server.Url)).Data);
        }

        [Fact]
        public async Task FailedCallLandsInException()
        {
            // FreePort releases its port before returning, so nothing listens there and each call
            // fails to connect.
            var closed = "http://127.0.0.1:" + Loopback.FreePort() + "/a";
            Assert.True((await HttpService.Get<List<int>>(closed)).IsException);
            Assert.True((await HttpService.Post<List<int>>(closed, new { })).IsException);
            Assert.True((await HttpService.Post(closed, new { })).IsException);
            Assert.True((await HttpService.Put<List<int>>(closed, new { })).IsException);
            Assert.True((await HttpService.Delete(closed)).IsException);

            // An object "{}" cannot become a List<int>, so the serializer's exception is what the
            // response carries.
            using (var server = new Loopback(200, "{}"))
                Assert.IsType<JsonSerializationException>((await HttpService.Get<List<int>>(server.Url)).Exception);
        }

        [Theory]
        [InlineData("{\"error_description\":\"Invalid user credentials\"}", SecurityException.ReasonType.InvalidUserCredentials)]
        [InlineData("{\"error_description\":\"Session not active\"}", SecurityException.ReasonType.SessionExpired)]
        [InlineData("{\"error\":\"unknown\"}", null)]
        public async Task TokenRequestTurnsSignInErrorsIntoSecurityException(string body, SecurityException.ReasonType? reason)
        {
            using (var server = new Loopback(401, body))
            {
                // The form-encoded text must reach the server unchanged. With an unrecognized
                // error body, Data is null and no exception is set.
                var response = await HttpService.PostRequestCustom<KeyCloakResponse>(server.Url, "grant_type=password&username=jdoe");

                Assert.Equal("grant_type=password&username=jdoe", server.Requests[0].Body);
                Assert.Null(response.Data);
                if (reason == null)
                    Assert.False(response.IsException);
                else
                    Assert.Equal(reason, Assert.IsType<SecurityException>(response.Exception).Reason);
            }
        }
    }
}
