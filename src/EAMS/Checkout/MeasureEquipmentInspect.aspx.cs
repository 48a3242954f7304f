/*
 * Code-behind for a page with two grids: one lists pending measurement inspection plans and the
 * other lists saved inspection records within a date range. Each pending row gets a new RECORD_ID
 * when loaded. btnSave_Click turns the chosen pending row into a record with that id, then sets
 * its plan status to 1 and moves the device's plan date. btnSaveRecord_Click edits an existing
 * record and moves the plan date to the record's INSPECT_DATE. Both save handlers reload both
 * grids, each grid can be exported through ExcelHelper, and two panels load the attachment upload
 * page.
 */
using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Component.Tools.DotNetExcel;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.EAMS;
using ALSAREL.Core.Bussiness.WELVALIA;
using ALSAREL.Core.Model;
using ALSAREL.Core.Model.EAMS;
using Ext.Net;
using System;
using System.Collections.Generic;

namespace ALSAREL.Site.EAMS.Checkout
{
    public partial class MeasureEquipmentInspect : System.Web.UI.Page
    {
        bllInspect _bllInspect = new bllInspect();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Defaults apply only on the first full load; AddMonths clamps to the month end, so a
            // 31st maps to the last day of a shorter previous month.
            if (!X.IsAjaxRequest)
            {
                this.dfdStart.Value = DateTime.Today.AddMonths(-1);
                this.dfdEnd.Value = DateTime.Today;
            }
        }

        protected void srePlanMeasure_ReadData(object sender, StoreReadDataEventArgs e)
        {
            // The dates are sent as yyyy-MM-dd text, and "2" is the same SORT_ID value that
            // btnSave_Click writes into new records.
            this.srePlanMeasure.DataSource = _bllInspect.GetInspectRecord("2", Convert.ToDateTime(this.dfdStart.Value).ToString("yyyy-MM-dd"), Convert.ToDateTime(this.dfdEnd.Value).ToString("yyyy-MM-dd"));
            this.srePlanMeasure.DataBind();
        }

        protected void sreUnPlanMeasure_ReadData(object sender, StoreReadDataEventArgs e)
        {
            // Lists plans passed with status 0; btnSave_Click later sets a saved plan to status 1.
            List<EAM_INSPECT_PLAN_DETAIL_CUSTOM> plnMeas = _bllInspect.GetPlanByStatus("2", 0);
            foreach (var planItem in plnMeas)
            {
                // The key for the future record is made here, so it changes on every reload and is
                // what btnSave_Click stores as the record's P_ID.
                planItem.RECORD_ID = CommonHelper.GetGuid;
            }
            this.sreUnPlanMeasure.DataSource = plnMeas;
            this.sreUnPlanMeasure.DataBind();
        }

        protected void RowSelect(object sender, DirectEventArgs e)
        {

        }

