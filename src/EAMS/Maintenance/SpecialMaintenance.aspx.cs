/*
 * Code-behind for the special-maintenance unit page. On the first, non-Ajax request it fills the
 * department tree, and the unit store is then read for the current login user within the
 * department held in hdnDepartment. Selecting rows calls showSouthTpl, which fills the unit detail
 * fields and the device store and then reveals the detail template. Delete removes the selected
 * units by UNIT_ID. The two bll fields are created once per page instance and shared by all
 * handlers.
 */
using System;
using System.Linq;
using Ext.Net;
using ALSAREL.Core.Bussiness.EAMS;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Model;
using System.Data.SqlClient;
using System.Data.Common;
using System.Collections.Generic;
using System.Web.UI.WebControls;

namespace ALSAREL.Site.EAMS.Maintenance
{
    public partial class SpecialMaintenancePage : System.Web.UI.Page
    {
        //1 初始化内容
        bllUnit _bllUnit = new bllUnit();
        bllUserManage _bllUserManage = new bllUserManage();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Ext.Net.X.IsAjaxRequest)
            {
                // This is skipped on Ajax requests, so direct events don't rebuild the tree.
                InitDepartment();
            }
        }

        /// <summary>
        /// 读取机群信息
        /// </summary>
        protected void storeSpecialUnit_ReadData(object sender, StoreReadDataEventArgs e)
        {
            loadSpecialUnit(new PageBase.LoginUserInfo().UserID);
        }

        /// <summary>
        /// 读取机群数据信息
        /// </summary>
        public void loadSpecialUnit(string userID)
        {
            // Without a chosen department the store is left unbound and only an alert is shown.
            if (this.hdnDepartment.Text == "")
            {
                X.Msg.Alert("提示", "请选择组织机构").Show();
            }
            else
            {
                this.storeSpecialUnit.DataSource = this._bllUnit.getEAM_UNIT(userID, this.hdnDepartment.Text);
                this.storeSpecialUnit.DataBind();
            }
        }

        /// <summary>
        /// 选中节点时触发事件
        /// </summary>
        [DirectMethod]
        public void showSouthTpl(string values)
        {
            //在js中已经将 选中行 循环  C#只需要进行读取（值已经循环成一个string赋值给m_Values） 书写       lds.encode(records)
            Dictionary<string, string>[] dic = JSON.Deserialize<Dictionary<string, string>[]>(values);
            // An empty selection returns without touching the form.
            if (dic.Count() == 0)
            {
                return;
            }
            else
            {
                string UNIT_ID = "";//保存选中的Unit_ID

                // Only the last selected row's UNIT_ID survives the loop: with rows A and B
                // selected, B is shown.
                foreach (Dictionary<string, string> item in dic)
                {
                    UNIT_ID = item["UNIT_ID"].ToString();
                }
                //加载机群群组的信息
                this.SpecialUnitOne(UNIT_ID);
                // The detail fields are filled first, then the device grid, and the template is
                // unhidden only after both are bound.
                this.storeDeviceInfo.DataSource = _bllUnit.getDeviceInfobyUnitId(UNIT_ID);
                this.storeDeviceInfo.DataBind();
                this.tplSpecialMaintenance.Hidden = false;
            }
        }

        public void SpecialUnitOne(string UNIT_ID)
        {
            List<EAM_UNIT> lisUnit = _bllUnit.getEAM_UNITByID(UNIT_ID);
            // If several units share the ID, the fields end with the last one's values; an empty
            // list leaves them unchanged.
            foreach (EAM_UNIT item in lisUnit)
            {
                txtGroupID.Text = item.UNIT_ID;
                txtGroupName.Text = item.UNIT_NAME;
                txtSubsidiaryUnit.Text = item.SUBSIDIARY_UNIT;
                cbxPersonID.SetValue(item.PERSON_ID);
                txtCreateUser.Text = item.CREATE_USER;
                dtfCreateDate.Text = item.CREATE_DATE.ToString();
            }
        }

        protected void btnMachineGroupSave_Click(object sender, EventArgs e)
        {
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
        }

        //加载人员数据
        protected void storePerson_Load(object sender, EventArgs e)
        {
            // This runs the same query as storePerson_ReadData, so the initial load and later
            // reads show the same list.
            this.storePerson.DataSource = this._bllUserManage.GetAllUserManageofUser();
            this.storePerson.DataBind();
        }

        [Ext.Net.DirectMethod]//直接方法后，方法不需要Page.IsPostBack判断，且前台可以访问  
        public void Delete(string Values)
        {
            Dictionary<string, string>[] dic = JSON.Deserialize<Dictionary<string, string>[]>(Values);
            if (dic.Count() == 0)
            {
                return;
            }
            else
            {
                List<string> listID = new List<string>();
                // Each selected row must carry a UNIT_ID key; a missing key throws here, outside
                // the try, before any deletion.
                foreach (Dictionary<string, string> item in dic)
                {
                    string PID = item["UNIT_ID"];
                    listID.Add(PID);
                }
                try
                {   //批量删除项
                    // A count above zero is success; zero means nothing was deleted.
                    if (this._bllUnit.delEAM_UNITByID(listID) > 0)
                    {
                        X.Msg.Alert("提示", "删除成功！").Show();
                    }
                    else
                    {
                        X.Msg.Alert("提示", "删除失败！").Show();
                    }
                }
                catch (Exception)
                {
                    // Any exception from the delete produces this message, whatever its cause.
                    X.Msg.Alert("提示", "删除失败,该项有关联项！").Show();
                }
            }
        }

        /// <summary>
        /// 加载人员数据
        /// </summary>
        protected void storePerson_ReadData(object sender, StoreReadDataEventArgs e)
        {
            this.storePerson.DataSource = this._bllUserManage.GetAllUserManageofUser();
            this.storePerson.DataBind();
        }

        /// <summary>
        /// 加载组织结构
        /// </summary>
        private void InitDepartment()
        {
            bllDeviceClassification bllDeviceClassification = new bllDeviceClassification();
            // The business layer builds the department nodes under the tree panel's root.
            bllDeviceClassification.InitDepartmentTree(this.tpnlInstitution.Root);
        }
    }
}
