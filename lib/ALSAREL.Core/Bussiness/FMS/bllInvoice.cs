using System.Data;
using ALSAREL.Component.Data;

namespace ALSAREL.Core.Bussiness.FMS
{
    /// <summary>
    /// 财务：发票、收付款、成本项与价格计算
    /// </summary>
    public partial class bllInvoice
    {
        /// <summary>
        /// 执行配置的查询 SQL（选项框的 TEXT、VALUE）
        /// </summary>
        public DataTable GetResultBySql(string sql)
        {
            return DbHelper.Query(sql);
        }
    }
}
