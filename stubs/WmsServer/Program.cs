// Stand-in for the external WMS web service (the WebServiceUrlWms setting, e.g. http://127.0.0.1:8077/wms/api/),
// which can't be had here. It listens on the address the setting names (read from the settings file given
// as the first argument) and keeps the SKUs it is sent in a JSON file (second argument):
//   POST <base><methodcreate> {"skuList":[{"skuCode":..,"skuName":..,...}]}  records (or replaces) each SKU;
//        answers {"code":"0","msg":..,"data":[codes]}, or code "1" when the list is empty or a SKU has no skuCode.
//   GET  <base>sku/list                 the recorded SKUs;  GET <base>sku/get?skuCode=X  one SKU (code "1" when unknown).
// Inbound and outbound orders are kept in wms-orders.json beside the SKU file:
//   POST <base><methodin> / <methodout> {"orderNo":..,"orderRuleTypeCode":..,"detailList":[{"skuCode":..,"qty":..}]}
//        records (or replaces) the order (status "created"); code "1" when orderNo is empty, the list is empty,
//        a quantity is not positive or a SKU was never created.
//   POST <base><methodincancel> / <methodoutcancel> {"orderNo":..}  cancels an open order of that kind; code "1" when there is none.
//   GET  <base>order/get?orderNo=X      the order (kind "inbound"/"outbound", status, lines); code "1" when unknown.
// Current stock, answered from the SKUs and the orders kept:
//   POST <base><methodquery> {"limit":..,"page":..,"skuCode":..,"containerCode":..,"queryMode":..}  one row per recorded SKU whose code
//        contains skuCode: qty = inbound less outbound quantities of the orders not cancelled; the stand-in keeps no containers or
//        positions (containerCode, positionCode "", so a containerCode filter finds none), locks nothing (lockedQty 0), and safetyQty is
//        the SKU's own when it was sent; answers {"code":"0","data":[{"skuCode","skuName","containerCode","positionCode","qty","lockedQty","safetyQty"}]}
//        with the rows of the page (limit rows a page, ordered by skuCode).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace WmsServer
{
    public static class Program
    {
        private static string store;
        private static string createPath;
        private static string orders;
        private static string queryPath;
        private static readonly Dictionary<string, string> orderPaths = new Dictionary<string, string>();

        public static void Main(string[] args)
        {
            XmlDocument config = new XmlDocument();
            config.Load(args.Length > 0 ? args[0] : "src/App_Code/Config.xml");
            store = args.Length > 1 ? args[1] : "wms-sku.json";
            string baseUrl = Setting(config, "WebServiceUrlWms", "http://127.0.0.1:8077/wms/api/");
            createPath = new Uri(new Uri(baseUrl), Setting(config, "methodcreate", "sku/create")).AbsolutePath;
            queryPath = new Uri(new Uri(baseUrl), Setting(config, "methodquery", "inventory/query")).AbsolutePath;
            orders = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(store)), "wms-orders.json");
            foreach (string key in new[] { "methodin", "methodout", "methodincancel", "methodoutcancel" })
                orderPaths[new Uri(new Uri(baseUrl), Setting(config, key, "order/" + key)).AbsolutePath] = key;
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(baseUrl.EndsWith("/") ? baseUrl : baseUrl + "/");
            listener.Start();
            Console.WriteLine("WMS stand-in: " + baseUrl);
            while (true)
            {
                HttpListenerContext ctx = listener.GetContext();
                try
                {
                    Answer(ctx, baseUrl);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    Write(ctx, new { code = "-1", msg = ex.Message });
                }
                finally
                {
                    ctx.Response.Close();
                }
            }
        }

        private static string Setting(XmlDocument config, string key, string fallback)
        {
            XmlElement e = config.SelectSingleNode("appSettings/add[@key='" + key + "']") as XmlElement;
            return e == null ? fallback : e.GetAttribute("value");
        }

        private static void Answer(HttpListenerContext ctx, string baseUrl)
        {
            string path = ctx.Request.Url.AbsolutePath;
            Dictionary<string, JObject> skus = Load();
            if (ctx.Request.HttpMethod == "POST" && path == createPath)
            {
                string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
                JArray list = JObject.Parse(body)["skuList"] as JArray;
                if (list == null || list.Count == 0 || list.Any(s => string.IsNullOrEmpty((string)s["skuCode"])))
                {
                    Write(ctx, new { code = "1", msg = "skuList 为空或 SKU 缺少 skuCode" });
                    return;
                }
                foreach (JObject sku in list.OfType<JObject>())
                {
                    sku["receivedAt"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    skus[(string)sku["skuCode"]] = sku;
                }
                File.WriteAllText(store, JsonConvert.SerializeObject(skus.Values, Newtonsoft.Json.Formatting.Indented));
                Write(ctx, new { code = "0", msg = "已接收 " + list.Count + " 个 SKU", data = list.Select(s => (string)s["skuCode"]) });
            }
            else if (ctx.Request.HttpMethod == "POST" && orderPaths.ContainsKey(path))
            {
                string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
                Order(ctx, orderPaths[path], JObject.Parse(body), skus);
            }
            else if (ctx.Request.HttpMethod == "POST" && path == queryPath)
            {
                JObject q = JObject.Parse(new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd());
                string sku = (string)q["skuCode"] ?? "", container = (string)q["containerCode"] ?? "";
                int limit = (int?)q["limit"] ?? 100, page = (int?)q["page"] ?? 1;
                List<JObject> open = LoadOrders().Values.Where(o => (string)o["status"] != "cancelled").ToList();
                var rows = skus.Values.Where(s => ((string)s["skuCode"]).Contains(sku) && container == "").OrderBy(s => (string)s["skuCode"], StringComparer.Ordinal)
                    .Select(s => new
                    {
                        skuCode = (string)s["skuCode"],
                        skuName = (string)s["skuName"] ?? "",
                        containerCode = "",
                        positionCode = "",
                        qty = open.SelectMany(o => o["detailList"].Where(l => (string)l["skuCode"] == (string)s["skuCode"]).Select(l => (decimal)l["qty"] * ((string)o["kind"] == "inbound" ? 1 : -1))).Sum(),
                        lockedQty = 0m,
                        safetyQty = (decimal?)s["safetyQty"] ?? 0m
                    });
                Write(ctx, new { code = "0", data = rows.Skip((page - 1) * limit).Take(limit) });
            }
            else if (path.EndsWith("/order/get"))
            {
                JObject order;
                string no = ctx.Request.QueryString["orderNo"] ?? "";
                if (LoadOrders().TryGetValue(no, out order)) Write(ctx, new { code = "0", data = order });
                else Write(ctx, new { code = "1", msg = "单据 " + no + " 不存在" });
            }
            else if (path.EndsWith("/sku/list"))
            {
                Write(ctx, new { code = "0", data = skus.Values });
            }
            else if (path.EndsWith("/sku/get"))
            {
                JObject sku;
                string code = ctx.Request.QueryString["skuCode"] ?? "";
                if (skus.TryGetValue(code, out sku)) Write(ctx, new { code = "0", data = sku });
                else Write(ctx, new { code = "1", msg = "SKU " + code + " 不存在" });
            }
            else
            {
                ctx.Response.StatusCode = 404;
                Write(ctx, new { code = "404", msg = "unknown method " + path });
            }
        }

        /// <summary>Creates (methodin, methodout) or cancels (methodincancel, methodoutcancel) an order.</summary>
        private static void Order(HttpListenerContext ctx, string method, JObject request, Dictionary<string, JObject> skus)
        {
            Dictionary<string, JObject> all = LoadOrders();
            string no = (string)request["orderNo"] ?? "";
            string kind = method.StartsWith("methodin") ? "inbound" : "outbound";
            JObject order;
            bool open = all.TryGetValue(no, out order) && (string)order["status"] == "created" && (string)order["kind"] == kind;
            if (method.EndsWith("cancel"))
            {
                if (!open)
                {
                    Write(ctx, new { code = "1", msg = "没有可取消的单据 " + no });
                    return;
                }
                order["status"] = "cancelled";
                order["cancelledAt"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            }
            else
            {
                JArray lines = request["detailList"] as JArray;
                string error = no == "" ? "orderNo 为空" : lines == null || lines.Count == 0 ? "detailList 为空"
                    : lines.Any(l => (int?)l["qty"] == null || (int)l["qty"] <= 0) ? "数量须大于零"
                    : lines.Select(l => (string)l["skuCode"] ?? "").Where(c => !skus.ContainsKey(c)).Select(c => "SKU " + c + " 不存在").FirstOrDefault();
                if (error != null)
                {
                    Write(ctx, new { code = "1", msg = error });
                    return;
                }
                order = (JObject)request.DeepClone();
                order["kind"] = kind;
                order["status"] = "created";
                order["receivedAt"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                all[no] = order;
            }
            File.WriteAllText(orders, JsonConvert.SerializeObject(all.Values, Newtonsoft.Json.Formatting.Indented));
            Write(ctx, new { code = "0", msg = "ok", data = no });
        }

        private static Dictionary<string, JObject> LoadOrders()
        {
            Dictionary<string, JObject> all = new Dictionary<string, JObject>();
            if (File.Exists(orders))
                foreach (JObject o in JArray.Parse(File.ReadAllText(orders)).OfType<JObject>()) all[(string)o["orderNo"]] = o;
            return all;
        }

        private static Dictionary<string, JObject> Load()
        {
            Dictionary<string, JObject> skus = new Dictionary<string, JObject>();
            if (File.Exists(store))
                foreach (JObject sku in JArray.Parse(File.ReadAllText(store)).OfType<JObject>()) skus[(string)sku["skuCode"]] = sku;
            return skus;
        }

        private static void Write(HttpListenerContext ctx, object answer)
        {
            byte[] data = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(answer));
            ctx.Response.ContentType = "application/json; charset=utf-8";
            ctx.Response.OutputStream.Write(data, 0, data.Length);
        }
    }
}
