/*
 * Lists the outbound orders still waiting to ship and those already shipped within a date range,
 * and records shipments. The two grids load through store read handlers: LoadNeedOutboundList
 * takes no filter, and LoadCompleteOutboundList uses the dfStart to dfEnd range, which Page_Load
 * sets to the current month. SaveOutboundInfo and SaveAsExcelInfo both read the selected orders as
 * JSON from hidJson and deserialize them into WMS_OUTBOUND_ORDER objects. They then pass these,
 * with the logged-in user's ID, to bllOutbound. After a successful save both grids reload, so
 * shipped orders move from one list to the other.
 */
using ALSAREL.Core.Bussiness.MMS;
using ALSAREL.Core.Bussiness.WFS;
using ALSAREL.Core.Bussiness.WMS;
using ALSAREL.Core.Model;
using Ext.Net;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;

namespace ALSAREL.Site.WMS
{
    public partial class Delivery : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Page.IsPostBack == false)
            {
                // This runs on the first load only: the range starts on day 01 of the current
                // month and ends today.
                this.dfStart.Text = DateTime.Now.ToString("yyyy-MM-01");
                this.dfEnd.Text = DateTime.Now.ToString("yyyy-MM-dd");
            }
        }

        protected void LoadNeedOutboundList(object sender, StoreReadDataEventArgs e)
        {
            bllOutbound bll = new bllOutbound();
            DataTable dt = bll.GetNeedDeliveryList();
            this.sreNeedOutboundList.DataSource = dt;
            this.sreNeedOutboundList.DataBind();
        }

        protected void LoadCompleteOutboundList(object sender, StoreReadDataEventArgs e)
        {
            bllOutbound bll = new bllOutbound();
            // Both bounds are parsed and reformatted, so only yyyy-MM-dd text reaches
            // GetCompleteDeliveryList. An empty or unparsable field makes DateTime.Parse throw.
            string StartTime = DateTime.Parse(this.dfStart.Text).ToString("yyyy-MM-dd");
            string EndTime = DateTime.Parse(this.dfEnd.Text).ToString("yyyy-MM-dd");
            DataTable dt = bll.GetCompleteDeliveryList(StartTime, EndTime);
            this.sreCompleteOutboundList.DataSource = dt;
            this.sreCompleteOutboundList.DataBind();
        }

        /// <summary>
        /// 保存发货信息
        /// </summary>
        [Ext.Net.DirectMethod]
        public void SaveOutboundInfo()
        {
            bllOutbound bll = new bllOutbound();
            bllManufactureProcess bllManufactureProcess = new bllManufactureProcess();
            // hidJson must hold a JSON array of outbound orders before this is called; a null
            // Value makes ToString throw.
            string JsonOutbounds = this.hidJson.Value.ToString();
            List<WMS_OUTBOUND_ORDER> OutboundOrders_List = JSON.Deserialize<List<WMS_OUTBOUND_ORDER>>(JsonOutbounds);
            if (bll.SaveDeliveryInfo(OutboundOrders_List, new LoginUserInfo().UserID))
            {
                ALSAREL.Component.Tools.DotNetUI.ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='green'>发货成功！</font>");
                // Reloading the two stores runs the read handlers above again, so both lists show
                // the result of the save.
                this.gpnlNeedOutboundList.GetStore().Reload();
                this.gpnlCompleteOutboundList.GetStore().Reload();
                
            }
            else
            {
                ALSAREL.Component.Tools.DotNetUI.ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>发货失败！</font>");
            }
        }

        /// <summary>
        /// 导出excel
        /// </summary>
        [Ext.Net.DirectMethod]
        public void SaveAsExcelInfo()
        {
            bllOutbound bll = new bllOutbound();
            string JsonOutbounds = this.hidJson.Value.ToString();
            List<WMS_OUTBOUND_ORDER> OutboundOrders_List = JSON.Deserialize<List<WMS_OUTBOUND_ORDER>>(JsonOutbounds);

            // This takes the same JSON input and user ID as the save, but only reads the orders
            // into a table and passes it to ExcelExport.DataTableToExcel. Nothing is saved.
            DataTable tTotalTable = bll.GetNeedDeliveryLists(OutboundOrders_List, new LoginUserInfo().UserID);
            DataTable tTable = tTotalTable;

            ALSAREL.Site.Export.ExcelExport bll2 = new ALSAREL.Site.Export.ExcelExport();
            bll2.DataTableToExcel(tTable);
        }
        /// <summary>
        /// 导出word
        /// </summary>
        [Ext.Net.DirectMethod]
        public void SaveAsWordInfo()
        {
            bllOutbound bll = new bllOutbound();
            string JsonOutbounds = this.hidJson.Value.ToString();
            List<WMS_OUTBOUND_ORDER> OutboundOrders_List = JSON.Deserialize<List<WMS_OUTBOUND_ORDER>>(JsonOutbounds);

            DataTable tTotalTable = bll.GetNeedDeliveryLists(OutboundOrders_List, new LoginUserInfo().UserID);
            DataTable tTable = tTotalTable;
        }

        /// <summary>
        /// 做废发货单
        /// </summary>
        [Ext.Net.DirectMethod]
        public void CancelOutboundInfo()
        {

        }

    }
}
