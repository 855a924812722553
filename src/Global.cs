/*
 * Static HTTP helpers and shared session state for talking to a web service. Requests are built
 * with the same browser-like headers and keep cookies in one of two static containers, so later
 * calls reuse earlier login cookies; `GetHtml`, `getStream` and `getStream(url)` use `cookies`,
 * while `GetHtml2` and `getStream2` use `cookies2`. Fetched text is cut apart with the
 * SubStrByStartStrAndEndStr overloads, and session tokens such as `skey` are kept in static
 * fields. `getG_tk` derives a number from `skey`, so `skey` must be set before it is called. A
 * license code is checked against `qq` before the app restarts itself.
 */
using System;
using System.Text;
using System.Net;
using System.Text.RegularExpressions;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using T3Kindoms.Com.Peldaria.Utils;
using System.Collections;
using System.Diagnostics;
using System.Reflection;

namespace T3Kindoms
{
    public static class Global
    {


        public static string host = @"http://d.web2.qq.com";
        public static string shost = @"http://s.web2.qq.com";
        public static string swfurl = "";
        public static string posturl = "";
        public static string posturl2 = "";
        public static string post1 = "";
        public static string post2 = "";
        public static string post3 = "";
        public static string post4 = "";
        public static string post5 = "";
        public static string pvpid; public static string tfid; public static long g_tk;
        /// <summary>
        /// Filled only by Addurl. There is no duplicate check or removal here, so the list grows
        /// for the life of the process.
        /// </summary>
        public static ArrayList urls = new ArrayList();

        public static int leftednums = 0;  //目前剩余个数
        public static Random rd = new Random();
        public static string get = "get";

        public static CookieContainer cookies = new CookieContainer(); //必须是static，否则下次请求时将会重置CookieContainer
        /// <summary>
        /// Second, independent cookie jar. It lets GetHtml2 and getStream2 hold a separate session
        /// without touching the cookies used by the other helpers.
        /// </summary>
        public static CookieContainer cookies2 = new CookieContainer();
        #region httpGetHeader
        /// <summary>
        /// Referer sent by every helper except getStream(url), which sets its own fixed Referer.
        /// </summary>
        public static string refer = "http://d.web2.qq.com/proxy.html?v=20110331002&callback=2";
        public static string userAgent = "Mozilla/4.0 (compatible; MSIE 7.0; Windows NT 5.1; Trident/4.0; .NET CLR 2.0.50727; .NET CLR 3.0.04506.648; .NET CLR 3.5.21022; .NET CLR 3.0.04506.30; .NET CLR 3.0.4506.2152; .NET CLR 3.5.30729; .NET CLR 1.1.4322; .NET4.0C; .NET4.0E;)";
        public static string accept = "image/gif, image/x-xbitmap, image/jpeg, image/pjpeg, application/x-shockwave-flash, application/vnd.ms-excel, application/vnd.ms-powerpoint, application/msword, */*";
        public static string contentType = "application/x-www-form-urlencoded; charset=UTF-8";

        /// <summary>
        /// Shared result buffer. GetHtml and GetHtml2 both overwrite it, so concurrent calls can
        /// see each other's text.
        /// </summary>
        public static string html;
        #endregion

        public static string verifyCode = "";

