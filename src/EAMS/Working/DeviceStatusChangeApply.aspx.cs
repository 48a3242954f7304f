/*
 * Lists device status-change applies in two grids. One is bound from
 * bll.InitgpnlStatusChangeApply. The other shows submitted applies between the dates in dfStart
 * and dfEnd, which default to yesterday and today. On the first full (non-Ajax) load with an ID
 * query value, the menu id of the detail sub-page is looked up and kept in a hidden field. Delete
 * removes the applies selected in the first grid and reloads it. Errors while loading the grids
 * are caught and dropped, so the affected store stays unbound.
 */
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.EAMS;
using ALSAREL.Core.Model;
using ALSAREL.Site.UserControls;
using Ext.Net;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.UI;

namespace ALSAREL.Site.EAMS.Working
{
    public partial class DeviceStatusChangeApply : PageBase
    {
        /// <summary>
        /// Business object shared by the read handlers and Delete for this request.
        /// </summary>
        bllWorking bll = new bllWorking();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // Ajax requests skip the menu lookup; only a full page load does it.
                if (!X.IsAjaxRequest)
                {
                    if (Request["ID"] != null)
                    {
                        bllMenu myMenu = new bllMenu();
                        // Takes the first cell of the first row returned, so the lookup must yield
                        // at least one row for the given ID and detail-page path.
                        hidSubPageID.Text = myMenu.GetSubPageMenuID(Request["ID"].ToString(), "~/EAMS/Working/DeviceStatusChangeApplyDetail.aspx").Rows[0][0].ToString();
                    }
                }
                // The default range covers one day back. For example, when today is day N, the
                // start is day N-1 and the end is day N, both as yyyy-MM-dd.
                this.dfStart.Text = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd");
                this.dfEnd.Text = DateTime.Now.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// 查询变更申请
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void InitgpnlStatusChangeApply(object sender, StoreReadDataEventArgs e)
        {
            try
            {
                DataSet ds = bll.InitgpnlStatusChangeApply();
                gpnlApply.GetStore().DataSource = ds;
                gpnlApply.GetStore().DataBind();
            }
            catch (Exception)
            {
            }
        }

        protected void InitgpnlStatusChangeApplyRefresh()
        {
            try
            {
                gpnlApply.GetStore().Reload();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 查询已提交的申请
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void InitgpnlStatusChangeApplySubmit(object sender, StoreReadDataEventArgs e)
        {
            try
            {
                // The date fields are parsed and written back out as yyyy-MM-dd, so the query
                // always gets that format. Text that cannot be parsed throws and is dropped by the
                // catch.
                string startTime = DateTime.Parse(dfStart.Text).ToString("yyyy-MM-dd");
                string endTime = DateTime.Parse(dfEnd.Text).ToString("yyyy-MM-dd");

                DataSet ds = bll.InitgpnlStatusChangeApplySubmit(startTime, endTime);
                this.gpnlApplySubmit.GetStore().DataSource = ds;
                this.gpnlApplySubmit.GetStore().DataBind();
            }
            catch (Exception)
            {
            }
        }

        protected void InitgpnlStatusChangeApplySubmitRefresh()
        {
            try
            {
                gpnlApplySubmit.GetStore().Reload();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 删除申请
        /// </summary>
        [DirectMethod]
        public void Delete()
        {
            // If the primary selection model is not a RowSelectionModel, sm is null. Reading its
            // rows inside the try then throws and shows the failure message.
            RowSelectionModel sm = this.gpnlApply.SelectionModel.Primary as RowSelectionModel;
            List<EAM_DEVICE_STATUS_APPLY> applys = new List<EAM_DEVICE_STATUS_APPLY>();

            try
            {
                foreach (SelectedRow row in sm.SelectedRows)
                {
                    EAM_DEVICE_STATUS_APPLY apply = new EAM_DEVICE_STATUS_APPLY();
                    // The grid's record id is used as the apply id; no other field is set on the
                    // delete models.
                    apply.APPLY_ID = row.RecordID;
                    applys.Add(apply);
                }
                // With nothing selected, an empty list is passed, and the result reported depends
                // on what the business call returns for it.
                bool blnValid = bll.DeleteStatusChangeApply(applys);

                if (blnValid)
                {
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='green'>删除成功！</font>");
                    this.gpnlApply.GetStore().Reload();
                }
                else
                {
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>删除失败！</font>");
                }
            }
            catch
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>删除失败！</font>");
            }
        }

        [DirectMethod]
        public static string GetApplyDetail(Dictionary<string, string> parameters)
        {
            return "";
        }
    }
}
