/*
 * Checks Global's HTTP helpers against a local echo server, including cookie keeping and
 * connection failure, and its text-cutting, timestamp, g_tk and URL-encoding rules.
 */
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Xunit;

namespace T3Kindoms.Tests
{
    public class GlobalTests
    {
        /// <summary>
        /// Answers each request with its method, body and Cookie header; /set also sets a cookie.
        /// </summary>
        private static HttpListener EchoServer(out string url)
        {
            url = "http://127.0.0.1:" + Support.FreePort() + "/";
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(url);
            listener.Start();
            // The loop runs on a background thread so it does not keep the test process alive.
            Thread thread = new Thread(() =>
            {
                while (true)
                {
                    HttpListenerContext context = listener.GetContext();
                    string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                    if (context.Request.Url.AbsolutePath == "/set")
                    {
                        context.Response.AppendHeader("Set-Cookie", "sid=abc; path=/");
                    }
                    // Method, body and Cookie header are joined by spaces, so an empty body gives
                    // two spaces as in "GET  sid=abc".
                    byte[] reply = Encoding.UTF8.GetBytes(context.Request.HttpMethod + " " + body + " " + context.Request.Headers["Cookie"]);
                    context.Response.OutputStream.Write(reply, 0, reply.Length);
                    context.Response.Close();
                }
            });
            thread.IsBackground = true;
            thread.Start();
            return listener;
        }

        [Fact]
        public void WebCallsPostDataAndKeepCookies()
        {
            string url;
            using (EchoServer(out url))
            {
                // The first request goes to /set and carries no cookie yet, hence the trailing
                // space; lowering the case makes the method's case irrelevant.
                Assert.Equal("post a=1 ", Global.GetHtml(url + "set", "post", "a=1").ToLower());
                // GetHtml and getStream send back the cookie set by /set, while GetHtml2 sends
                // none.
                Assert.Equal("GET  sid=abc", Global.GetHtml(url, "GET", ""));
                Assert.Equal("GET  sid=abc", new StreamReader(Global.getStream(url, "GET", "")).ReadToEnd());
                Assert.Equal("GET  ", Global.GetHtml2(url, "GET", ""));
            }
            // The listener is closed after the using block, so both calls fail; each is expected
            // to return empty text and raise a ConnectFailure message box.
            string failed = null;
            List<string> boxes = Support.Pump(() => failed = Global.GetHtml(url, "GET", "") + "|" + Global.GetHtml2(url, "GET", ""), () => failed != null);
            Assert.Equal("|", failed);
            Assert.Equal(new[] { "ConnectFailure", "ConnectFailure" }, boxes);
        }

        [Fact]
        public void TextRulesCutAndEncodeAsTheLoginCodeExpects()
        {
            Assert.Equal("b", Global.SubStrByStartStrAndEndStr("a[b]c", "[", "]"));
            // A missing start or end marker yields empty text, and leaving out the end marker
            // returns the rest after the start.
            Assert.Equal("", Global.SubStrByStartStrAndEndStr("a[b]c", "{", "]"));
            Assert.Equal("", Global.SubStrByStartStrAndEndStr("a[b]c", "[", "}"));
            Assert.Equal("b]c", Global.SubStrByStartStrAndEndStr("a[b]c", "["));
            Assert.Equal("v", Global.SubStrByStartStrAndEndStr("k='v'", "=", true));
            Assert.Equal("v", Global.SubStrByStartStrAndEndStr("f('v');", "(", ")", true));
            Assert.Equal("[b]", Global.SubStrByStartStrAndEndStr("a[b]c", "[", "]", true, true));
            Assert.Equal("b]", Global.SubStrByStartStrAndEndStr("a[b]c", "[", "]", false, true));
            // Here the 13-digit value after t= loses its last three digits.
            Assert.Equal("1234567890", Global.qzone_timestamp("t=1234567890123"));
            Global.skey = "@abcDEF12";
            // getG_tk reads the static Global.skey, so it must be set first.
            Assert.Equal(2044327165L, Global.getG_tk());
            // Every byte, letters and spaces included, becomes a lowercase %xx of its UTF-8
            // encoding.
            Assert.Equal("%61%20%e4%b8%ad", Global.UrlEncode("a 中"));
        }
    }
}