        /// <summary>
        /// Sends one request with the shared headers and `cookies`, then returns the whole body
        /// decoded as UTF-8. On any failure it shows a message box and returns the empty string
        /// instead of throwing.
        /// </summary>
        public static string GetHtml(string url, string method, string data)
        {
            Uri targetUri = new Uri(url);

            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(targetUri);
            req.UserAgent = userAgent;
            req.Accept = accept;
            req.ContentType = contentType;
            req.Method = method;
            req.Referer = refer;
            req.CookieContainer = cookies;
            req.Credentials = CredentialCache.DefaultCredentials;//获取或设置请求的身份验证信息。
            // KeepAlive is off, so each call opens a new connection and closes it after the
            // response.
            req.KeepAlive = false;
            req.ProtocolVersion = HttpVersion.Version11;
            req.MaximumAutomaticRedirections = 4;
            // This limit is measured in kilobytes, so response headers may total up to 4 KB.
            req.MaximumResponseHeadersLength = 4;
            // Set the ServicePointManager.DefaultConnectionLimit property to the
            // number of simultaneous connections allowed.
            System.Net.ServicePointManager.DefaultConnectionLimit = 100;

            System.Net.ServicePointManager.CheckCertificateRevocationList = true;

            // The comparison is case-sensitive: only the exact text "post" writes a body. A method
            // of "POST" is still sent but with no body, and `data` may be null for non-post calls.
            if (method.Equals("post"))
            {

                // The body is encoded with the system default code page, while the response is
                // read as UTF-8.
                byte[] bs = Encoding.Default.GetBytes(data);
                Stream reqStream = req.GetRequestStream();
                reqStream.Write(bs, 0, bs.Length);
                reqStream.Close();
            }
            // `html` is cleared first, so a failed request returns "" and never the previous page.
            html = "";
            try
            {
                // Adding the response cookies back into the container makes the next request
                // through this container send them, which carries the session forward.
                HttpWebResponse res = (HttpWebResponse)req.GetResponse();

                cookies.Add(res.Cookies);   //此句不可遗漏
                Stream resStream = res.GetResponseStream();

                StreamReader reader = new StreamReader(resStream, Encoding.UTF8);
                html = reader.ReadToEnd();

                reader.Close();

                resStream.Close();
                req.Abort();
                res.Close();
            }
            catch (WebException ex)
            {
                // For network errors only the WebException status name is shown, such as Timeout
                // or ProtocolError. The method then falls through and returns "".
                MessageBox.Show(ex.Status.ToString());
            }
            catch (Exception ee)
            {
                MessageBox.Show(ee.Message);
            }

            return html;

        }

        /// <summary>
        /// Same steps as GetHtml, but reads and stores cookies in `cookies2`.
        /// </summary>
        public static string GetHtml2(string url, string method, string data)
        {
            Uri targetUri = new Uri(url);

            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(targetUri);
            req.UserAgent = userAgent;
            req.Accept = accept;
            req.ContentType = contentType;
            req.Method = method;
            req.Referer = refer;
            req.CookieContainer = cookies2;
            req.Credentials = CredentialCache.DefaultCredentials;//获取或设置请求的身份验证信息。
            req.KeepAlive = false;
            req.ProtocolVersion = HttpVersion.Version11;
            req.MaximumAutomaticRedirections = 4;
            req.MaximumResponseHeadersLength = 4;
            // Set the ServicePointManager.DefaultConnectionLimit property to the
            // number of simultaneous connections allowed.
            System.Net.ServicePointManager.DefaultConnectionLimit = 100;

            System.Net.ServicePointManager.CheckCertificateRevocationList = true;

            if (method.Equals("post"))
            {

                byte[] bs = Encoding.Default.GetBytes(data);
                Stream reqStream = req.GetRequestStream();
                reqStream.Write(bs, 0, bs.Length);
                reqStream.Close();
            }
            html = "";
            try
            {
                HttpWebResponse res = (HttpWebResponse)req.GetResponse();

                cookies2.Add(res.Cookies);   //此句不可遗漏
                Stream resStream = res.GetResponseStream();

                StreamReader reader = new StreamReader(resStream, Encoding.UTF8);
                html = reader.ReadToEnd();

                reader.Close();

                resStream.Close();
                req.Abort();
                res.Close();
            }
            catch (WebException ex)
            {
                MessageBox.Show(ex.Status.ToString());
            }
            catch (Exception ee)
            {
                MessageBox.Show(ee.Message);
            }

            return html;

        }
        /// <summary>
        /// Returns the first run of exactly ten digits. For example, "t=12345678901" gives
        /// "1234567890". If there is no match, Match.Value is "".
        /// </summary>
        public static string qzone_timestamp(string result)
        {
            string Pattern = "[0-9]{10}";
            Regex re = new Regex(Pattern);
            Match match = re.Match(result);
            return match.Value;
        }

