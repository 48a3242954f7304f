/*
 * Serves the inspection page for sort ID "3", with one grid of pending plan details and one grid
 * of inspection records dated within the chosen window. Saving a pending row turns the JSON in
 * hdnJson into a new record, whose ID was assigned when the pending list was read. It then sets
 * the detail's status to 1 and updates the appliance's plan dates. Editing a record reposts it
 * through hdnJsonRecord. Both grids reload after either save, and the other handlers fill the
 * selectors, export grids and load an uploader frame.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ext.Net;
using ALSAREL.Core.Bussiness.EAMS;
using ALSAREL.Core.Model;
using ALSAREL.Component.Tools.DotNetExcel;
using ALSAREL.Core.Model.EAMS;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness.WELVALIA;
using ALSAREL.Component.Tools.DotNetCode;

namespace ALSAREL.Site.EAMS.Checkout
{
    public partial class MeasureApplianceInspect : System.Web.UI.Page
    {
        #region 初始化
        /// <summary>
        /// 计量器具检定业务操作类
        /// </summary>
        bllInspect _bllInspect = new bllInspect();

        #region 页面加载
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Store reads and direct events arrive as ajax requests, so the defaults are set only
            // on the first full load and a date range the user picked is not reset on each
            // callback.
            if (!X.IsAjaxRequest)
            {
                // The default window runs from one month before today to today, and the record
                // query formats both ends as yyyy-MM-dd.
                this.dfdStart.Value = DateTime.Today.AddMonths(-1);
                this.dfdEnd.Value = DateTime.Today;
            }
        }
        #endregion
        #endregion
        #region 检定计划

        #region 检定计划获取
        /// <summary>
        /// 检定计划获取
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void srePlanMeasure_ReadData(object sender, StoreReadDataEventArgs e)
        {
            // Sort ID "3" is the same value btnSave_Click writes into SORT_ID, so saved records
            // show up in this grid.
            this.srePlanMeasure.DataSource = _bllInspect.GetInspectRecord("3", Convert.ToDateTime(dfdStart.Value).ToString("yyyy-MM-dd"), Convert.ToDateTime(dfdEnd.Value).ToString("yyyy-MM-dd"));
            srePlanMeasure.DataBind();
        }

        /// <summary>
        /// Fills the pending grid with plan details of sort "3" and status 0, the status
        /// MeasureAppliancePlanAdd gives new detail rows.
        /// </summary>
        protected void sreUnPlanMeasure_ReadData(object sender, StoreReadDataEventArgs e)
        {
            List<EAM_INSPECT_PLAN_DETAIL_CUSTOM> resultList = _bllInspect.GetPlanByStatus("3", 0);
            foreach (EAM_INSPECT_PLAN_DETAIL_CUSTOM info in resultList)
            {
                // A fresh GUID goes into RECORD_ID on every read, and btnSave_Click uses it as the
                // new record's P_ID. The record ID is therefore fixed when the list loads, and
                // each reload changes it.
                info.RECORD_ID = CommonHelper.GetGuid;
            }
            this.sreUnPlanMeasure.DataSource = resultList;
            sreUnPlanMeasure.DataBind();
        }

        /// <summary>
        /// 行选中事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void RowSelect(object sender, DirectEventArgs e)
        {
        }
        #endregion

        #region 检定计划保存
        /// <summary>
        /// 检定计划保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, DirectEventArgs e)
        {
            // hdnJson carries the chosen pending row. The row's own P_ID becomes the record's
            // PLAN_ID, and its planned NEXT_DATE becomes the inspection date.
            EAM_INSPECT_PLAN_DETAIL_CUSTOM plan = JSON.Deserialize<EAM_INSPECT_PLAN_DETAIL_CUSTOM>(hdnJson.Text);
            EAM_INSPECT_RECORD record = new EAM_INSPECT_RECORD();
            record.P_ID = plan.RECORD_ID;
            record.PLAN_ID = plan.P_ID;
            record.SORT_ID = "3";
            record.DEVICE_ID = plan.DEVICE_ID;
            record.DEVICE_NAME = plan.DEVICE_NAME;
            record.INSPECT_DATE = plan.NEXT_DATE;
            record.VALIDITY_DATE = plan.VALIDITY_DATE;
            record.INSPECT_PERSON = plan.INSPECT_PERSON;
            record.INSPECT_TYPE = plan.INSPECT_TYPE;
            record.INSPECT_DEPT_ID = plan.INSPECT_DEPT_ID;
            // The department name is taken from the select box text, while the ID comes from the
            // posted row. A trailing comma keeps only the text before the first comma, so "Lab A,"
            // becomes "Lab A".
            string deptName = sbxInspectDept.SelectedItem.Text;
            if (deptName.EndsWith(","))
            {
                deptName = deptName.Split(',')[0];
            }
            record.INSPECT_DEPT_NAME = deptName;
            record.CERTIFICATE_CODING = plan.CERTIFICATE_CODING;
            record.CERTIFICATE_NAME = plan.CERTIFICATE_NAME;
            var loginUserInfo = new PageBase.LoginUserInfo();
            record.CREATE_USER = loginUserInfo.UserName;
            record.CREATE_DATE = DateTime.Now;
            // The remark is read from the raw posted form field REMARK_NEW rather than from the
            // deserialized row.
            record.REMARK = Request.Form["REMARK_NEW"].ToString();
            int rtn = _bllInspect.AddInspectRecord(record);
            //状态 正常 1；超期未检定 2；待检定 3；检定更新 4
            if (rtn > -1)
            {
                // Status 1 (normal in the legend above) moves the detail off status 0, the value
                // the pending list queries for. The record is then passed on so the appliance's
                // plan dates can be updated.
                _bllInspect.UpdateInspectPlanStatus(record.PLAN_ID, 1);
                _bllInspect.UpdateAppliancePlanDate(record);
                this.srePlanMeasure.Reload();
                this.sreUnPlanMeasure.Reload();
                this.fplDetail.Hide();
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "<font color='green'>保存成功！</font>");
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "<font color='red'>保存失败！</font>");
            }          
        }


        /// <summary>
        /// Saves edits to a record posted whole in hdnJsonRecord, replacing only the department
        /// name. The detail's status is left unchanged, but the appliance's plan dates are updated
        /// again from the edited record.
        /// </summary>
        protected void btnSaveRecord_Click(object sender, DirectEventArgs e)
        {
            EAM_INSPECT_RECORD record = JSON.Deserialize<EAM_INSPECT_RECORD>(hdnJsonRecord.Text);
            string deptName = sbxInspectRecordDept.SelectedItem.Text;
            // This handler checks for a leading comma and keeps the second part, so ",Lab A"
            // becomes "Lab A".
            if (deptName.StartsWith(","))
            {
                deptName = deptName.Split(',')[1];
            }
            record.INSPECT_DEPT_NAME = deptName;
            int rtn = _bllInspect.UpdateInspectRecord(record);
            if (rtn > -1)
            {
                _bllInspect.UpdateAppliancePlanDate(record);
                this.srePlanMeasure.Reload();
                this.sreUnPlanMeasure.Reload();
                this.fpnlRecord.Hide();
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "<font color='green'>保存成功！</font>");
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "<font color='red'>保存失败！</font>");
            }  
        }
        #endregion
        #endregion
        #region 检定类型
        /// <summary>
        /// 检定部门下拉框加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void InitInspectDept(object sender, StoreReadDataEventArgs e)
        {
            // Both department selectors get the same business-layer list; this one feeds the
            // new-record form.
            List<EAM_INSPECT_DEPT> deptList = _bllInspect.GetInspectDept();
            Ext.Net.Store store = sbxInspectDept.GetStore();
            store.DataSource = deptList;
            store.DataBind();
        }
        /// <summary>
        /// 检定部门下拉框加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void InitInspectRecordDept(object sender, StoreReadDataEventArgs e)
        {
            List<EAM_INSPECT_DEPT> deptList = _bllInspect.GetInspectDept();
            Ext.Net.Store store = sbxInspectRecordDept.GetStore();
            store.DataSource = deptList;
            store.DataBind();
        }
        #endregion

        protected void srePlanMeasure_SubmitData(object sender, StoreSubmitDataEventArgs e)
        {
            string FormatType = this.FormatType.Value.ToString();
            // ToFileTimeUtc appends the current time as 100-nanosecond ticks, so repeated exports
            // get different names. The name is URL-encoded because it holds non-ASCII text.
            string fileName = "计量器具检定记录" + System.DateTime.Now.ToFileTimeUtc();
            ExcelHelper.ExportData(this.Page, Server.UrlEncode(fileName), FormatType, this.gpnlPlanMeasure, e);
        }

        protected void sreUnPlanMeasure_SubmitData(object sender, StoreSubmitDataEventArgs e)
        {
            string FormatType = this.FormatType.Value.ToString();
            string fileName = "计量器具待检定计划" + System.DateTime.Now.ToFileTimeUtc();
            ExcelHelper.ExportData(this.Page, Server.UrlEncode(fileName), FormatType, this.gpnlUnPlanMeasure, e);
        }

        /// <summary>
        /// Each form has its own type store, and both are filled from the INSPECT_TYPE entries of
        /// the EAM_INSPECT dictionary.
        /// </summary>
        protected void sreInspectType1_ReadData(object sender, StoreReadDataEventArgs e)
        {
            bllDictionary dict = new bllDictionary();
            sreInspectType1.DataSource = dict.GetDictionary("EAM_INSPECT", "INSPECT_TYPE");
            sreInspectType1.DataBind();
        }

        protected void sreInspectType_ReadData(object sender, StoreReadDataEventArgs e)
        {
            bllDictionary dict = new bllDictionary();
            sreInspectType.DataSource = dict.GetDictionary("EAM_INSPECT", "INSPECT_TYPE");
            this.sreInspectType.DataBind();
        }

        [DirectMethod]
        public void LoadPage()
        {
            // Loads the upload page into an iframe, and DisableCaching makes each call fetch it
            // anew.
            this.pnlUploader.LoadContent(new ComponentLoader() { Url = "~/DMS/AttachmentUploadExtend.aspx", Mode = LoadMode.Frame, DisableCaching = true });
        }

        [DirectMethod]
        public void LoadPageRecord()
        {
            this.pnlRecord.LoadContent(new ComponentLoader() { Url = "~/DMS/AttachmentUploadExtend.aspx", Mode = LoadMode.Frame, DisableCaching = true });
        }
    }
}
