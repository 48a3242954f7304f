/*
 * Creates a unit and links devices to it from a form. The device grid, person combo and
 * organization combo are filled by Ext.Net store Load and ReadData handlers. btnSave_Click checks
 * the input, inserts the unit, then inserts one link per selected device row. Page_Load reads the
 * Department query value into a field that the store handlers use, so it must run first on every
 * request. The person list comes from LoadOrganizaTree, which walks the organization table
 * recursively to collect the chosen department and everything under it. If the link insert fails,
 * the unit just inserted is deleted again.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Ext.Net;
using ALSAREL.Core.Model;
using ALSAREL.Component.Tools.DotNetCode;

namespace ALSAREL.Site.EAMS.Maintenance
{
    public partial class SpecialMaintenanceAddPage : System.Web.UI.Page
    {
        /// <summary>
        /// Holds the Department query value for the current request only, because page fields are
        /// not kept between requests; Page_Load refills it each time, and a missing parameter
        /// leaves it empty.
        /// </summary>
        string Department = "";//获得部门id

        //实例化EAM_UNIT 业务处理类
        private ALSAREL.Core.Bussiness.EAMS.bllUnit _bllUnit = new ALSAREL.Core.Bussiness.EAMS.bllUnit();

        //实例化EIP_POST 业务处理类
        private ALSAREL.Core.Bussiness.WELVALIA.bllPost _bllPost = new ALSAREL.Core.Bussiness.WELVALIA.bllPost();

        //实例化部门添加业务处理类
        private ALSAREL.Core.Bussiness.bllOrganizaManage _bllOrganizaManage = new ALSAREL.Core.Bussiness.bllOrganizaManage();
        protected void Page_Load(object sender, EventArgs e)
        {
            //点击获得部门值
            Department = Request.QueryString["Department"] ?? "";
        }
        /// <summary>
        /// Load and ReadData both bind the full device ledger, so the grid is filled on first
        /// render and again whenever the client asks the store to reload.
        /// </summary>
        protected void storeDeviceInfo_Load(object sender, EventArgs e)
        {
            ALSAREL.Core.Bussiness.EAMS.bllDevice _bllDevice = new ALSAREL.Core.Bussiness.EAMS.bllDevice();
            List<EAM_DEVICE_INFO> lstModel = _bllDevice.GetDeviceLedger();
            storeDeviceInfo.DataSource = lstModel;
            storeDeviceInfo.DataBind();
        }
        protected void storeDeviceInfo_ReadData(object sender, StoreReadDataEventArgs e)
        {
            ALSAREL.Core.Bussiness.EAMS.bllDevice _bllDevice = new ALSAREL.Core.Bussiness.EAMS.bllDevice();
            List<EAM_DEVICE_INFO> lstModel = _bllDevice.GetDeviceLedger();
            storeDeviceInfo.DataSource = lstModel;
            storeDeviceInfo.DataBind();

        }
        //岗位确定施工负责人
        protected void storePerson_Load(object sender, EventArgs e)
        {
            // Builds the list of the department id and every organization id under it; for
            // example, department A with child B, whose child is C, gives [A, B, C]. The person
            // store is then bound to whatever the post business class returns for that list.
            List<string> list = LoadOrganizaTree(Department);
            storePerson.DataSource = _bllPost.GetWELVALIA_USER_POSITION_ByPOSITIONID(list);
            storePerson.DataBind();
        }

        protected void storePerson_ReadData(object sender, StoreReadDataEventArgs e)
        {
            List<string> list = LoadOrganizaTree(Department);
            storePerson.DataSource = _bllPost.GetWELVALIA_USER_POSITION_ByPOSITIONID(list);
            storePerson.DataBind();

        }
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // The checks run in order and stop at the first failure, so nothing is written unless
            // the unit code, at least one selected device row and a person are all present.
            if (txtUnitID.Text == "")
            {
                X.Msg.Alert("提示", "机组编码不能为空!").Show();
                return;
            }
            RowSelectionModel sm = this.gplUnit.GetSelectionModel() as RowSelectionModel;
            if (sm.SelectedRows.Count <= 0)
            {
                X.Msg.Alert("提示", "机组设备不能为空!").Show();
                return;
            }
            if (cbxPersonID.SelectedItem.Text == "" || cbxPersonID.SelectedItem.Value == "")
            {
                X.Msg.Alert("提示", "请选择机组负责人!").Show();
                return;
            }
            EAM_UNIT unitObj = new EAM_UNIT();
            unitObj.UNIT_ID = txtUnitID.Text;
            unitObj.UNIT_NAME = txtUnitName.Text;
            // Convert.ToInt32 throws a FormatException if the state combo's value is not an
            // integer string.
            unitObj.UNIT_STATE = Convert.ToInt32(cbxUnitState.SelectedItem.Value);
            unitObj.SUBSIDIARY_UNIT = cbxSubsidiaryUnit.SelectedItem.Value;
            unitObj.CREATE_USER = new PageBase.LoginUserInfo().UserID;
            unitObj.CREATE_DATE = DateTime.Now;
            unitObj.PERSON_ID = cbxPersonID.SelectedItem.Value;
            unitObj.PERSON_NAME = cbxPersonID.SelectedItem.Text;
            // The unit row is inserted first because each link row refers to its UNIT_ID; a result
            // above zero counts as success.
            if (_bllUnit.addEAM_UNIT(unitObj) > 0)
            {
                List<EAM_UNIT_DEVICE> lstUnitDevice = new List<EAM_UNIT_DEVICE>();
                foreach (SelectedRow row in sm.SelectedRows)
                {
                    EAM_UNIT_DEVICE unitDeviceObj = new EAM_UNIT_DEVICE();
                    unitDeviceObj.P_ID = CommonHelper.GetGuid;
                    unitDeviceObj.UNIT_ID = txtUnitID.Text;
                    // The RecordID of each selected grid row is stored as the device id of its
                    // link.
                    unitDeviceObj.DEVICE_ID = row.RecordID;
                    lstUnitDevice.Add(unitDeviceObj);
                }
                if (_bllUnit.addEAM_UNIT_DEVICE(lstUnitDevice) > 0)
                {
                    X.Msg.Alert("提示", "添加成功!").Show();
                }
                else
                {
                    // Deletes the unit just inserted, so a failed link insert does not leave a
                    // unit without devices; the delete count is not checked.
                    List<string> idlist = new List<string>();
                    idlist.Add(txtUnitID.Text);
                    int del = _bllUnit.delEAM_UNITByID(idlist);

                    X.Msg.Alert("提示", "添加失败!").Show();
                }

            }
            else
            {
                X.Msg.Alert("提示", "添加失败!").Show();
            }
        }
        protected void StoreOrganiz_ReadData(object sender, StoreReadDataEventArgs e)
        {
            // Without a department the handler shows an alert, writes a script that clears
            // window.opener and closes the window, and binds nothing.
            if (Department == "")
            {
                X.Msg.Alert("提示", "请选择组织机构！").Show();
                Response.Write("<script>window.opener=null;window.close();</script>");
                return;
            }
            // Binds a one-item list holding only the department itself, so the combo offers just
            // that organization.
            StoreOrganiz.DataSource = new List<WELVALIA_ORGANIZATION> { _bllOrganizaManage.GetOriganizationbyID(Department) };
            StoreOrganiz.DataBind();
        }

        protected void StoreOrganiz_Load(object sender, EventArgs e)
        {
            if (Department == "")
            {
                X.Msg.Alert("提示", "请选择组织机构！").Show();
                Response.Write("<script>window.opener=null;window.close();</script>");
                return;
            }
            List<WELVALIA_ORGANIZATION> lstModel = new List<WELVALIA_ORGANIZATION>();
            lstModel.Add(_bllOrganizaManage.GetOriganizationbyID(Department));
            StoreOrganiz.DataSource = lstModel;
            StoreOrganiz.DataBind();
        }

        /// <summary>
        /// Returns the given id followed by every descendant id that CreateTree finds; the given id
        /// is included even if no row matches it.
        /// </summary>
        private List<string> LoadOrganizaTree(string Organization_id)
        {
            //检索部门信息
            ALSAREL.Core.Bussiness.bllOrganizaManage _bllOrganizaManage = new ALSAREL.Core.Bussiness.bllOrganizaManage();
            DataTable dt = _bllOrganizaManage.GetOranizationPositonTree();
            List<string> list = new List<string>();
            list.Add(Organization_id);
            CreateTree(dt, list, Organization_id, 0);
            return list;
        }
        /// <summary>
        /// 加载Tree
        /// </summary>
        private void CreateTree(DataTable dt, List<string> list, string Organization_id, int intDepth)
        {
            // Selects the direct children by PARENT_ID. Single quotes are doubled so the id fits
            // inside the quoted DataTable.Select filter, and a null id is treated as empty.
            DataRow[] delFile = dt.Select("PARENT_ID='" + (Organization_id ?? "").Replace("'", "''") + "'"); intDepth++;
            foreach (DataRow dr in delFile)
            {
                Ext.Net.Node node = new Ext.Net.Node();   //节点类
                string PARENT_ID = dr["ORGANIZATION_ID"].ToString();
                string TargetViewName = dr["ORGANIZATION_NAME"].ToString();

                node.CustomAttributes.Add(new ConfigItem("ORGANIZATION_ID", dr["ORGANIZATION_ID"].ToString(), Ext.Net.ParameterMode.Value));
                node.CustomAttributes.Add(new ConfigItem("PARENT_ID", dr["PARENT_ID"].ToString(), Ext.Net.ParameterMode.Value));
                node.CustomAttributes.Add(new ConfigItem("ORGANIZATION_CODE", dr["ORGANIZATION_CODE"].ToString(), Ext.Net.ParameterMode.Value));
                node.CustomAttributes.Add(new ConfigItem("ORGANIZATION_NAME", dr["ORGANIZATION_NAME"].ToString(), Ext.Net.ParameterMode.Value));
                node.CustomAttributes.Add(new ConfigItem("ORGANIZATION_REMARK", dr["ORGANIZATION_REMARK"].ToString(), Ext.Net.ParameterMode.Value));
                node.CustomAttributes.Add(new ConfigItem("SEQ", dr["SEQ"].ToString(), Ext.Net.ParameterMode.Value));
                node.CustomAttributes.Add(new ConfigItem("TYPE", dr["TYPE"].ToString(), Ext.Net.ParameterMode.Value));
                node.CustomAttributes.Add(new ConfigItem("ENABLE", dr["ENABLE"].ToString(), Ext.Net.ParameterMode.Value));


                // Each child id is appended before its own children, giving a depth-first
                // pre-order list. Duplicates are not removed, and the PARENT_ID links must form a
                // tree, since a cycle would recurse without end.
                list.Add(PARENT_ID);
                DataRow[] delFiles = dt.Select("PARENT_ID='" + dr["ORGANIZATION_ID"].ToString().Replace("'", "''") + "'");

                // Leaves skip the recursive call, because recursing would only run a Select that
                // finds nothing.
                if (delFiles.Length == 0)//没有节点
                {
                    continue;
                }

                CreateTree(dt, list, dr["ORGANIZATION_ID"].ToString(), intDepth);


            }
        }
    }
}
