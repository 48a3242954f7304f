using System;
using System.Collections.Generic;
using System.Data;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness
{
    /// <summary>
    /// 派工业务类（WIS_pg）
    /// </summary>
    public partial class bllTaskDispatching
    {
        /// <summary>
        /// 保存工单；pg_id 为 -1、pg_code 为空时取下一个编号与 "PG" + 编号；≤0 失败
        /// </summary>
        public int Savepg(WIS_pg m)
        {
            if (m.pg_id == -1) m.pg_id = Convert.ToInt32(DbHelper.Scalar("select ifnull(max(pg_id),0)+1 from WIS_pg"));
            if (string.IsNullOrEmpty(m.pg_code)) m.pg_code = "PG" + m.pg_id;
            return DbHelper.Insert("WIS_pg", m);
        }

        /// <summary>
        /// 批次的工单，按工序号排序
        /// </summary>
        public List<WIS_pg> getBgListByBatchCode(string batchCode)
        {
            return DbHelper.ToList<WIS_pg>(DbHelper.Query("select * from WIS_pg where batch_code=@batchCode order by cast(process_code as signed)", new { batchCode }));
        }
    }
}
