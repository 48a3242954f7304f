/*
 * Edits one lubrication point that belongs to a device. On the first full load it needs DeviceID
 * in the query string. It shows the device's number and name, builds the manager picker tree from
 * the device's users and binds the three option lists. It then fills the form from the stored
 * point when PID is given, or seeds defaults for a new point. Save is called from the client with
 * the form's JSON, merges in values held by page controls, and inserts or updates depending on
 * whether the P_ID already exists. CheckField backs remote validation and BindOil feeds the oil
 * picker's store.
 */
using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness.EAMS;
using ALSAREL.Core.Model;
using Ext.Net;
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace ALSAREL.Site.EAMS.Maintenance
{
    public partial class LubricationPointEdit : PageBase
    {
        /// <summary>
        /// Business objects are created with each page instance; _bllOil only feeds the oil picker
        /// store, and all point reads and writes go through _bllLubrication.
        /// </summary>
        bllOil _bllOil = new bllOil();    
        bllLubrication _bllLubrication = new bllLubrication();

        protected void Page_Load(object sender, EventArgs e)
        {
            // Setup runs only on the full page request, so Ajax callbacks such as Save, CheckField
            // and BindOil don't repeat it.
            if (!X.IsAjaxRequest)
            {
                // Without DeviceID none of the setup below runs: no device info, no user tree, no
                // option lists and no form values.
                if (Request["DeviceID"] != null)
                {
                    this.hdnDeviceID.Text = Request["DeviceID"].ToString();
                    ALSAREL.Core.Bussiness.EAMS.bllDevice bll = new ALSAREL.Core.Bussiness.EAMS.bllDevice();
                    ALSAREL.Core.Model.EAM_DEVICE_INFO model = new ALSAREL.Core.Model.EAM_DEVICE_INFO();
                    model = bll.GetDeviceInfoByPID(this.hdnDeviceID.Text);
                    this.dpfDeviceNo.Text = model.DEVICE_NO;
                    this.dpfDeviceName.Text = model.DEVICE_NAME;
                    InitUserTree(this.hdnDeviceID.Text);

                    // The option lists are bound before SetForm assigns values to these combo
                    // boxes; each list is read by table and column name.
                    this.cbxLubricationType.GetStore().DataSource = _bllLubrication.GetOptions("EAM_LUBRICATION_POINT", "LUBRICATION_TYPE");
                    this.cbxLubricationWay.GetStore().DataSource = _bllLubrication.GetOptions("EAM_LUBRICATION_POINT", "LUBRICATION_WAY");
                    this.cbxMeterUnit.GetStore().DataSource = _bllLubrication.GetOptions("EAM_LUBRICATION_POINT", "METER_UNIT");
                    // A PID means an existing point is being edited; without one the form is
                    // prepared for a new point.
                    if (Request["PID"] != null)
                    {
                        SetForm(Request["PID"]);
                    }
                    else
                    {
                        // New points default both advance-hour fields to 1 and take the next
                        // sequence number from the bll.
                        this.nfdAdddAdvanceHour.Value = 1;
                        this.nfdChangeAdvanceHour.Value = 1;
                        this.nfdSeqNo.Value = _bllLubrication.GetLubricationPointNewSeqNo();
                    }
                }
            }
        }

        #region 窗体Load事件函数
        #region 保存
        /// <summary>
        /// The JSON is deserialized into the point model, and then the device, oil and manager
        /// fields are taken from the page controls, which overrides anything the JSON carried for
        /// them.
        /// </summary>
        [DirectMethod]
        public void Save(string jsonData)
        {
            bool flag = false;
            ALSAREL.Core.Model.EAM_LUBRICATION_POINT model = Ext.Net.JSON.Deserialize<ALSAREL.Core.Model.EAM_LUBRICATION_POINT>(jsonData);
            model.DEVICE_ID = this.hdnDeviceID.Text;
            model.STANDARD_OIL_ID = this.ddfOilID.Value.ToString();
            model.MANAGE_PERSON_ID = this.ddfManagePerson.UnderlyingValue;
            // The picker shows the name wrapped in brackets (see SetForm); trimming '[' and then
            // ']' removes them, so "[X]" becomes "X]" and then "X".
            model.MANAGE_PERSON_NAME = this.ddfManagePerson.Text.Trim('[').Trim(']');
            // The creation time and user are written on both the insert path and the update path.
            model.CREATE_DATE = DateTime.Now;
            model.CREATE_USER = new LoginUserInfo().UserID;
            // Whether a point with the incoming P_ID exists decides insert or update; on insert
            // the P_ID is replaced by a fresh GUID, so a key sent for an unknown record is
            // dropped.
            if (_bllLubrication.GetLubricationPointByPID(model.P_ID) == null)
            {
                model.P_ID = CommonHelper.GetGuid;
                flag = _bllLubrication.AddLubricationPoint(model);
            }
            else
            {
                flag = _bllLubrication.UpdateLubricationPoint(model);
            }
            // The bll's boolean result decides which message box the client sees.
            if (flag)
            {
                ShowMsgHelper.ShowMessageBoxAlert("成功", "<font color='green'>保存成功！</font>");
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>保存失败！</font>");
            }
        }
        #endregion
        #region 检测重复信息
        /// <summary>
        /// Remote validator for the point number: it succeeds only when IsLubricationPointExist
        /// finds no point with the typed text, and otherwise fails with an error message.
        /// </summary>
        protected void CheckField(object sender, RemoteValidationEventArgs e)
        {
            TextField field = (TextField)sender;
            if (!_bllLubrication.IsLubricationPointExist(field.Text))
            {
                e.Success = true;
            }
            else
            {
                e.Success = false;
                e.ErrorMessage = "编码已存在";
            }
        }
        #endregion
        #endregion

        #region 设置表单内容
        /// <summary>
        /// Copies a stored point into the form; if no point has this PID, the form keeps its
        /// initial state. The oil picker gets its value (the ID) and its display text (the name)
        /// from a separate oil lookup, and both stay empty when that oil isn't found. The manager
        /// name is shown in brackets, which Save strips again.
        /// </summary>
        private void SetForm(string pid)
        {
            ALSAREL.Core.Model.EAM_LUBRICATION_POINT model = _bllLubrication.GetLubricationPointByPID(pid);
            if (model != null)
            {
                this.hdnPID.Text = model.P_ID;
                this.tfdPointNo.Text = model.POINT_NO;
                this.tfdPosition.Text = model.POSITION;
                this.tfdDescription.Text = model.DESCRIPTION;
                this.cbxLubricationType.Value = model.LUBRICATION_TYPE;
                this.cbxLubricationWay.Value = model.LUBRICATION_WAY;
                this.cbxMeterUnit.Value = model.METER_UNIT;
                ALSAREL.Core.Model.EAM_OIL oil = _bllLubrication.GetLubricationOilByID(model.STANDARD_OIL_ID);
                this.ddfOilID.Value = (oil == null) ? "" : oil.OIL_ID;
                this.ddfOilID.Text = (oil == null) ? "" : oil.OIL_NAME;
                this.nfdStandardAddAmount.Value = model.STANDARD_ADD_AMOUNT;
                this.nfdAddCycle.Value = model.ADD_CYCLE;
                this.nfdAdddAdvanceHour.Value = model.ADD_ADVANCE_HOUR;
                this.nfdStandardChangeAmount.Value = model.STANDARD_CHANGE_AMOUNT;
                this.nfdChangeCycle.Value = model.CHANGE_CYCLE;
                this.nfdChangeAdvanceHour.Value = model.CHANGE_ADVANCE_HOUR;
                this.ddfManagePerson.UnderlyingValue = model.MANAGE_PERSON_ID;
                this.ddfManagePerson.Text = string.IsNullOrEmpty(model.MANAGE_PERSON_NAME)?"":"["+model.MANAGE_PERSON_NAME+"]";
                this.nfdSeqNo.Value = model.SEQ_NO;
            }
        }
        #endregion
        #region DirectMethod
        /// <summary>
        /// Store read handler for the oil picker; it binds the full oil list on every read.
        /// </summary>
        protected void BindOil(object sender, StoreReadDataEventArgs e)
        {
            sreOil.DataSource = _bllOil.getEAM_OIL();
            sreOil.DataBind();
        }
        #endregion
        #region 加载人员树
        private void InitUserTree(string deviceID)
        {
            // Builds a two-level tree under a single root, with positions first and each
            // position's users beneath it.
            DataTable dt = _bllLubrication.GetUsersByDeviceID(deviceID);
            Node root = new Node();
            root.NodeID = "100000";
            root.Text = "部门";
            // ToTable(true, ...) returns distinct POSITION_ID/POSITION_NAME pairs, so each
            // position appears once even when many users share it.
            foreach (DataRow row in new DataView(dt).ToTable(true, "POSITION_ID", "POSITION_NAME").Rows)
            {
                Node node = new Node();
                node.NodeID = row["POSITION_ID"].ToString();
                node.Text = row["POSITION_NAME"].ToString();
                node.Icon = Icon.BuildingKey;
                root.Children.Add(node);
            }

            foreach (Node item in root.Children)
            {
                DataView dv = new DataView((DataTable)dt);
                // Filters the full user table down to this position; a user listed under several
                // positions appears under each of them.
                dv.RowFilter = "POSITION_ID= '" + item.NodeID + "'";
                foreach (DataRowView drv in dv)
                {
                    Node node = new Node();
                    node.NodeID = drv["USERID"].ToString();
                    node.Text = drv["USERNAME"].ToString();
                    node.Icon = Icon.User;
                    // Users are leaf nodes with an unchecked checkbox, while position nodes get no
                    // Checked value.
                    node.Checked = false;
                    node.Leaf = true;
                    item.Children.Add(node);
                }
            }

            // The finished root is attached to the tree panel once per full page load.
            tpnlUser.Root.Add(root);
        }
        #endregion
    }
}
