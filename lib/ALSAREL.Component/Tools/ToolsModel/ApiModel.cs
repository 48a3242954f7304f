using System.Collections.Generic;

namespace ALSAREL.Component.Tools.ToolsModel.ApiModel
{
    /// <summary>
    /// 向 WMS 新建 SKU 的请求体
    /// </summary>
    public class SKU_CREATE_MODEL
    {
        public List<SKU_ITEM_MODEL> skuList { get; set; }
    }

    /// <summary>
    /// 一个 SKU（编码为物料ID）
    /// </summary>
    public class SKU_ITEM_MODEL
    {
        public string skuCode { get; set; }

        public string skuName { get; set; }

        public string spec { get; set; }

        public string texture { get; set; }

        public string unit { get; set; }
    }
}
