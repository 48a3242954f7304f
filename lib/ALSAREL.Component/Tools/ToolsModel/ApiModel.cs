/*
 * Plain data classes used as request bodies for the WMS interface: SKU creation, creation and
 * cancellation of inbound and outbound orders, and stock queries, plus the stock row that comes
 * back. Under default JSON serialization the property names, in the case written here, become the
 * field names, so renaming a property changes the message.
 */
using System.Collections.Generic;

namespace ALSAREL.Component.Tools.ToolsModel.ApiModel
{
    /// <summary>
    /// 向 WMS 新建 SKU 的请求体
    /// </summary>
    public class SKU_CREATE_MODEL
    {
        /// <summary>
        /// One request can carry several SKUs in the same list.
        /// </summary>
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

    /// <summary>
    /// 向 WMS 下发入库单的请求体
    /// </summary>
    public class ORDER_INBOUND_CREATE_MODEL
    {
        public string orderNo { get; set; }

        public string orderRuleTypeCode { get; set; }

        /// <summary>
        /// Each detail line pairs one skuCode with a whole-number quantity.
        /// </summary>
        public List<Order_Inbound_Detaillistitem> detailList { get; set; }
    }

    /// <summary>
    /// 入库单明细：SKU 及数量
    /// </summary>
    public class Order_Inbound_Detaillistitem
    {
        public string skuCode { get; set; }

        /// <summary>
        /// Order quantities are int here, while stock rows below report decimal quantities.
        /// </summary>
        public int qty { get; set; }
    }

    /// <summary>
    /// 向 WMS 下发出库单的请求体
    /// </summary>
    public class ORDER_OUTBOUND_CREATE_MODEL
    {
        public string orderNo { get; set; }

        public string orderRuleTypeCode { get; set; }

        public string outboundMode { get; set; }

        public int priority { get; set; }

        /// <summary>
        /// Outbound detail lines have the same shape as inbound ones but are a separate type.
        /// </summary>
        public List<Order_Outbound_Detaillistitem> detailList { get; set; }
    }

    /// <summary>
    /// 出库单明细：SKU 及数量
    /// </summary>
    public class Order_Outbound_Detaillistitem
    {
        public string skuCode { get; set; }

        public int qty { get; set; }
    }

    /// <summary>
    /// 取消入库单
    /// </summary>
    public class ORDER_INBOUND_CANCEL_MODEL
    {
        public string orderNo { get; set; }
    }

    /// <summary>
    /// 取消出库单
    /// </summary>
    public class ORDER_OUTBOUND_CANCEL_MODEL
    {
        public string orderNo { get; set; }
    }

    /// <summary>
    /// 向 WMS 查询库存的请求体（queryMode "DETAIL" 为明细）
    /// </summary>
    public class QueryStockReq
    {
        public int limit { get; set; }

        public int page { get; set; }

        public string skuCode { get; set; }

        public string containerCode { get; set; }

        /// <summary>
        /// The stock request has both skuCode and containerCode, so stock can be looked up by SKU
        /// or by container.
        /// </summary>
        public string queryMode { get; set; }
    }

    /// <summary>
    /// WMS 库存行：SKU、容器及位置、当前/占用/安全库存
    /// </summary>
    public class inventoryitem
    {
        public string skuCode { get; set; }

        public string skuName { get; set; }

        public string containerCode { get; set; }

        public string positionCode { get; set; }

        /// <summary>
        /// qty, lockedQty and safetyQty are decimal, so fractional stock amounts are kept as
        /// returned.
        /// </summary>
        public decimal qty { get; set; }

        public decimal lockedQty { get; set; }

        public decimal safetyQty { get; set; }
    }
}
