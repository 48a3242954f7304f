/*
 * Lists the saved query definitions in a grid and lets the user save or delete one. LoadQueryList
 * fills the grid's store from the business layer. btnSave_Click reads the edited record as JSON
 * from hdnJson, sets its URL to the statistics page with the query id as FLAG, and saves it.
 * DeleteQuery is called from client script with a record id. After a successful save or delete the
 * store is reloaded, and the detail form is hidden and cleared.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using ALSAREL.Core.Bussiness.CS;
using ALSAREL.Core.Model;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness;

namespace ALSAREL.Site.CS
{
    public partial class QueryConfiguration : PageBase
    {
        /// <summary>
        /// Nothing is prepared here; data arrives only through the store read handler and the
        /// direct events.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// 加载查询列表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void LoadQueryList(object sender, Ext.Net.StoreReadDataEventArgs e)
        {
            // Runs every time the grid store reads data, including the Reload calls below, so the
            // grid shows the current database rows.
            bllComprehensiveStatistics bllCS = new bllComprehensiveStatistics();
            List<CS_QUERY> dtA = bllCS.GetQueryList();
            Ext.Net.Store sreIList = this.gpnlQueryList.GetStore();
            sreIList.DataSource = dtA;
            sreIList.DataBind();
        }

        /// <summary>
        ///保存
        /// </summary>
        protected void btnSave_Click(object sender, Ext.Net.DirectEventArgs e)
        {
            string url = @"~/CS/ComprehensiveStatistics.aspx";
            // Client script must write the detail form's record into hdnJson before this event
            // fires.
            CS_QUERY entQuery = Ext.Net.JSON.Deserialize<CS_QUERY>(this.hdnJson.Text);

            // The URL is rebuilt from the id on every save; for example, QUERY_ID "Q1" gives
            // "~/CS/ComprehensiveStatistics.aspx?FLAG=Q1".
            entQuery.QUERY_URL = url + "?FLAG=" + entQuery.QUERY_ID;

            bllComprehensiveStatistics bllCS = new bllComprehensiveStatistics();
            //确定添加或修改
            if (bllCS.SaveQuery(entQuery, new LoginUserInfo().UserID) != -1)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='green'>保存成功！</font>");
                // The form is hidden and reset before the reload, so stale values are not left in
                // it.
                this.fplDetail.Hide();
                this.fplDetail.Reset(false);
                this.gpnlQueryList.GetStore().Reload();
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>保存失败！</font>");
            }
        }
        /// <summary>
        /// 删除查询
        /// </summary>
        /// <param name="PID"></param>
        [Ext.Net.DirectMethod]
        public void DeleteQuery(string PID)
        {
            bllComprehensiveStatistics bllCS = new bllComprehensiveStatistics();
            if (bllCS.DeleteQuery(PID) != -1)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='green'>删除成功！</font>");
                this.gpnlQueryList.GetStore().Reload();
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>删除失败！</font>");
            }
            //删除后隐藏
            this.fplDetail.Hide();
            // Unlike the save path, the form is hidden and reset whether or not the delete
            // succeeded.
            this.fplDetail.Reset(false);
        }
    }
}
