using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ALSAREL.Component.Data;
using ALSAREL.Component.Tools.ToolsModel.ApiModel;
using PELTARO.Component.Logging;

namespace ALSAREL.Core.Bussiness.Sync
{
    /// <summary>
    /// 与外部 WMS 的同步：物料的 SKU 及同步状态（BOM_MATERIAL.SYNC_STATUS）
    /// </summary>
    public partial class bllApi
    {
        /// <summary>
        /// 物料的 SKU（一个物料一个 SKU，编码为物料ID）
        /// </summary>
        public List<SKU_ITEM_MODEL> GetSkuListItembyid(string materialId)
        {
            return DbHelper.ToList<SKU_ITEM_MODEL>(DbHelper.Query("select MATERIAL_ID as skuCode, MATERIAL_NAME as skuName, SPEC_DSCR as spec, "
                + "TEXTURE_DSCR as texture, UNIT as unit from BOM_MATERIAL where MATERIAL_ID=@ID", new { ID = materialId }));
        }

        /// <summary>
        /// 记录同步日志
        /// </summary>
        public void log(string text)
        {
            DotNetLog.WriteLog("WMS", "BOM/MaterialEdit.aspx", LogType.修改数据, text);
        }

        /// <summary>
        /// 设置同步状态；codes 为以 "','" 连接、单引号已加倍的 SKU 编码
        /// </summary>
        public void updatemertaril(string codes, string status)
        {
            foreach (string code in codes.Split(new[] { "','" }, StringSplitOptions.None).Select(c => c.Replace("''", "'")))
            {
                DbHelper.Execute("update BOM_MATERIAL set SYNC_STATUS=@STATUS where MATERIAL_ID=@ID", new { STATUS = status, ID = code });
            }
        }
    
        /// <summary>
        /// 物料已同步到 WMS 时有一行
        /// </summary>
        public DataTable Checkmertaril(string materialId)
        {
            return DbHelper.Query("select MATERIAL_ID from BOM_MATERIAL where MATERIAL_ID=@ID and SYNC_STATUS='2'", new { ID = materialId });
        }

        /// <summary>
        /// 物料在 WMS 中的 SKU 编码（MATERIAL_CODE，即物料ID）
        /// </summary>
        public DataTable getmertarilcodeNN(string materialId)
        {
            return DbHelper.Query("select MATERIAL_ID as MATERIAL_CODE from BOM_MATERIAL where MATERIAL_ID=@ID", new { ID = materialId });
        }

        /// <summary>
        /// 入库单中已同步物料的明细（SKU、数量）
        /// </summary>
        public List<Order_Inbound_Detaillistitem> Getorder_inboundDetailListMATERIALRK(string rkcode)
        {
            return DbHelper.ToList<Order_Inbound_Detaillistitem>(DbHelper.Query("select s.MATERIAL_ID as skuCode, cast(round(s.STORAGE_NUM) as signed) as qty from WMS_STORAGE s "
                + "join BOM_MATERIAL m on m.MATERIAL_ID=s.MATERIAL_ID and m.SYNC_STATUS='2' where s.ORDER_ID=@CODE", new { CODE = rkcode }));
        }

        /// <summary>
        /// 入库单下发状态：2 成功、-1 失败、9 无需下发（单头与明细）
        /// </summary>
        public void updateinbound(string orderNo, string status)
        {
            DbHelper.Execute("update wms_rkstorage set SYNC_STATUS=@STATUS where rkcode=@NO", new { STATUS = status, NO = orderNo });
            DbHelper.Execute("update WMS_STORAGE set SYNC_STATUS=@STATUS where ORDER_ID=@NO", new { STATUS = status, NO = orderNo });
        }

        /// <summary>
        /// 物料入库单、退料入库单的下发状态
        /// </summary>
        public void updateinboundLLRK(string orderNo, string status)
        {
            updateinbound(orderNo, status);
        }
    
        /// <summary>
        /// 领料出库单（WMS 单号）的明细（SKU、数量）
        /// </summary>
        public List<Order_Outbound_Detaillistitem> Getorder_outboundDetailList(string orderNo)
        {
            return DbHelper.ToList<Order_Outbound_Detaillistitem>(DbHelper.Query("select MATERIAL_ID as skuCode, cast(round(OUTBOUND_NUM) as signed) as qty from WMS_OUTBOUND where WMS_ORDER_NO=@NO", new { NO = orderNo }));
        }

        /// <summary>
        /// 退料入库单（WMS 单号）的明细（SKU、数量）
        /// </summary>
        public List<Order_Inbound_Detaillistitem> Getorder_inboundDetailListLLRK(string orderNo)
        {
            return DbHelper.ToList<Order_Inbound_Detaillistitem>(DbHelper.Query("select MATERIAL_ID as skuCode, cast(round(STORAGE_NUM) as signed) as qty from WMS_STORAGE where WMS_ORDER_NO=@NO", new { NO = orderNo }));
        }

        /// <summary>
        /// 领料出库单的下发状态
        /// </summary>
        public void updateoutbound(string orderNo, string status)
        {
            DbHelper.Execute("update WMS_OUTBOUND set SYNC_STATUS=@STATUS where WMS_ORDER_NO=@NO", new { STATUS = status, NO = orderNo });
        }

        /// <summary>
        /// 退料入库单的下发状态
        /// </summary>
        public void updateinboundLLRKT(string orderNo, string status)
        {
            DbHelper.Execute("update WMS_STORAGE set SYNC_STATUS=@STATUS where WMS_ORDER_NO=@NO", new { STATUS = status, NO = orderNo });
        }
    }
}
