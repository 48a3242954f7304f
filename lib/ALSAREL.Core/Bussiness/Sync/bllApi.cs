using System;
using System.Collections.Generic;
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
    }
}
