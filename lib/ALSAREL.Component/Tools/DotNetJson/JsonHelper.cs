/*
 * Serializes data tables and arbitrary objects to JSON text with Newtonsoft.Json. h wraps one
 * value so that it serializes as an object with a single value property.
 */
using System.Data;
using Newtonsoft.Json;

namespace ALSAREL.Component.Tools.DotNetJson
{
    /// <summary>
    /// JSON 转换
    /// </summary>
    public static class JsonHelper
    {
        /// <summary>
        /// DataTable 转为 {"rootName":[{列:值,…},…]}
        /// </summary>
        public static string DataTableToJson(DataTable dt, string rootName)
        {
            // The root name is serialized as a JSON string, so any quotes in it are escaped. For
            // rootName "rows" and a two-row table the result is {"rows":[{...},{...}]}.
            return "{" + JsonConvert.SerializeObject(rootName) + ":" + JsonConvert.SerializeObject(dt) + "}";
        }

        public static string ObjectToJson(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }
    }

    /// <summary>
    /// 单值应答 {"value":…}
    /// </summary>
    public class h<T>
    {
        public h(T value)
        {
            this.value = value;
        }

        public T value { get; set; }
    }
}
