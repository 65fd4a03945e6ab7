/*
 * Tests HttpServiceHelper against a real loopback HTTP server. Each test builds request
 * parameters, and Serve starts an HttpListener on a free port, passes its address to the helper
 * call and records the request it receives into the instance fields. The test then checks both the
 * returned HttpResult and that recorded request. Each Serve call answers one request and
 * overwrites the fields, so asserts after a second call see only the second request.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Kingdee.BOS.IBPM.ServiceHandler;
using Kingdee.BOS.IBPM.Utils;
using Kingdee.BOS.JSON;
using Xunit;

namespace Kingdee.BOS.IBPM.Tests
{
    public class HttpServiceHelperTests
    {
        private string _method;
        private string _path;
        private string _body;
        private NameValueCollection _headers;

        /// <summary>
        /// Binding port 0 lets the operating system pick an unused loopback port. The port is then
        /// released so a listener can take it, or so that nothing answers there in the
        /// refused-connection test.
        /// </summary>
        private static int FreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>
        /// 在本机空闲端口上应答一次请求：记下请求，以status返回 "reply " + 请求体
        /// </summary>
        private HttpResult Serve(Func<string, HttpResult> send, int status = 200)
        {
            string prefix = "http://127.0.0.1:" + FreePort() + "/";
            using (HttpListener listener = new HttpListener())
            {
                listener.Prefixes.Add(prefix);
                listener.Start();
                Task served = listener.GetContextAsync().ContinueWith(t =>
                {
                    HttpListenerContext ctx = t.Result;
                    _method = ctx.Request.HttpMethod;
                    _path = ctx.Request.Url.PathAndQuery;
                    _headers = new NameValueCollection(ctx.Request.Headers);
                    _body = new StreamReader(ctx.Request.InputStream).ReadToEnd();
                    ctx.Response.StatusCode = status;
                    ctx.Response.AppendHeader("Set-Cookie", "sid=42");
                    // The reply echoes the request body and sets a fixed cookie, which the tests
                    // compare against ResultString and Cookie.
                    byte[] reply = Encoding.UTF8.GetBytes("reply " + _body);
                    ctx.Response.OutputStream.Write(reply, 0, reply.Length);
                    ctx.Response.Close();
                });
                HttpResult result = send(prefix + "svc");
                // Gives the callback up to ten seconds to finish recording before the fields are
                // read and the listener is disposed.
                served.Wait(10000);
                return result;
            }
        }

        /// <summary>
        /// The tests expect RequestType "0" to send GET and "1" to send POST. The parameter list is
        /// parsed from JSON and stored under the given key.
        /// </summary>
        private static JSONObject Paras(string url, string requestType, string key, string json)
        {
            JSONObject paras = new JSONObject();
            paras.Put("URL", url);
            paras.Put("RequestType", requestType);
            paras.Put(key, JSONArray.Parse(json));
            return paras;
        }

        [Fact]
        public void SendData_Get_AddsUrlParamsAndHeaders_WithTestValues()
        {
            HttpResult result = Serve(url =>
            {
                // With the test flag set, TestValue is expected in place of the value, so
                // billNo=TEST1. The entry keyed by a single space is expected to be left out of
                // the query.
                JSONObject paras = Paras(url, "0", "UrlParams",
                    "[{\"UrlKey\":\"billNo\",\"UrlValue\":\"SO1\",\"UrlTestValue\":\"TEST1\"},{\"UrlKey\":\" \",\"UrlValue\":\"x\",\"UrlTestValue\":\"x\"}]");
                // HeadKey UserAgent is expected to arrive as the standard User-Agent header.
                paras.Put("HeadParams", JSONArray.Parse("[{\"HeadKey\":\"UserAgent\",\"HeadValue\":\"prod\",\"HeadTestValue\":\"ibpm-test\"},"
                    + "{\"HeadKey\":\"X-Trace\",\"HeadValue\":\"p\",\"HeadTestValue\":\"t-1\"}]"));
                return HttpServiceHelper.SendData(paras, true);
            });

            Assert.False(result.IsException);
            Assert.Equal(HttpStatusCode.OK, result.StatusCode);
            Assert.Equal("sid=42", result.Cookie);
            Assert.Equal("GET", _method);
            Assert.Equal("/svc?billNo=TEST1", _path);
            Assert.Equal("ibpm-test", _headers["User-Agent"]);
            Assert.Equal("t-1", _headers["X-Trace"]);
        }

        [Fact]
        public void SendData_Post_SendsAJsonOrAFormBody()
        {
            const string body = "[{\"BodyKey\":\"billNo\",\"BodyValue\":\"SO1\",\"BodyTestValue\":\"T\"},{\"BodyKey\":\"qty\",\"BodyValue\":2,\"BodyTestValue\":0}]";
            HttpResult json = Serve(url =>
            {
                JSONObject paras = Paras(url, "1", "BodyParams", body);
                // A JSON content type wraps the body in a parameters object with string values, so
                // qty 2 becomes "2".
                paras.Put("HeadParams", JSONArray.Parse("[{\"HeadKey\":\"ContentType\",\"HeadValue\":\"application/json\",\"HeadTestValue\":\"\"}]"));
                return HttpServiceHelper.SendData(paras);
            });
            Assert.Equal("POST", _method);
            Assert.Equal("application/json", _headers["Content-Type"]);
            Assert.Equal("reply {\"parameters\":{\"billNo\":\"SO1\",\"qty\":\"2\"}}", json.ResultString);

            // With no ContentType head parameter, the same list is expected to be sent
            // form-encoded.
            Serve(url => HttpServiceHelper.SendData(Paras(url, "1", "BodyParams", body)));
            Assert.Equal("application/x-www-form-urlencoded", _headers["Content-Type"]);
            Assert.Equal("billNo=SO1&qty=2", _body);
        }

        [Fact]
        public void SendHttpForCustomAuthAndOAuth2_PostTheirParameters()
        {
            const string parameters = "[{\"Key\":\"code\",\"Value\":\"c1\",\"TestValue\":\"t1\"}]";
            Serve(url => HttpServiceHelper.SendHttpForCustomAuth(url, JSONArray.Parse(parameters)));
            Assert.Equal("POST", _method);
            Assert.Equal("code=c1", _body);

            // Passing true selects TestValue t1, and the client id and secret are expected as
            // Basic credentials.
            Serve(url => HttpServiceHelper.SendHttpForOAuth2(url, JSONArray.Parse(parameters), "client", "secret", true));
            Assert.Equal("code=t1", _body);
            Assert.Equal("Basic " + Convert.ToBase64String(Encoding.ASCII.GetBytes("client:secret")), _headers["Authorization"]);
        }

        [Fact]
        public void SendData_ReportsAnErrorStatus_AndARefusedConnection()
        {
            // A 500 reply still delivers the echoed body: IsException flags the status while
            // ResultString keeps the text.
            HttpResult error = Serve(url => HttpServiceHelper.SendData(Paras(url, "1", "BodyParams", "[{\"BodyKey\":\"a\",\"BodyValue\":\"1\"}]")), 500);
            Assert.True(error.IsException);
            Assert.Equal(HttpStatusCode.InternalServerError, error.StatusCode);
            Assert.Equal("reply a=1", error.ResultString);

            JSONObject paras = new JSONObject();
            // Nothing listens on this port, so the connection fails and the result is expected to
            // carry a message.
            paras.Put("URL", "http://127.0.0.1:" + FreePort() + "/svc");
            paras.Put("RequestType", "0");
            HttpResult refused = HttpServiceHelper.SendData(paras);
            Assert.True(refused.IsException);
            Assert.False(string.IsNullOrEmpty(refused.ResultString));
        }

        [Fact]
        public void GetJsonTagByKey_FollowsADottedPath_AndJointUrlParameters_AddsAQueryOnlyWhenGiven()
        {
            // Each dot-separated segment descends one object level.
            Assert.Equal("tok", HttpServiceHelper.GetJsonTagByKey("{\"data\":{\"auth\":{\"token\":\"tok\"}},\"code\":0}", "data.auth.token"));
            Assert.Equal("http://h/a?x=1&y=2", HttpServiceHelper.JointUrlParameters("http://h/a", new Dictionary<string, string> { { "x", "1" }, { "y", "2" } }));
            Assert.Equal("http://h/a", HttpServiceHelper.JointUrlParameters("http://h/a", new Dictionary<string, string>()));
            // Values are percent-encoded as UTF-8 bytes, so &, = and space are escaped and 中
            // becomes three bytes.
            Assert.Equal("http://h/a?q=a%26b%3Dc%20%E4%B8%AD", HttpServiceHelper.JointUrlParameters("http://h/a", new Dictionary<string, string> { { "q", "a&b=c 中" } }));
        }
    }
}
