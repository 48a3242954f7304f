/*
 * Manages inspections of special equipment across two grids. The left grid lists plan items
 * fetched with status 0 and gives each row a new record key. Saving one of those rows creates an
 * inspection record, marks its plan item with status 1 and updates the device's plan date. The
 * right grid lists existing records within the dfdStart to dfdEnd range, and saving one there
 * updates the record and the device date. After either save, both stores reload and the open form
 * hides. Excel export, the attachment panels and the department and type dropdowns each work from
 * their own store or handler.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Xml.Linq;
using ALSAREL.Component.Tools.DotNetExcel;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness.EAMS;
using ALSAREL.Core.Model;
using ALSAREL.Core.Model.EAMS;
using ALSAREL.Site.AppCode;
using Ext.Net;
using ALSAREL.Core.Bussiness.WELVALIA;
using ALSAREL.Component.Tools.DotNetCode ;
namespace ALSAREL.Site.EAMS.Checkout
{
    public partial class SpecialEquipmentInspect : PageBase
    {
        /// <summary>
        /// ASP.NET creates a new page object for each request, so this business object lives for a
        /// single request and holds nothing between calls.
        /// </summary>
        bllInspect _bllInspect = new bllInspect();



        protected void Page_Load(object sender, EventArgs e)
        {
            //判断是否是数据处理请求
            if (!X.IsAjaxRequest)
            { 

                // The range is set only on a full page load, so Ext.NET ajax calls keep the dates
                // the user chose. AddMonths clamps to the end of a shorter month, so on the 31st
                // the start lands on the previous month's last day.
                dfdStart.Value = DateTime.Today.AddMonths(-1);
                dfdEnd.Value = DateTime.Today;
            }


        }

        /// <summary>
        /// 特检记录日期换
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void srePlanSpecialEquipment_ReadData(object sender, StoreReadDataEventArgs e)
        {
            // Both dates are passed as yyyy-MM-dd strings with the time dropped. "1" is the same
            // sort code that btnSave_Click_Un writes into SORT_ID.
            srePlanSpecialEquipment.DataSource = _bllInspect.GetInspectRecord("1", Convert.ToDateTime(dfdStart.Value).ToString("yyyy-MM-dd"), Convert.ToDateTime(dfdEnd.Value).ToString("yyyy-MM-dd"));
            srePlanSpecialEquipment.DataBind();
        }

        /// <summary>
        /// 设备下次检验日期
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void sreUnPlanSpecialEquipment_ReadData(object sender, StoreReadDataEventArgs e)
        {
            // Status 0 matches the STATUS that SpecialEquipmentPlanAdd gives new plan details.
            // After a record is saved, btnSave_Click_Un passes status 1 for the same plan key.
            var list = _bllInspect.GetPlanByStatus("1", 0);
            foreach (var member in list)
            {
                // The GUID is new on every read, so each reload gives a row a different key.
                // btnSave_Click_Un uses this value as the primary key of the record it inserts.
                member.RECORD_ID = CommonHelper.GetGuid ;
            }
            sreUnPlanSpecialEquipment.DataSource = list;
            sreUnPlanSpecialEquipment.DataBind();

        }

        /// <summary>
        /// 查看
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void RowSelect(object sender, DirectEventArgs e)
        {

        }

        /// <summary>
        /// 左侧表格行窗口保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click_Un(object sender, DirectEventArgs e)
        {
            // hdnJson carries the left-form row as JSON. The keys shift on the way across: the
            // row's RECORD_ID becomes the record key, and the row's own P_ID becomes PLAN_ID.
            EAM_INSPECT_PLAN_DETAIL_CUSTOM model = JSON.Deserialize<EAM_INSPECT_PLAN_DETAIL_CUSTOM>(hdnJson.Text);
            EAM_INSPECT_RECORD modelRecord = new EAM_INSPECT_RECORD();
            modelRecord.P_ID = model.RECORD_ID;
            modelRecord.PLAN_ID = model.P_ID;
            modelRecord.SORT_ID = "1";//特种设备的类型为1，特种设备的类型来在于特种设备的检验计划
            modelRecord.DEVICE_ID = model.DEVICE_ID;
            modelRecord.DEVICE_NAME = model.DEVICE_NAME;
            modelRecord.INSPECT_DATE = model.NEXT_DATE;//检验记录中的检验日期是由检验计划中的下次检验日期而来的
            modelRecord.INSPECT_PERSON = model.INSPECT_PERSON;
            modelRecord.INSPECT_TYPE = model.INSPECT_TYPE;
            modelRecord.INSPECT_DEPT_ID = model.INSPECT_DEPT_ID;
            string dept_name= sbxInspectDept.SelectedItem.Text;
            // When the select box text has a trailing comma, only the part before the first comma
            // is kept. For example, "Quality," splits into "Quality" and an empty string and keeps
            // "Quality".
            if (dept_name.EndsWith(","))
            {
                  dept_name = dept_name.Split(',')[0];
            }

            modelRecord.INSPECT_DEPT_NAME = dept_name ;
            modelRecord.CERTIFICATE_CODING = model.CERTIFICATE_CODING;
            modelRecord.CERTIFICATE_NAME = model.CERTIFICATE_NAME;
            // The creator name comes from the login info object.
            PageBase.LoginUserInfo userInfo = new PageBase.LoginUserInfo();
            modelRecord.CREATE_USER = userInfo.UserName;
            modelRecord.CREATE_DATE = DateTime.Now;
            // The REMARK_NEW field must be posted with the form. If it is missing, the indexer
            // returns null and the ToString call throws.
            modelRecord.REMARK = Request.Form["REMARK_NEW"].ToString()  ;

            int result = _bllInspect.AddInspectRecord(modelRecord);
            // Any result of 0 or above counts as success. The plan status and device date are
            // changed only after the record insert has succeeded.
            if (result > -1)
            {
                _bllInspect.UpdateInspectPlanStatus(modelRecord.PLAN_ID, 1);
                // The device date is set from the plan item's NEXT_DATE. The right-hand save uses
                // the record's INSPECT_DATE instead.
                _bllInspect.UpdateSpecialPlanDate(modelRecord.DEVICE_ID, DateTime.Parse((model.NEXT_DATE).ToString()));
                //刷新表格
                srePlanSpecialEquipment.Reload();
                // Both stores reload because a save changes the left list's source data and adds a
                // row to the right grid.
                sreUnPlanSpecialEquipment.Reload();
                fplUnDetail.Hide();
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "<font color='green'>保存成功！</font>");
            }
            else
            {
                // On failure nothing else is changed, and the form stays open.
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "<font color='red'>保存失败！</font>");
            }
           
        }


        /// <summary>
        /// 右侧窗口保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, DirectEventArgs e)
        {
            // hdnJsonRecord carries the edited record as JSON. This path only updates the record
            // and never changes a plan status.
            EAM_INSPECT_RECORD model = JSON.Deserialize<EAM_INSPECT_RECORD>(hdnJsonRecord.Text);
            string dept_name = sbxInspectRecordDept.SelectedItem.Text;
            // This trims the opposite case to the left form: with a leading comma, the second
            // piece is kept. For example, ",Quality" splits into an empty string and "Quality" and
            // keeps "Quality".
            if (dept_name.StartsWith(","))
            {
                dept_name = dept_name.Split(',')[1];
            }
            model.INSPECT_DEPT_NAME = dept_name ;
           
            int result = _bllInspect.UpdateInspectRecord(model);
            if (result > -1)
            {              
                // The device's plan date follows the record's INSPECT_DATE, so editing that date
                // here also moves the device date.
                _bllInspect.UpdateSpecialPlanDate(model.DEVICE_ID, DateTime.Parse(model.INSPECT_DATE.ToString()));
                //刷新表格
                srePlanSpecialEquipment.Reload();
                sreUnPlanSpecialEquipment.Reload();
                fplDetail.Hide();
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "<font color='green'>保存成功！</font>");
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "<font color='red'>保存失败！</font>");
            }

        }

        /// <summary>
        /// 加载附件图片
        /// </summary>
        [DirectMethod]
        public void LoadUnPage()
        {
            // The shared attachment upload page loads into the left panel as an iframe.
            // DisableCaching makes every load fetch it again.
            pnlUnUploader.LoadContent(
                                new ComponentLoader()
                                {
                                    Url = "~/DMS/AttachmentUploadExtend.aspx",
                                    Mode = LoadMode.Frame,
                                    DisableCaching = true,
                                });
        }

        /// <summary>
        /// 加载附件图片
        /// </summary>
        [DirectMethod]
        public void LoadPage()
        {
            // This is the same upload page as LoadUnPage, loaded into the right-hand panel
            // instead.
            pnlUploader.LoadContent(
                                new ComponentLoader()
                                {
                                    Url = "~/DMS/AttachmentUploadExtend.aspx",
                                    Mode = LoadMode.Frame,
                                    DisableCaching = true,
                                });
        }
        /// <summary>
        /// 绑定责任部门(左侧下拉组件)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void InitInspectDept(object sender, StoreReadDataEventArgs e)
        {
            // Fills the left dropdown's store from the department list.
            var list = _bllInspect.GetInspectDept();
            Store store = sbxInspectDept.GetStore();
            store.DataSource = list;
            store.DataBind();
        }

        /// <summary>
        ///绑定责任部门(右侧下拉组件) 
        /// </summary> 
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void InitInspectRecordDept(object sender, StoreReadDataEventArgs e)
        {
            // The right dropdown fills from the same department query, but through its own store.
            var list = _bllInspect.GetInspectDept();
            Store store = sbxInspectRecordDept.GetStore();
            store.DataSource = list;
            store.DataBind();
        }




        /// <summary>
        /// 导出左侧表格数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void sreUnPlanSpecialEquipment_SubmitData(object sender, StoreSubmitDataEventArgs e)
        {
            // FormatType is a hidden field that holds the export format chosen on the client.
            string formatType = FormatType.Value.ToString();
            // ToFileTimeUtc counts 100-nanosecond ticks since 1601, so exports made at different
            // moments get different names.
            string filename = "特种设备待检验计划" + DateTime.Now.ToFileTimeUtc().ToString();
            // Server.UrlEncode percent-encodes the Chinese prefix before ExcelHelper builds the
            // download from the grid and the submitted store data.
            ExcelHelper.ExportData(this.Page, Server.UrlEncode(filename), formatType, gpnlUnPlanSpecialEquipment, e);

        }

        /// <summary>
        /// 导出右侧表格数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void srePlanSpecialEquipment_SubmitData(object sender, StoreSubmitDataEventArgs e)
        {
            string formatType = FormatType.Value.ToString();
            string filename = "特种设备检验记录" + DateTime.Now.ToFileTimeUtc().ToString();
            // Works the same way as the left export, but uses the record grid and its own prefix.
            ExcelHelper.ExportData(this.Page, Server.UrlEncode(filename), formatType, gpnlPlanSpecialEquipment, e);

        }

        /// <summary>
        /// 绑定检验类型数据(右侧窗口)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void sreInspectType1_ReadData(object sender, StoreReadDataEventArgs e)
        {
            bllDictionary _bllDictionary = new bllDictionary();

            // Entries are read from the EAM_INSPECT / INSPECT_TYPE dictionary category, the same
            // list the left window uses.
            sreInspectType1.DataSource = _bllDictionary.GetDictionary("EAM_INSPECT", "INSPECT_TYPE");

            sreInspectType1.DataBind();

        }
        /// <summary>
        /// 绑定检验类型数据（左侧窗口）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void sreInspectType_ReadData(object sender, StoreReadDataEventArgs e)
        {
            bllDictionary _bllDictionary = new bllDictionary();

            // Both inspection-type stores share the same dictionary category, so the two windows
            // offer the same choices.
            sreInspectType.DataSource = _bllDictionary.GetDictionary("EAM_INSPECT", "INSPECT_TYPE");

            sreInspectType.DataBind();

        }
    }
}
