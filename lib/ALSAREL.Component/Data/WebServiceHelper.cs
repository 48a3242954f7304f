/*
 * Sends JSON requests to outside HTTP interfaces and reads fields from their JSON replies. HttpApi
 * always returns response text: the reply, the error body, or a code -1 JSON object. So
 * resultCodedata can be applied to it, and resultdata used once the code is "0".
 */
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ALSAREL.Component.Data
{
    /// <summary>
    /// 调用外部系统的 HTTP 接口（JSON）
    /// </summary>
    public static class WebServiceHelper
    {
        /// <summary>
        /// 以 JSON 发送 body，返回应答正文；连接失败时为 {"code":"-1","msg":…}
        /// </summary>
        /// <param name="url">接口地址</param>
        /// <param name="body">请求体</param>
        /// <param name="method">post / get</param>
        public static string HttpApi(string url, object body, string method)
        {
            try
            {
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
                req.Method = method.ToUpper();
                req.ContentType = "application/json;charset=utf-8";
                // GET sends no body; any other method serializes body to UTF-8 JSON and writes it
                // to the request stream.
                if (req.Method != "GET")
                {
                    byte[] data = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(body));
                    using (Stream s = req.GetRequestStream()) s.Write(data, 0, data.Length);
                }
                using (WebResponse resp = req.GetResponse())
                using (StreamReader r = new StreamReader(resp.GetResponseStream(), Encoding.UTF8))
                    return r.ReadToEnd();
            }
            catch (WebException ex)
            {
                // An HTTP error status still carries a reply, so its body is returned as it is.
                // Only failures without a response, such as a refused connection, become the code
                // -1 object. Exceptions other than WebException are not caught.
                if (ex.Response != null)
                {
                    using (StreamReader r = new StreamReader(ex.Response.GetResponseStream(), Encoding.UTF8)) return r.ReadToEnd();
                }
                return JsonConvert.SerializeObject(new { code = "-1", msg = ex.Message });
            }
        }

        /// <summary>
        /// 应答中的数据（data）部分的 JSON 文本；没有时为 null
        /// </summary>
        public static string resultdata(string json)
        {
            // Unlike resultCodedata, this does not catch parse errors, so text that is not a JSON
            // object throws.
            JToken data = JObject.Parse(json)["data"];
            return data == null ? null : data.ToString();
        }

        /// <summary>
        /// 应答的结果码（"0" 为成功）；无法解析时为 "-1"
        /// </summary>
        public static string resultCodedata(string json)
        {
            try
            {
                JToken code = JObject.Parse(json)["code"];
                // A numeric code is converted to text, so 0 and "0" both give "0".
                return code == null ? "-1" : code.ToString();
            }
            catch (JsonException)
            {
                return "-1";
            }
        }
    }
}
