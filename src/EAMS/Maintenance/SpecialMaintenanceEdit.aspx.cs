/*
 * Edits an existing unit and replaces its device links. On first request Page_Load fills the form
 * from the UNIT_ID and Department query values, and the device store preselects the unit's current
 * devices. The btnSave direct method updates the unit, deletes all existing links, then inserts
 * one link per checked row that the client sends as JSON. Department is kept in a Hidden control,
 * so its value comes back on later requests for the person and organization stores. The person
 * list uses a recursive organization walk, and the organization combo lists every organization
 * that shares the department's parent.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Ext.Net;
using ALSAREL.Core.Model;
using ALSAREL.Component.Tools.DotNetCode;
namespace ALSAREL.Site.EAMS.Maintenance
{
    public partial class SpecialMaintenanceEditPage : System.Web.UI.Page
    {
        /// <summary>
        /// Per-request buffer of link ids to delete. It starts empty on each request because the
        /// page object is rebuilt, and it is cleared after a delete that reports affected rows.
        /// </summary>
        List<string> loadUnitDevice = new List<string>();//保存load机组设备

        //实例化EAM_UNIT 业务处理类
        private ALSAREL.Core.Bussiness.EAMS.bllUnit _bllUnit = new ALSAREL.Core.Bussiness.EAMS.bllUnit();

        //实例化EIP_USER_INFO 业务处理类
        private ALSAREL.Core.Bussiness.bllUserManage _bllUserManage = new ALSAREL.Core.Bussiness.bllUserManage(); 

        ALSAREL.Core.Bussiness.EAMS.bllDevice _bllDevice = new ALSAREL.Core.Bussiness.EAMS.bllDevice();

        //实例化EIP_POST 业务处理类
        private ALSAREL.Core.Bussiness.WELVALIA.bllPost _bllPost = new ALSAREL.Core.Bussiness.WELVALIA.bllPost();

        //实例化部门添加业务处理类
        private ALSAREL.Core.Bussiness.bllOrganizaManage _bllOrganizaManage = new ALSAREL.Core.Bussiness.bllOrganizaManage();
        protected void Page_Load(object sender, EventArgs e)
        {
            
            // Only the first GET reads the query string. Both UNIT_ID and Department must be
            // present, since ToString on a missing value throws NullReferenceException.
            if (!IsPostBack)
            {
                //获取UNIT_ID
                txtUnitID.Text = Request.QueryString["UNIT_ID"].ToString();

                Department.Text = Request.QueryString["Department"].ToString();
                loadEditPageInfo(txtUnitID.Text);  //加载编辑页面信息
            }
        }

        /// <summary>
        /// Called from the client with values, a JSON array of objects that each carry a P_ID key
        /// for a checked device.
        /// </summary>
        [DirectMethod]
        public void btnSave(string values)
        {

            if (txtUnitID.Text == "")
            {
                X.Msg.Alert("提示", "机组编码不能为空!").Show();
                return;
            }
            if (cbxSubsidiaryUnit.SelectedItem.Value == "" || cbxSubsidiaryUnit.SelectedItem.Text == "")
            {
                X.Msg.Alert("提示", "所属单位不能为空!").Show();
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
            unitObj.UNIT_STATE = Convert.ToInt32(cbxUnitState.SelectedItem.Value);
         
            unitObj.SUBSIDIARY_UNIT = cbxSubsidiaryUnit.SelectedItem.Value;
            unitObj.PERSON_ID = cbxPersonID.SelectedItem.Value;
            unitObj.PERSON_NAME = cbxPersonID.SelectedItem.Text;

            // The update runs first, and links are replaced only if it succeeds, so a failed
            // update leaves the old links untouched.
            if (_bllUnit.updateEAM_UNIT(unitObj) > 0)
            {
                try
                {

                    // Collects the value at column index 38 of each row returned for the unit and
                    // passes that list to the link delete. An exception here aborts the save after
                    // the unit update has already been written.
                    DataTable dt = _bllUnit.getDeviceInfobyUnitId(txtUnitID.Text);
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        loadUnitDevice.Add(dt.Rows[i][38].ToString());
                    }
                    //删除EAM_UNIT_DEVICE
                    if (_bllUnit.delEAM_UNIT_DEVICEByID(loadUnitDevice) > 0)
                    {

                        loadUnitDevice.Clear();
                    }
                }
                catch (Exception)
                {
                    X.Msg.Alert("提示", "保存失败!").Show();
                    return;
                }
                //循环响应多选事件
                List<EAM_UNIT_DEVICE> lstUnitDevice = new List<EAM_UNIT_DEVICE>();
                // The rows are read after the old links are deleted, so an empty array leaves the
                // unit with no devices and only shows an alert.
                var checkRows = Ext.Net.JSON.Deserialize<Dictionary<string, string>[]>(values);

                if (checkRows.Count() == 0)
                    X.Msg.Alert("提示", "机组设备未配置设备!").Show();
                else
                {
                    List<string> list = new List<string>();;
                    foreach (Dictionary<string, string> row in checkRows)
                    {
                        EAM_UNIT_DEVICE unitDeviceObj = new EAM_UNIT_DEVICE();
                        unitDeviceObj.P_ID = CommonHelper.GetGuid;
                        unitDeviceObj.UNIT_ID = txtUnitID.Text;
                        // row["P_ID"] throws KeyNotFoundException if a row object lacks that key.
                        unitDeviceObj.DEVICE_ID = row["P_ID"];
                        lstUnitDevice.Add(unitDeviceObj);
                    }
                    if (_bllUnit.addEAM_UNIT_DEVICE(lstUnitDevice) > 0)
                    {
                        X.Msg.Alert("提示", "添加成功!").Show();
                        // Reloading the grid store requests its data again through
                        // storeDeviceInfo_ReadData, which reselects the devices now linked.
                        gplUnit.GetStore().Reload();
                       
                        
                    }
                    else
                    {
                        X.Msg.Alert("提示", "添加机组设备失败!").Show();
                    }

                }




            }
            else
            {
                X.Msg.Alert("提示", "添加失败!").Show();
            }
        }

       
        /// <summary>
        /// Binds the full ledger, then marks as selected the rows whose record id equals column 0
        /// of each row returned for this unit, so the grid opens with the current devices checked.
        /// </summary>
        protected void storeDeviceInfo_Load(object sender, EventArgs e)
        {
            storeDeviceInfo.DataSource = _bllDevice.GetDeviceLedger();
            storeDeviceInfo.DataBind();

            //select grid
            RowSelectionModel sm = this.gplUnit.SelectionModel.Primary as RowSelectionModel;
            DataTable dt = _bllUnit.getDeviceInfobyUnitId(txtUnitID.Text);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                sm.SelectedRows.Add(new Ext.Net.SelectedRow(dt.Rows[i][0].ToString()));
            }
        }
        protected void storeDeviceInfo_ReadData(object sender, StoreReadDataEventArgs e)
        {
            storeDeviceInfo.DataSource = _bllDevice.GetDeviceLedger();
            storeDeviceInfo.DataBind();

            //select grid
            RowSelectionModel sm = this.gplUnit.SelectionModel.Primary as RowSelectionModel;
            DataTable dt = _bllUnit.getDeviceInfobyUnitId(txtUnitID.Text);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                sm.SelectedRows.Add(new Ext.Net.SelectedRow(dt.Rows[i][0].ToString()));
            }
        }
        private void loadEditPageInfo(string UnitID)
        {
            // Copies each matching unit into the form. With several matches the last one wins;
            // with none, the form keeps only the UNIT_ID taken from the query string.
            foreach (EAM_UNIT info in _bllUnit.getEAM_UNITByID(UnitID))
            {
                txtUnitID.Text = info.UNIT_ID;
                // UNIT_ID is the key used for the update and for replacing links, so the field is
                // locked.
                txtUnitID.ReadOnly = true;
                txtUnitName.Text = info.UNIT_NAME;
           
                cbxSubsidiaryUnit.SetValue(info.SUBSIDIARY_UNIT);
                cbxUnitState.SelectedItem.Value = info.UNIT_STATE.ToString();
                cbxPersonID.SetValue(info.PERSON_ID);
            }
       
        }

        //岗位确定施工负责人
        protected void storePerson_Load(object sender, EventArgs e)
        {
            // Department.Text comes from the Hidden control, so it still holds the query value on
            // postbacks. The list is the department plus all organizations under it; for example,
            // A with child B and grandchild C gives [A, B, C].
            List<string> list = LoadOrganizaTree(Department.Text);
            storePerson.DataSource = _bllPost.GetWELVALIA_USER_POSITION_ByPOSITIONID(list);
            storePerson.DataBind();
        }

        protected void storePerson_ReadData(object sender, StoreReadDataEventArgs e)
        {
            List<string> list = LoadOrganizaTree(Department.Text);
            storePerson.DataSource = _bllPost.GetWELVALIA_USER_POSITION_ByPOSITIONID(list);
            storePerson.DataBind();

        }
        protected void StoreOrganiz_ReadData(object sender, StoreReadDataEventArgs e)
        {
            // Lists the organizations whose parent equals the department's parent, which includes
            // the department itself.
            StoreOrganiz.DataSource = _bllOrganizaManage.GetOriganizationbyParentID(GetOrganizaParent(Department.Text));
            StoreOrganiz.DataBind();
        }

        protected void StoreOrganiz_Load(object sender, EventArgs e)
        {
            StoreOrganiz.DataSource = _bllOrganizaManage.GetOriganizationbyParentID(GetOrganizaParent(Department.Text));
            StoreOrganiz.DataBind();
        }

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
            // Single quotes are doubled so the id fits the quoted DataTable.Select filter, and a
            // null id is treated as empty.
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


                // Pre-order append, so an id comes before its children's ids. The PARENT_ID links
                // must have no cycle, or the recursion never ends.
                list.Add(PARENT_ID);
                DataRow[] delFiles = dt.Select("PARENT_ID='" + dr["ORGANIZATION_ID"].ToString().Replace("'", "''") + "'");

                if (delFiles.Length == 0)//没有节点
                {
                    continue;
                }

                CreateTree(dt, list, dr["ORGANIZATION_ID"].ToString(), intDepth);


            }
        }


        /// <param name="Department">登入者单位</param>
        public string  GetOrganizaParent(string Department)
        {
           // If the lookup returns null, reading PARENT_ID throws NullReferenceException.
           ALSAREL.Core.Model.WELVALIA_ORGANIZATION model= _bllOrganizaManage.GetOriganizationbyID(Department);
            return model.PARENT_ID.ToString();
        }
    }
}
