/*
 * Shows three reminder grids, each fed by its own store whose ReadData handler asks bllInspect for
 * one reminder list with a fixed code argument. Each store's SubmitData handler exports its grid
 * to Excel through ExcelHelper.ExportData. The export uses the format the client puts in the
 * FormatType hidden field and a timestamped file name.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ALSAREL.Component.Tools.DotNetExcel;
using ALSAREL.Core.Bussiness.EAMS;

namespace ALSAREL.Site.EAMS.Checkout
{
    public partial class InspectRemind : PageBase
    {
        private bllInspect _bllInspect = new bllInspect();

        /// <summary>
        /// Nothing is bound on load; the grids fill only when their stores request data.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        protected void srePlanSpecial_ReadData(object sender, Ext.Net.StoreReadDataEventArgs e)
        {
            // The string passed here, like those in the other two read handlers, is a fixed code
            // chosen per grid; each handler fully rebinds its store on every read.
            this.srePlanSpecial.DataSource = this._bllInspect.GetSpecialPlanRemind("1");
            this.srePlanSpecial.DataBind();
        }

        protected void srePlanMeasure_ReadData(object sender, Ext.Net.StoreReadDataEventArgs e)
        {
            this.srePlanMeasure.DataSource = this._bllInspect.GetMeasurePlanRemind("2");
            this.srePlanMeasure.DataBind();
        }

        protected void srePlanInstrument_ReadData(object sender, Ext.Net.StoreReadDataEventArgs e)
        {
            this.srePlanInstrument.DataSource = this._bllInspect.GetInstrumentPlanRemind("3");
            this.srePlanInstrument.DataBind();
        }

        /// <summary>
        /// 提交Excel数据（特种设备点检提醒）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void srePlanSpecial_SubmitData(object sender, Ext.Net.StoreSubmitDataEventArgs e)
        {
            var exportExcelFormat = this.FormatType.Value.ToString();
            // ToFileTimeUtc appends the current UTC time as a count of 100-nanosecond ticks, so
            // repeated exports get distinct names; the name is URL-encoded because it contains
            // non-ASCII text.
            var excelName = "特种设备检验提醒" + DateTime.Now.ToFileTimeUtc().ToString();
            // The submit event args carry the grid data posted by the client, which ExportData
            // writes in the requested format.
            ExcelHelper.ExportData(this.Page, Server.UrlEncode(excelName), exportExcelFormat, this.gpnlPlanSpecial, e);
        }

        /// <summary>
        /// 提交Excel数据（计量设备点检提醒）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void srePlanMeasure_SubmitData(object sender, Ext.Net.StoreSubmitDataEventArgs e)
        {
            var exportExcelFormat = this.FormatType.Value.ToString();
            var excelName = "计量设备检验提醒" + DateTime.Now.ToFileTimeUtc().ToString();
            ExcelHelper.ExportData(this.Page, Server.UrlEncode(excelName), exportExcelFormat, this.gpnlPlanMeasure, e);
        }

        /// <summary>
        /// 提交Excel数据（计量器具检定提醒）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void srePlanInstrument_SubmitData(object sender, Ext.Net.StoreSubmitDataEventArgs e)
        {
            var exportExcelFormat = this.FormatType.Value.ToString();
            var excelName = "计量器具检定提醒" + DateTime.Now.ToFileTimeUtc().ToString();
            ExcelHelper.ExportData(this.Page, Server.UrlEncode(excelName), exportExcelFormat, this.gpnlPlanInstrument, e);
        }
    }
}