        protected void btnSave_Click(object sender, DirectEventArgs e)
        {
            // hdnJson holds the pending row as the client saw it, including the RECORD_ID made
            // during the read.
            EAM_INSPECT_PLAN_DETAIL_CUSTOM record = JSON.Deserialize<EAM_INSPECT_PLAN_DETAIL_CUSTOM>(this.hdnJson.Text);
            EAM_INSPECT_RECORD q = new EAM_INSPECT_RECORD();
            q.P_ID = record.RECORD_ID;
            q.PLAN_ID = record.P_ID;
            q.SORT_ID = "2";
            q.DEVICE_ID = record.DEVICE_ID;
            q.DEVICE_NAME = record.DEVICE_NAME;
            // The plan's NEXT_DATE becomes the inspection date and is also passed to
            // UpdateMeasurePlanDate below.
            q.INSPECT_DATE = record.NEXT_DATE;
            q.INSPECT_PERSON = record.INSPECT_PERSON;
            q.INSPECT_TYPE = record.INSPECT_TYPE;
            q.INSPECT_DEPT_ID = record.INSPECT_DEPT_ID;
            String s = this.sbxInspectDept.SelectedItem.Text;
            // When the selected text ends with a comma, only the part before the first comma is
            // kept, e.g. "A," becomes "A".
            if (s.EndsWith(","))
            {
                s = s.Split(',')[0];
            }
            q.INSPECT_DEPT_NAME = s;

            q.CERTIFICATE_CODING = record.CERTIFICATE_CODING;
            q.CERTIFICATE_NAME = record.CERTIFICATE_NAME;
            q.CREATE_USER = new PageBase.LoginUserInfo().UserName;
            q.CREATE_DATE = DateTime.Now;

            // The remark comes from the raw posted form field REMARK_NEW rather than from the
            // JSON.
            q.REMARK = Request.Form["REMARK_NEW"].ToString();
            int rb = _bllInspect.AddInspectRecord(q);
            // Only after the record is added are the plan status and plan date changed; on failure
            // neither is touched.
            if (rb > -1)
            {
                _bllInspect.UpdateInspectPlanStatus(q.PLAN_ID, 1);
                _bllInspect.UpdateMeasurePlanDate(q.DEVICE_ID, DateTime.Parse(record.NEXT_DATE.ToString()));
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

        protected void btnSaveRecord_Click(object sender, DirectEventArgs e)
        {
            EAM_INSPECT_RECORD q = JSON.Deserialize<EAM_INSPECT_RECORD>(this.hdnJsonRecord.Text);
            String s = this.sbxInspectRecordDept.SelectedItem.Text;
            // When the text starts with a comma, the part after it is kept, e.g. ",B" becomes "B";
            // "A,B" is left whole.
            if (s.StartsWith(","))
            {
                s = s.Split(',')[1];
            }
            q.INSPECT_DEPT_NAME = s;

            int rb = _bllInspect.UpdateInspectRecord(q);
            if (rb > -1)
            {
                // An edited inspection date moves the device's plan date as well.
                _bllInspect.UpdateMeasurePlanDate(q.DEVICE_ID, DateTime.Parse(q.INSPECT_DATE.ToString()));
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

        [DirectMethod()]
        public void LoadPage()
        {
            // Loads the attachment upload page into a frame with caching off, so each load fetches
            // it fresh.
            this.pnlUploader.LoadContent(new ComponentLoader
            {
                Url = "~/DMS/AttachmentUploadExtend.aspx",
                Mode = LoadMode.Frame,
                DisableCaching = true
            });
        }

        [DirectMethod()]
        public void LoadPageRecord()
        {
            // Same upload page as LoadPage, but loaded into the panel of the record edit form.
            this.pnlRecord.LoadContent(new ComponentLoader
            {
                Url = "~/DMS/AttachmentUploadExtend.aspx",
                Mode = LoadMode.Frame,
                DisableCaching = true
            });
        }

        protected void InitInspectDept(object sender, StoreReadDataEventArgs e)
        {
            // Fills the department select box of the new-record form.
            List<EAM_INSPECT_DEPT> list = _bllInspect.GetInspectDept();
            Ext.Net.Store store = this.sbxInspectDept.GetStore();
            store.DataSource = list;
            store.DataBind();
        }

        protected void InitInspectRecordDept(object sender, StoreReadDataEventArgs e)
        {
            // Same department list, loaded into the record edit form's select box.
            List<EAM_INSPECT_DEPT> list = _bllInspect.GetInspectDept();
            Ext.Net.Store store = this.sbxInspectRecordDept.GetStore();
            store.DataSource = list;
            store.DataBind();
        }

        protected void sreUnPlanMeasure_SubmitData(object sender, StoreSubmitDataEventArgs e)
        {
            // The export format comes from the FormatType hidden field set on the client.
            string format = this.FormatType.Value.ToString();
            // The UTC file-time tick count gives each export a distinct name, which is URL-encoded
            // before it goes to ExcelHelper.
            string fileName = "计量设备待检验计划" + DateTime.Now.ToFileTimeUtc().ToString();
            ExcelHelper.ExportData(this.Page, Server.UrlEncode(fileName), format, this.gpnlUnPlanMeasure, e); 
        }

        protected void srePlanMeasure_SubmitData(object sender, StoreSubmitDataEventArgs e)
        {
            string format = this.FormatType.Value.ToString();
            // Same export as the pending grid, but for the records grid.
            string fileName = "计量设备检验记录" + DateTime.Now.ToFileTimeUtc().ToString();
            ExcelHelper.ExportData(this.Page, Server.UrlEncode(fileName), format, this.gpnlPlanMeasure, e); 
        }

        protected void sreInspectType1_ReadData(object sender, StoreReadDataEventArgs e)
        {
            bllDictionary _bllDic = new bllDictionary();
            // Inspection type options for the record edit form, keyed by the same two strings as
            // sreInspectType.
            this.sreInspectType1.DataSource = _bllDic.GetDictionary("EAM_INSPECT", "INSPECT_TYPE");
            this.sreInspectType1.DataBind();
        }

        protected void sreInspectType_ReadData(object sender, StoreReadDataEventArgs e)
        {
            bllDictionary _bllDic = new bllDictionary();
            this.sreInspectType.DataSource = _bllDic.GetDictionary("EAM_INSPECT", "INSPECT_TYPE");
            this.sreInspectType.DataBind();
        }
    }
}
