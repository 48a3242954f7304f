/*
 * Lists materials not yet issued within a date range and issues selected ones. The class derives
 * from Page rather than PageBase, yet it still takes the user id from PageBase.LoginUserInfo. The
 * first load presets the range from the first of the current month to today. Outbound reads the
 * selected rows from hidJson, passes them to OweMaterialOutbound, and reloads the grid on success.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Ext.Net;
using ALSAREL.Core.Bussiness.WMS;
using System.Data;
using System.Security;
using ALSAREL.Core.Model;


namespace ALSAREL.Site.WMS
{
    public class NotOutboundLists : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected Ext.Net.ResourceManager MainResourceMgr;
        protected Ext.Net.Hidden hidJson;
        protected ALSAREL.Site.UserControls.wucButtonTools buttonTools;
        protected Ext.Net.GridPanel gpnlNotOutboundMaterial;
        protected Ext.Net.DateField dfStart;
        protected Ext.Net.DateField dfEnd;
        protected Ext.Net.Store sreNotOutboundMaterial;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // The format keeps the current year and month and writes the day as a literal 01,
                // so the range starts on the first of the month.
                this.dfStart.Text = DateTime.Now.ToString("yyyy-MM-01");
                this.dfEnd.Text = DateTime.Now.ToString("yyyy-MM-dd");
            }
        }

        protected void LoadNotOutboundMaterial(object sender, StoreReadDataEventArgs e)
        {
            // DateTime.Parse uses the server culture and throws on empty or invalid text.
            // Reformatting both bounds as yyyy-MM-dd drops any time part before they are passed as
            // strings.
            string strStart = DateTime.Parse(this.dfStart.Text).ToString("yyyy-MM-dd");
            string strEnd = DateTime.Parse(this.dfEnd.Text).ToString("yyyy-MM-dd");


            bllOutbound _bllOutbound = new bllOutbound();
            DataTable dt = _bllOutbound.GetNotOutboundMaterial(strStart, strEnd);

            this.sreNotOutboundMaterial.DataSource = dt;
            this.sreNotOutboundMaterial.DataBind();
        }
        /// <summary>
        /// 欠料出库
        /// </summary>
        /// <returns></returns>
        [DirectMethod]
        public void Outbound()
        {
            bllOutbound _bllOutbound = new bllOutbound();
            string strResult = this.hidJson.Value.ToString();
            // The client must have filled hidJson with a JSON array of WMS_OUTBOUND_ORDER objects
            // before calling this method.
            List<WMS_OUTBOUND_ORDER> lstResult = JSON.Deserialize<List<WMS_OUTBOUND_ORDER>>(strResult);

            // The issuing user is the logged-in user's id.
            if (_bllOutbound.OweMaterialOutbound(lstResult, new PageBase.LoginUserInfo().UserID))
            {
                Component.Tools.DotNetUI.ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='green'>出库成功！</font>");
                // The grid is reloaded only on success, so the list is read again from
                // GetNotOutboundMaterial with the current date range.
                this.gpnlNotOutboundMaterial.GetStore().Reload();
             }
            else
            {
                Component.Tools.DotNetUI.ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>出库失败！</font>");
            }
        }
    }
}