        public static string qq = "";
        public static string nick = "";
        public static bool isVerify = false;
        public static string ptwebqq = "";
        public static string psessionid = "";
        public static string vfwebqq = "";
        public static string skey = "";
        public static string qz_openid = "";
        public static string qz_openkey = "";
        public static string qz_pfkey = "";
        public static string qz_seqid = "";
        public static string qz_timestamp = "";
        public static string qg_openid = "";
        public static string qg_openkey = "";
        public static string qg_pfkey = "";
        public static string qg_seqid = "";
        public static string token = "";
        public static string cdkey;
        /// <summary>
        /// Random number from 0 to 99,999,999, fixed once when the class is first used and stored
        /// as text.
        /// </summary>
        public static string clientid = new Random().Next(100000000).ToString();

        //计算g_tk值。
        public static long getG_tk()
        {
            // Hash over `skey`, starting at 5381. An empty `skey` returns 5381.
            int hash = 5381;
            for (int i = 0, len = skey.Length; i < len; ++i)
            {
                // The shift-and-add step is hash = hash * 33 + char code, and int overflow wraps
                // silently. For example, with `skey` "a": 5381 * 33 + 97 = 177670.
                hash += (hash << 5) + skey[i];
            }
            // The mask clears the sign bit, so the result is always from 0 to 2147483647, even
            // after overflow.
            return hash & 0x7fffffff;
        }

        #region 获取数据
        //获取网站数据
        public static Stream getStream(string url, string method, string data)
        {
            // Same request setup as GetHtml, but with no try/catch, so network errors reach the
            // caller. The caller gets the open response stream and must close it to release the
            // connection.
            Uri targetUri = new Uri(url);

            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(targetUri);

            req.UserAgent = userAgent;
            req.Accept = accept;
            req.ContentType = contentType;
            req.Method = method;
            req.Referer = refer;
            req.CookieContainer = cookies;
            req.Credentials = CredentialCache.DefaultCredentials;//获取或设置请求的身份验证信息。
            req.KeepAlive = false;
            req.ProtocolVersion = HttpVersion.Version11;
            req.MaximumAutomaticRedirections = 4;
            req.MaximumResponseHeadersLength = 4;

            System.Net.ServicePointManager.DefaultConnectionLimit = 100;

            System.Net.ServicePointManager.CheckCertificateRevocationList = true;

            if (method.Equals("post"))
            {
                byte[] bs = Encoding.Default.GetBytes(data);
                Stream reqStream = req.GetRequestStream();
                reqStream.Write(bs, 0, bs.Length);
                reqStream.Close();
            }
            // `GetResponse` throws a WebException for error status codes. Cookies are merged only
            // on success.
            HttpWebResponse res = (HttpWebResponse)req.GetResponse();

            cookies.Add(res.Cookies);   //此句不可遗漏
            Stream resStream = res.GetResponseStream();

            return resStream;
        }

        //获取网站数据
        public static Stream getStream(string url, string method)
        {
            // Lighter variant. It skips KeepAlive, the timeouts-related limits and the
            // ServicePointManager settings, and never writes a body, even when `method` is "post".
            Uri targetUri = new Uri(url);

            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(targetUri);

            req.UserAgent = userAgent;
            req.Accept = accept;
            req.ContentType = contentType;
            req.Method = method;
            req.Referer = refer;
            req.CookieContainer = cookies;
            HttpWebResponse res = (HttpWebResponse)req.GetResponse();

            // Cookies are added one at a time into `cookies`. The result is the same as adding the
            // whole collection.
            foreach (Cookie cook in res.Cookies)
            {
                cookies.Add(cook);   //此句不可遗漏
            }

            Stream resStream = res.GetResponseStream();


            return resStream;
        }

        //获取网站数据
        public static Stream getStream2(string url, string method)
        {
            // Same as the two-argument getStream, but bound to `cookies2`.
            Uri targetUri = new Uri(url);

            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(targetUri);

            req.UserAgent = userAgent;
            req.Accept = accept;
            req.ContentType = contentType;
            req.Method = method;
            req.Referer = refer;
            req.CookieContainer = cookies2;
            HttpWebResponse res = (HttpWebResponse)req.GetResponse();

            foreach (Cookie cook in res.Cookies)
            {
                cookies2.Add(cook);   //此句不可遗漏
            }

            Stream resStream = res.GetResponseStream();
            return resStream;
        }

