/*
 * Backs the inquiry list page. On first load it sets the default date filters and the batch codes.
 * Ext.Net store read events then fill two grids: one of unsubmitted inquiries, and one of
 * submitted inquiries filtered by the dfStart–dfEnd range. The batch and material select boxes are
 * chained: choosing a batch loads its materials, and choosing a material fills the spec fields and
 * hidden ids. New inquiries come from the winPriceQuery window, and deletions act on the
 * unsubmitted grid's selected rows. Both reload that grid's store, so it reads again through
 * InitgpPriceQuery.
 */
using ALSAREL.Component.Tools;
using System;
using System.Web;
using ALSAREL.Site.UserControls;
using ALSAREL.Core.Bussiness.PMS;
using ALSAREL.Core.Bussiness;
using System.Data;
using ALSAREL.Component.Tools.DotNetCode;
using Ext.Net;
using ALSAREL.Component.Tools.DotNetUI;

namespace ALSAREL.Site.PMS
{
    /// <summary>
    /// //询价单查询list
    /// </summary>
    public partial class PriceQueryManage : PageBase
    {

        /// <summary>
        /// One business object per page instance, shared by every handler on this page for reads,
        /// inserts and deletes.
        /// </summary>
        bllPriceQueryManage bll = new bllPriceQueryManage();
        /// <summary>
        ///页面初始化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Defaults are set only on the first request, so later postbacks keep the user's
            // chosen dates and batch.
            if (!Page.IsPostBack)
            {
                if (!X.IsAjaxRequest)
                {
                    if (Convert.ToString(Request["ID"]) != null)
                    {
                        bllMenu bllm = new bllMenu();
                        // Looks up the menu id of the detail page under the menu given by the ID
                        // query value. The first cell of the first row is taken, so an empty
                        // result throws here.
                        this.hidSubPageID.Text = bllm.GetSubPageMenuID(Request["ID"].ToString(), "~/PMS/PriceQueryManageDetail.aspx").Rows[0][0].ToString();
                    }
                }
                // The submitted grid's filter defaults to a range running from yesterday through
                // today.
                dfStart.Text = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd");
                dfEnd.Text = DateTime.Now.ToString("yyyy-MM-dd");
                dfDate.Text = DateTime.Now.ToString("yyyy-MM-dd");
                InitBatchCode();
            }
        }


