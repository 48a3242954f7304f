using ALSAREL.Core.Bussiness.MKM;
using ALSAREL.Core.Bussiness.WFS;
using ALSAREL.Core.Model;
using Ext.Net;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace ALSAREL.Site.MMS
{
    /// <summary>
    /// 工艺设计
    /// </summary>
    public partial class TechnologyDesign : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Lists orders in main status "G" for the first grid; the second store reads status "H"
        /// the same way.
        /// </summary>
        protected void sreUnDesignedOrder_ReadData(object sender, StoreReadDataEventArgs e)
        {
            bllMarketOrder bll = new bllMarketOrder();

            List<MKM_ORDER> lstData = bll.GetTablesByMainStatus("G");

            // Binds the store directly, so each read replaces the grid's rows with the current
            // result.
            this.sreUnDesignedOrder.DataSource = lstData;
            this.sreUnDesignedOrder.DataBind();
        }

        protected void sreDesignedOrder_ReadData(object sender, StoreReadDataEventArgs e)
        {
            bllMarketOrder bll = new bllMarketOrder();

            List<MKM_ORDER> lstData = bll.GetTablesByMainStatus("H");

            this.sreDesignedOrder.DataSource = lstData;
            this.sreDesignedOrder.DataBind();
        }
        
        /// <summary>
        /// 通过修改订单状态令订单再次回到工艺设计阶段
        /// </summary>
        /// <param name="orderId">订单ID</param>
        [DirectMethod]
        public void UnDesign(string orderId)
        {
            bllMainProcess bll = new bllMainProcess();


            // Sends the order back through the main workflow with the current user's number, which
            // must parse as an integer, and passes the status code that follows "G".
            PeltaroWf.Engine.Core.Result.WfExecutedResult rs = bll.SendBackMainProcess(orderId, int.Parse(new PageBase.LoginUserInfo().UserNum), bll.GetNextStatusCode("G"));

            // An empty message means the step succeeded; otherwise the workflow's message is shown
            // as it is.
            if (string.IsNullOrEmpty(rs.Message))
            {
                
                Component.Tools.DotNetUI.ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "取消成功");
            }
            else
            {
                
                Component.Tools.DotNetUI.ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", rs.Message);
            }
        }
    }
}