        /// <summary>
        /// Always a GET with a fixed Referer that replaces `refer`. Cookies still go through
        /// `cookies`.
        /// </summary>
        public static Stream getStream(string url)
        {
            Uri targetUri = new Uri(url);

            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(targetUri);

            req.UserAgent = userAgent;
            req.Accept = accept;
            req.ContentType = contentType;
            req.Method = "GET";
            req.Referer = "blogger.blog.example";
            req.CookieContainer = cookies;
            HttpWebResponse res = (HttpWebResponse)req.GetResponse();

            foreach (Cookie cook in res.Cookies)
            {
                cookies.Add(cook);   //此句不可遗漏
            }

            Stream resStream = res.GetResponseStream();


            return resStream;
        }

        #endregion


        #region 字符串截取方法

        //截取开始到结尾的
        public static string SubStrByStartStrAndEndStr(string allStr, string startStr, string endStr)
        {
            // Returns the text between the first `startStr` and the next `endStr` after it. For
            // example, "a[bc]d" with "[" and "]" gives "bc".
            string _str = "";
            // Null or empty input, or input shorter than both markers together, gives "". A null
            // marker throws here.
            if (!string.IsNullOrEmpty(allStr) && (allStr.Length >= (startStr.Length + endStr.Length)))
            {
                int startIndex = allStr.IndexOf(startStr);
                if (startIndex == -1)
                {
                    return "";
                }
                startIndex += startStr.Length;
                // The search for `endStr` begins after `startStr`, so a marker that is also inside
                // `startStr` is not matched there.
                int endIndex = allStr.IndexOf(endStr, startIndex);
                if (endIndex == -1)
                {
                    return "";
                }
                _str = allStr.Substring(startIndex, endIndex - startIndex);
            }
            return _str;
        }

        //截取开始到字符串末尾
        public static string SubStrByStartStrAndEndStr(string allStr, string startStr)
        {
            // Returns everything after the first `startStr`. For example, "key=val" with "key="
            // gives "val".
            string _str = "";
            if (!string.IsNullOrEmpty(allStr) && (allStr.Length >= startStr.Length))
            {
                int startIndex = allStr.IndexOf(startStr);
                if (startIndex == -1)
                {
                    return "";
                }
                startIndex += startStr.Length;
                _str = allStr.Substring(startIndex, allStr.Length - startIndex);
            }
            return _str;
        }

        //截取开始到字符串末尾，以及是否去掉两端各一个字符
        public static string SubStrByStartStrAndEndStr(string allStr, string startStr, bool IsTrim)
        {
            // Like the two-argument overload, then optionally drops one character from each end.
            // For example, "id='x'" with "id=" and IsTrim gives "x".
            string _str = "";
            if (!string.IsNullOrEmpty(allStr) && (allStr.Length >= startStr.Length))
            {
                int startIndex = allStr.IndexOf(startStr);
                if (startIndex == -1)
                {
                    return "";
                }
                startIndex += startStr.Length;
                _str = allStr.Substring(startIndex, allStr.Length - startIndex);
                if (IsTrim)
                {
                    // A result shorter than two characters becomes "" instead of throwing from
                    // Substring.
                    _str = _str.Length < 2 ? "" : _str.Substring(1, _str.Length - 2);
                }


            }
            return _str;
        }

        /// <summary>
        /// 截取开始结尾
        /// </summary>
        /// <param name="allStr"></param>
        /// <param name="startStr"></param>
        /// <param name="endStr"></param>
        /// <param name="IsTrim">是否去掉截取的两端所带纠错符</param>
        /// <returns></returns>
        public static string SubStrByStartStrAndEndStr(string allStr, string startStr, string endStr, bool IsTrim)
        {
            // Text between the markers, with one character optionally cut from each end. For
            // example, "v:\"ab\";" with "v:" and ";" and IsTrim gives "ab".
            string _str = "";
            if (!string.IsNullOrEmpty(allStr) && (allStr.Length >= (startStr.Length + endStr.Length)))
            {
                int startIndex = allStr.IndexOf(startStr);
                if (startIndex == -1)
                {
                    return "";
                }
                startIndex += startStr.Length;
                int endIndex = allStr.IndexOf(endStr, startIndex);
                if (endIndex == -1)
                {
                    return "";
                }
                _str = allStr.Substring(startIndex, endIndex - startIndex);
                if (IsTrim)
                {
                    _str = _str.Length < 2 ? "" : _str.Substring(1, _str.Length - 2);
                }
            }
            return _str;
        }