        /// <summary>
        /// Read data 询价单查询（未提交）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void InitgpPriceQuery(object sender, StoreReadDataEventArgs e)
        {
            try
            {
                DataSet ds = bll.InitgpPriceQuery();
                this.gpPriceQuery.GetStore().DataSource = ds;
                this.gpPriceQuery.GetStore().DataBind();
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Read data 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void InitgpPriceQuerySubmit(object sender, StoreReadDataEventArgs e)
        {
            try
            {
                // The end date is moved one day forward so that records stamped at any time on the
                // chosen end day still fall before the upper bound. Choosing the same day for
                // start and end therefore returns that whole day. Any failure, including an
                // unparsable date, is swallowed and the grid is left as it was.
                DataSet ds = bll.InitgpPriceQuerySubmit(dfStart.Text, DateTime.Parse(dfEnd.Text).AddDays(1).ToString("yyyy-MM-dd"));
                this.gpPriceQuerySubmit.GetStore().DataSource = ds;
                this.gpPriceQuerySubmit.GetStore().DataBind();
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// 分页按钮触发数据绑定未提交采购单
        /// </summary>
        protected void InitgpPriceQueryRefresh()
        {
            try
            {
                DataSet ds = bll.InitgpPriceQuery();
                this.gpPriceQuery.GetStore().DataSource = ds;
                this.gpPriceQuery.GetStore().DataBind();
                // Reload makes the client store request its data again, and that data comes back
                // through the read handler.
                this.gpPriceQuery.GetStore().Reload();
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// 分页按钮触发数据绑定采购单追单
        /// </summary>
        protected void InitgpPriceQuerySubmitRefresh()
        {
            try
            {
                DataSet ds = bll.InitgpPriceQuerySubmit(dfStart.Text, DateTime.Parse(dfEnd.Text).AddDays(1).ToString("yyyy-MM-dd"));
                this.gpPriceQuerySubmit.GetStore().DataSource = ds;
                this.gpPriceQuerySubmit.GetStore().DataBind();
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// 初始化批次号
        /// </summary>
        public void InitBatchCode()
        {
            DataSet ds = new DataSet();
            ds = bll.GetBatchCode();
            this.sbxBatchCode.GetStore().DataSource = ds;
            this.sbxBatchCode.GetStore().DataBind();
        }
        /// <summary>
        /// Read data 询价单查询追单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void InitgpOrderSubmit(object sender, StoreReadDataEventArgs e)
        {
            try
            {
                // Both dates are parsed, so an unreadable filter value raises an error that is
                // shown in the alert below. The grid is rebound to whatever data source it already
                // holds.
                string startTime = DateTime.Parse(dfStart.Text).ToString("yyyy-MM-dd");
                string endTime = DateTime.Parse(dfEnd.Text).ToString("yyyy-MM-dd");
                this.gpPriceQuerySubmit.GetStore().DataBind();
            }
            catch (Exception ex)
            {
                X.Msg.Alert("错误", ex.Message).Show();
            }
        }
        /// <summary>
        /// 分页按钮触发数据绑定
        /// </summary>
        protected void InitgpOrderSubmitRefresh()
        {
            try
            {
                string startTime = DateTime.Parse(dfStart.Text).ToString("yyyy-MM-dd");
                string endTime = DateTime.Parse(dfEnd.Text).ToString("yyyy-MM-dd");
                this.gpPriceQuerySubmit.GetStore().DataBind();
                this.gpPriceQuerySubmit.GetStore().Reload();
            }
            catch (Exception ex)
            {
                X.Msg.Alert("错误", ex.Message).Show();
            }
        }
        /// <summary>
        /// 删除采购询价单
        /// </summary>
        [DirectMethod]
        public void Delete()
        {
            RowSelectionModel sm = this.gpPriceQuery.SelectionModel.Primary as RowSelectionModel;
            bool isT = false;
            // isT keeps only the result of the last deletion, so the message reflects the last
            // selected row. With no rows selected it stays false and the failure message is shown.
            foreach (SelectedRow row in sm.SelectedRows)
            {
                isT = bll.Delete(row.RecordID);
            }
            if (isT)
            {
                gpPriceQuery.GetStore().Reload();
                ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "<font color='green'>删除成功！</font>");
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>删除失败！</font>");
            }
        }
        /// <summary>
        /// 选择计划批次号
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void sbxBatchCodeDirectChange(object sender, DirectEventArgs e)
        {
            DataSet ds = new DataSet();
            // The materials list is limited to the chosen batch, and the batch text is kept in
            // hidBatchCode for later requests.
            ds = bll.GetMaterialNeed(sbxBatchCode.SelectedItem.Text);
            this.sbxMaterial.GetStore().DataSource = ds;
            this.sbxMaterial.GetStore().DataBind();

            hidBatchCode.Text = sbxBatchCode.SelectedItem.Text;
        }
        /// <summary>
        /// 选择物料编码
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void sbxMaterialDirectChange(object sender, DirectEventArgs e)
        {
            DataSet ds = new DataSet();
            ds = bll.GetMaterialNeedInfo(sbxBatchCode.SelectedItem.Text, sbxMaterial.SelectedItem.Value);
            // Spec fields come from the first matching row. When nothing matches they keep their
            // earlier values, but the material id is still stored.
            if (ds.Tables[0].Rows.Count > 0)
            {
                txtSpecId.Text = ds.Tables[0].Rows[0]["spec_id"].ToString();
                txtSpecName.Text = ds.Tables[0].Rows[0]["spec_name"].ToString();
            }
            hidMaterialId.Text = sbxMaterial.SelectedItem.Value;
        }

        /// <summary>
        ///新增
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAdd_Click(object sender, DirectEventArgs e)
        {
            // Format N gives 32 hex digits with no hyphens, used as the new inquiry key.
            string iP_ID = System.Guid.NewGuid().ToString("N");
            // Parsing and reformatting normalizes the picked date to yyyy-MM-dd; an unparsable
            // value throws out of the handler.
            string iDate = DateTime.Parse(dfDate.Text).ToString("yyyy-MM-dd");
            string iNote = txtNote.Text;

            string iMachine = "";//单据类型
            
            // On success the entry window closes and the list reloads to show the new inquiry.
            bool b = bll.InsertPriceQuery(iP_ID, iDate, iMachine, iNote);
            if (b)
            {
                winPriceQuery.Hidden = true;
                gpPriceQuery.GetStore().Reload();
                ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "<font color='green'>保存成功！</font>");
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>保存失败！</font>");
            }
        }
    }
}
