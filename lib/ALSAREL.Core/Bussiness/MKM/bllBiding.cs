/*
 * Reads and saves bid costs in MKM_BIDING, joined to MKM_ORDER for the project name and customer;
 * whether P_ID is set decides between insert and update.
 */
using System;
using System.Data;
using ALSAREL.Component.Data;
using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness.MKM
{
    /// <summary>
    /// 投标费用（MKM_BIDING），每个订单一条
    /// </summary>
    public class bllBiding
    {
        /// <summary>
        /// 创建时间在 [start, end) 内的投标费用及其订单
        /// </summary>
        public DataTable GetList(string start, string end)
        {
            // The left join keeps bid rows whose order is missing, with null order columns; start
            // is inclusive and end exclusive on the full timestamp.
            return DbHelper.Query("select b.*, o.PROJECT_NAME, o.CUSTOMER from MKM_BIDING b left join MKM_ORDER o on o.ORDER_ID=b.ORDER_ID "
                + "where b.CREATE_DATE>=@START and b.CREATE_DATE<@END order by b.CREATE_DATE desc", new { START = start, END = end });
        }

        /// <summary>
        /// 订单的投标费用；没有时为 null
        /// </summary>
        public MKM_BIDING GetOneByOrderID(string orderID)
        {
            return DbHelper.First<MKM_BIDING>(DbHelper.Query("select * from MKM_BIDING where ORDER_ID=@ID", new { ID = orderID }));
        }

        /// <summary>
        /// 保存：P_ID 为空时新增（生成 P_ID），否则修改
        /// </summary>
        public bool Save(MKM_BIDING model)
        {
            // Save returns true only when at least one row is affected.
            if (string.IsNullOrEmpty(model.P_ID))
            {
                model.P_ID = CommonHelper.GetGuid;
                return DbHelper.Insert("MKM_BIDING", model) > 0;
            }
            return DbHelper.Update("MKM_BIDING", model, "P_ID") > 0;
        }
    }
}