        //开始字符串结尾字符串，开始位置是否包含开始字符，最后位置是否包含开始字符
        public static string SubStrByStartStrAndEndStr(string allStr, string startStr, string endStr, bool IsHead, bool IsFoot)
        {
            // Text between the markers, with each marker optionally kept. For example, "a[bc]d"
            // with "[", "]" and both flags true gives "[bc]".
            string _str = "";
            if (!string.IsNullOrEmpty(allStr) && (allStr.Length >= (startStr.Length + endStr.Length)))
            {
                int startIndex = allStr.IndexOf(startStr);
                if (startIndex == -1)
                {
                    return "";
                }
                // When IsHead is true, startIndex stays on the start marker, so the end search
                // also scans the start marker itself. An `endStr` found inside `startStr` ends the
                // result there.
                if (!IsHead)
                    startIndex += startStr.Length;
                int endIndex = allStr.IndexOf(endStr, startIndex);
                if (endIndex == -1)
                {
                    return "";
                }
                // Moving endIndex past `endStr` keeps the end marker in the result.
                if (IsFoot)
                    endIndex += endStr.Length;
                _str = allStr.Substring(startIndex, endIndex - startIndex);
            }
            return _str;
        }

        ///<summary>   
        ///字符串颠倒过来   
        ///</summary>   
        ///<param   name="original"></param>   
        ///<returns></returns>   
        public static string reversestring(string original)
        {
            // Reverses UTF-16 code units, so a surrogate pair would come out in swapped order.
            char[] chars = original.ToCharArray();
            Array.Reverse(chars);
            return new string(chars);
        }

        #endregion

        #region 连接转换函数

        /// <summary>
        /// Percent-encodes every UTF-8 byte, letters and digits included, with lowercase hex. For
        /// example, "A" gives "%41" and "中" gives "%e4%b8%ad".
        /// </summary>
        public static string UrlEncode(string str)
        {
            StringBuilder sb = new StringBuilder();
            byte[] byStr = System.Text.Encoding.UTF8.GetBytes(str);
            for (int i = 0; i < byStr.Length; i++)
            {
                // PadLeft keeps bytes below 16 at two digits. For example, byte 10 gives "%0a"
                // rather than "%a".
                sb.Append(@"%" + Convert.ToString(byStr[i], 16).PadLeft(2, '0'));  //Convert.ToString(byStr[i],8) 最后是8就编码8进制字符串，10就编码10进制字符串，16就编码16进制字符串
            }

            return (sb.ToString());
        }
        #endregion
        #region BeVip
        /// <summary>
        /// The code is accepted only when its decrypted text equals the current `qq`. Otherwise a
        /// warning is shown and nothing is written.
        /// </summary>
        public static void BeVip(string code)
        {
            if (qq == MyEncrypt.DecryptDES(code))
            {
                XmlDocument cdkeyXmlDoc = new XmlDocument();
                XmlElement vipelment = cdkeyXmlDoc.CreateElement("vip");
                XmlElement cdkeyelment = cdkeyXmlDoc.CreateElement("cdkey");
                cdkeyelment.InnerText = code;
                cdkeyXmlDoc.AppendChild(vipelment);
                vipelment.AppendChild(cdkeyelment);
                // Writes <vip><cdkey>code</cdkey></vip> to a file in the current working
                // directory, overwriting any earlier file.
                cdkeyXmlDoc.Save(Directory.GetCurrentDirectory() + "\\CDKEY.dll");
                MessageBox.Show("感谢您对本软件的支持，软件将会自动重启并获取VIP资格。", "提示");
                // A new instance of the same executable is started before this one exits, so the
                // restarted copy can read the saved code.
                Process.Start(Assembly.GetExecutingAssembly().Location);
                Application.Exit();
            }
            else
            {
                MessageBox.Show("您输入的CDKEY不正确，请确认是否输入了完整的CDKEY？", "警告");
            }
        }
        #endregion
        #region 工具函数
        public static void Addurl(string url)
        {
            // Appends as given, so null or repeated entries are stored too.
            urls.Add(url);
        }
        #endregion

    }
}
