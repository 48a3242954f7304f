/*
 * Serves a dialog page that edits one appended property or creates a new one under a function. On
 * a full, non-Ajax load with an ID query value, InitProperty copies the stored property into the
 * form and locks the ID field. The save handler branches on the query string. ID means update that
 * record, and FUNC_ID means insert a new property under that function. Each successful write is
 * recorded in the operation log, and script then closes the hosting window in the parent frame.
 */
using System;
using System.Web;

using Ext.Net;

using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Model;

using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Component.Tools.DotNetUI;


namespace ALSAREL.Site.SiteManagement.AppendProperty
{
    public partial class AppendPropertyEdit : PageBase
    {
        /// <summary>
        /// Business-layer object made per page instance; every read and write on this page goes
        /// through it.
        /// </summary>
        bllAppend _bllAppend = new bllAppend();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Filling the form only on full loads keeps Ajax direct events, such as the save
            // click, from overwriting what the user typed with the stored values.
            if (!X.IsAjaxRequest)
            {
                if (Request["ID"] != null)
                {
                    this.InitProperty(Request["ID"].ToString());
                }
            }
        }

        /// <summary>
        /// 根据ID初始化相应的数据
        /// </summary>
        /// <param name="propertyId"></param>
        public void InitProperty(string propertyId)
        {
            // Loads the record by its ID and copies each field straight from the returned model
            // into its control.
            WELVALIA_APPEND_PROPERTY propertyModel = _bllAppend.GetPropertyByPropertyID(propertyId);
            this.Property_Name.Text = propertyModel.PROPERTY_NAME;
            this.Property_ID.Text = propertyModel.PROPERTY_ID;
            // Clearing the selection before setting Value makes the combo show only the stored
            // choice rather than an earlier one.
            this.Property_Control_Type.SelectedItems.Clear();
            this.Property_Control_Type.Value = propertyModel.PROPERTY_CONTROL_TYPE;
            this.Property_Control_Validator.SelectedItems.Clear();
            this.Property_Control_Validator.Value = propertyModel.PROPERTY_CONTROL_VALITADOR;
            this.Property_Control_DataSource.Text = propertyModel.PROPERTY_CONTROL_DATASOURCE;
            // The ID is the record key, so it is shown but locked; the update path reads the key
            // from the query string, not from this field.
            this.Property_ID.ReadOnly = true;
        }

        /// <summary>
        /// 修改或保存相应的附加属性
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSaveProperty_DirectClick(object sender, DirectEventArgs e)
        {
            // An ID in the query string selects update mode, with the key taken from the URL.
            if (Request["ID"] != null)
            {
                WELVALIA_APPEND_PROPERTY tempModel = new WELVALIA_APPEND_PROPERTY();
                tempModel.PROPERTY_ID = Request["ID"].ToString();
                tempModel.PROPERTY_NAME = this.Property_Name.Text.Trim();
                // The control type is stored as a decimal, so the combo's value is parsed; a
                // non-numeric value makes decimal.Parse throw.
                tempModel.PROPERTY_CONTROL_TYPE = decimal.Parse(this.Property_Control_Type.Value.ToString());
                tempModel.PROPERTY_CONTROL_VALITADOR = this.Property_Control_Validator.Value.ToString();
                tempModel.PROPERTY_CONTROL_DATASOURCE = this.Property_Control_DataSource.Text.Trim();
                tempModel.MODIFY_DATE = DateTime.Now;
                LoginUserInfo uinfo = new LoginUserInfo();
                tempModel.MODIFY_USERID = uinfo.UserID;
                // A count of 1 or more counts as success; only then is the change logged and the
                // window closed, so a failed update leaves the dialog open.
                if (!(_bllAppend.UpdateProperty(tempModel) < 1))
                {
                    string appNo = "WELVALIA";
                    string funName = "附加属性";
                    int operateType = (int)LogHelper.OperateType.Modify;
                    string operateCont = "修改数据:" + tempModel.PROPERTY_ID;
                    WriteLog(appNo, funName, operateType, operateCont);

                    // Closes the top window in the parent page, which hosts this page as a dialog.
                    X.Js.AddScript("window.parent.window.App.topWindow.close();");
                }
            }
            // FUNC_ID selects insert mode: the key comes from the editable ID field, and the new
            // property is tied to that function, enabled and stamped with creation data. The two
            // branches are separate if statements, so a request carrying both ID and FUNC_ID runs
            // both.
            if (Request["FUNC_ID"] != null)
            {
                WELVALIA_APPEND_PROPERTY tempModel = new WELVALIA_APPEND_PROPERTY();
                tempModel.PROPERTY_ID = this.Property_ID.Text.Trim();
                tempModel.PROPERTY_FUNCTION_ID = Request["FUNC_ID"].ToString();
                tempModel.PROPERTY_NAME = this.Property_Name.Text;
                tempModel.PROPERTY_CONTROL_TYPE = decimal.Parse(this.Property_Control_Type.Value.ToString());
                tempModel.PROPERTY_CONTROL_VALITADOR = this.Property_Control_Validator.Value.ToString();
                tempModel.PROPERTY_CONTROL_DATASOURCE = this.Property_Control_DataSource.Text.Trim();
                tempModel.ENABLE = 1;
                tempModel.CREATE_DATE = DateTime.Now;
                LoginUserInfo uinfo = new LoginUserInfo();
                tempModel.CREATE_USERID = uinfo.UserID;
                if (!(_bllAppend.AddProperty(tempModel) < 1))
                {
                    string appNo = "WELVALIA";
                    string funName = "附加属性";
                    int operateType = (int)LogHelper.OperateType.AddNew;
                    string operateCont = "新增数据:" + tempModel.PROPERTY_ID;
                    WriteLog(appNo, funName, operateType, operateCont);

                    X.Js.AddScript("window.parent.window.App.topWindow.close();");
                }
            }
        }
    }
}
