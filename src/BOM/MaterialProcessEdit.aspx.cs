/*
 * The page creates or edits one process record. On non-Ajax requests, BindData fills the form from
 * the ProcessID query value when given and always binds the department combo from
 * GetOrganizition_1. The client-callable Save builds a BOM_PROCESS from the posted values. It
 * resolves the department name in cbxdeptname to an organization ID, then passes the record to
 * SaveMaterialProcess. A non-empty result is written back to the ID field, and an empty one raises
 * a failure alert.
 */
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.EAMS;
using ALSAREL.Core.Model;
using Ext.Net;
using System;


namespace ALSAREL.Site.BOM
{
    public partial class MaterialProcessEdit : PageBase
    {
        #region ...VarableDeclare

        private readonly bllMaterialProcess _bllMaterialProcess = new bllMaterialProcess();
        private readonly bllOrganization _bllorganization = new bllOrganization();
        /// <summary>
        /// This holds the department text during Save and is set only there.
        /// </summary>
        private string str;

        #endregion ...VarableDeclare

        #region ...BaseEvents

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                BindData();
            }
        }

        #endregion ...BaseEvents

        #region ...CustomMethod

        #region "BindData"

        private void BindData()
        {
            if (!string.IsNullOrEmpty(Request.QueryString["ProcessID"]))
            {
                BOM_PROCESS bommaterial = _bllMaterialProcess.GetMaterialProcess(Request.QueryString["ProcessID"]);
                tfdProcessID.Text = bommaterial.PROCESS_ID;
                tfdProcessName.Text = bommaterial.PROCESS_NAME;
                tfdProcessDscr.Text = bommaterial.PROCESS_DSCR;
                tfdCreateUser.Text = bommaterial.CREATE_USER;
                tfdCreateDate.Text = bommaterial.CREATE_DATE.ToString();
                tfdModifyUser.Text = bommaterial.MODIFY_USER;
                tfdModifyDate.Text = bommaterial.MODIFY_DATE.ToString();
                tfdRemark.Text = bommaterial.REMARK;
                // The numeric PROCESS_TYPE is turned into a string to match the combo's item
                // values.
                cbxProcessType.SelectedItem.Value = bommaterial.PROCESS_TYPE.ToString();
                // The department text is set only when the record has one, so a null leaves the
                // combo empty.
                if (bommaterial.dept_name != null)
                {
                    cbxdeptname.Text = bommaterial.dept_name.ToString();
                }
            }
            // The department store is bound for both new and existing records.
            var a = new bllOrganization();
            var dt = a.GetOrganizition_1();
            cbxdeptname.GetStore().DataSource = dt;
            cbxdeptname.GetStore().DataBind();
        }

        /// <summary>
        /// 加载区域设备树
        /// </summary>
        /// <param name="nodeCollection"></param>
        private void LoadOrganizaTree(NodeCollection nodeCollection)
        {
            bllDeviceClassification _bllDevice = new bllDeviceClassification();
            _bllDevice.LoadOrganizaTree(nodeCollection);
        }

        #endregion "BindData"

        #region "Save"

        [DirectMethod]
        public void Save(string ProcessID, string ProcessName, string ProcessDscr, string CreateUser, string CreateDate, string ModifyUser, string ModifyDate, string Remark, string ProcessType,string dept_id)
        {
            BOM_PROCESS bommaterial = new BOM_PROCESS();
            bommaterial.PROCESS_ID = ProcessID;
            bommaterial.PROCESS_NAME = ProcessName;
            bommaterial.PROCESS_DSCR = ProcessDscr;
            // The creator and creation date from the form are kept when present; otherwise the
            // current user and the current time are used. The modifier is always the current user.
            bommaterial.CREATE_USER = string.IsNullOrEmpty(CreateUser) ? new LoginUserInfo().UserID : CreateUser;
            bommaterial.CREATE_DATE = string.IsNullOrEmpty(CreateDate) ? DateTime.Now : DateTime.Parse(CreateDate);
            bommaterial.MODIFY_USER = new LoginUserInfo().UserID;
            bommaterial.MODIFY_DATE = DateTime.Now;
            bommaterial.REMARK = Remark;
            // ProcessType must be an integer string, because int.Parse throws otherwise.
            bommaterial.PROCESS_TYPE = int.Parse(ProcessType);
            // The department is optional. When text is present, the first row returned by
            // GetByName for that name supplies dept_id, so the name must match at least one
            // organization row.
            if (!string.IsNullOrEmpty(cbxdeptname.Text))
            {
                str = cbxdeptname.Text;
                bommaterial.dept_name = str;
                WIS_processbill ppbill = new WIS_processbill();
                System.Data.DataTable dt2 = new bllOrganization().GetByName(str);
                bommaterial.dept_id = dt2.Rows[0]["ORGANIZATION_ID"].ToString();
            } 
            string result = _bllMaterialProcess.SaveMaterialProcess(bommaterial);
            // A successful save only updates the ID field; only a failure raises an alert.
            if (!string.IsNullOrEmpty(result))
            {
                tfdProcessID.Text = result;
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("对不起", "保存失败");
            }
        }

        #endregion "Save"

        #endregion ...CustomMethod
    }
}
