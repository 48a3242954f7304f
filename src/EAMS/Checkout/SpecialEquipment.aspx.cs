/*
 * Lists, adds, edits and deletes special equipment records. The first full load builds a
 * department tree and a special-type tree, whose selected nodes sreSpecial_ReadData uses as
 * filters. Save_Click resolves the chosen device number to a device record before writing, and on
 * add it stops if a record already exists. Dictionary stores feed the special type, security level
 * and inspection type select boxes; the inspection type list is keyed by the value in
 * hdnSpecialType.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Xml.Linq;
using System.Collections.Generic;
using ALSAREL.Core.Model;
using ALSAREL.Core.Model.EAMS;
using ALSAREL.Core.Bussiness.EAMS;
using Ext.Net;
using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Component.Tools.DotNetUI;

namespace ALSAREL.Site.EAMS.Checkout
{
    public partial class SpecialEquipment : System.Web.UI.Page
    {
        bllInspect _bllInspect = new bllInspect();

        protected void Page_Load(object sender, EventArgs e)
        {
            // Trees are built only on the first, non-Ajax request; store reads and direct events
            // arrive as Ajax.
            if (!Ext.Net.X.IsAjaxRequest)
            {
                InitDeptTree();

                InitSpecialTypeTree();
            }
        }

        protected void sreSpecial_ReadData(object sender, StoreReadDataEventArgs e)
        {
            string strDept = "";

            // With no selected department, strDept stays empty and that empty value is passed to
            // GetDeviceSpecial.
            if (tpnlDept.SelectedNodes != null)
            {
                if (tpnlDept.SelectedNodes.Count > 0)
                {
                    strDept = tpnlDept.SelectedNodes[0].Attributes["ORGANIZATION_ID"].ToString();
                }
            }
            List<EAM_DEVICE_SPECIAL_CUSTOM> specials = _bllInspect.GetDeviceSpecial(strDept);
            string specialType = "";
            // The type filter is applied in memory after the department query, using the CODE
            // attribute set in InitSpecialTypeTree.
            if (tpnlType.SelectedNodes != null)
            {
                if (tpnlType.SelectedNodes.Count > 0)
                {
                    specialType = tpnlType.SelectedNodes[0].Attributes["CODE"].ToString();
                }
            }
            // An empty type and the root code "100000" both keep every row. A leaf with CODE X
            // keeps only rows whose DEVICE_TYPE equals X.
            if (!string.IsNullOrEmpty(specialType) && specialType != "100000")
            {
                sreSpecial.DataSource = specials.Where(x => x.DEVICE_TYPE == specialType);
                sreSpecial.DataBind();
            }
            else
            {
                sreSpecial.DataSource = specials;
                sreSpecial.DataBind();
            }
        }


        protected void Save_Click(object sender, DirectEventArgs e)
        {
            // The client puts the detail form into hdnJson; department and device fields are then
            // overwritten from the select box and the device chooser.
            EAM_DEVICE_SPECIAL so = Ext.Net.JSON.Deserialize<EAM_DEVICE_SPECIAL>(this.hdnJson.Text);
            so.INSPECT_DEPT_ID = sbxInspectDept.SelectedItem.Value;
            so.INSPECT_DEPT_NAME = sbxInspectDept.SelectedItem.Text;
            so.DEVICE_NO = wucChooseDevice.Value;
            so.DEVICE_NAME = wucChooseDevice.Text;
            // The chooser yields a device number, which is looked up to get the device's P_ID. A
            // null result stops the save with a message.
            var device = _bllInspect.GetDeviceIdByNo(so.DEVICE_NO);
            if (device == null)
            {
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "请选择设备！");
                return;
            }
            so.DEVICE_ID = device.P_ID;
            #region 保存基本信息
            int flag;
            //新增
            if (string.IsNullOrEmpty(so.P_ID))
            {
                so.P_ID = CommonHelper.GetGuid;
                so.DEVICE_ID = device.P_ID;
                so.CREATE_DATE = DateTime.Now;
                so.CREATE_USER = new PageBase.LoginUserInfo().UserName;
                // On add, a non-null result from GetDeviceSpecialById for this device number
                // counts as already added, and the method returns with a notice instead of
                // inserting.
                if (_bllInspect.GetDeviceSpecialById(so.DEVICE_NO) == null)
                {
                    flag = _bllInspect.AddDeviceSpecial(so);
                    // After saving, the inspection cycle is pushed to all records of this device
                    // number; an empty cycle leaves them as they are.
                    if (so.INSPECTION_CYCLE != null) _bllInspect.UpdateDeviceSpecialInspectionCycleByDeviceNo(so.DEVICE_NO, int.Parse(so.INSPECTION_CYCLE.ToString()));
                }
                else
                {
                    ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "<font color='green'>该设备已添加！</font>");
                    return;
                }
            }
            else
            {
                so.DEVICE_ID = device.P_ID;
                // The edit path sets only the modify stamps; the creation fields keep whatever the
                // JSON carried.
                so.MODIFY_DATE = DateTime.Now;
                so.MODIFY_USER = new PageBase.LoginUserInfo().UserName;
                flag = _bllInspect.UpdateDeviceSpecial(so);
                // The cycle goes through its string form into int.Parse, so a non-integer value
                // throws after UpdateDeviceSpecial has already run.
                if (so.INSPECTION_CYCLE != null) _bllInspect.UpdateDeviceSpecialInspectionCycleByDeviceNo(so.DEVICE_NO, int.Parse(so.INSPECTION_CYCLE.ToString()));
            }
            #endregion
            #region 返回信息
            // The outcome is judged by the add or update return alone; -1 means failure.
            if (flag != -1)
            {
                gpnlSpecial.GetStore().Reload();
                winDetail.Hide();
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "<font color='green'>保存成功！</font>");
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "<font color='red'>保存失败！</font>");
            }
            #endregion
        }

        [DirectMethod]
        public void SetDevice(string deviceId)
        {
            wucChooseDevice.SetDeviceById(deviceId);
        }

        /// <summary>
        /// 初始化部门树
        /// </summary>
        public void InitDeptTree()
        {
            ALSAREL.Core.Bussiness.bllOrganizaManage objBLL = new ALSAREL.Core.Bussiness.bllOrganizaManage();
            objBLL.InitTree(tpnlDept.Root);
        }

        /// <summary>
        /// 初始化特种设备类型树
        /// </summary>
        public void InitSpecialTypeTree()
        {
            ALSAREL.Core.Bussiness.WELVALIA.bllDictionary bllDictionary = new ALSAREL.Core.Bussiness.WELVALIA.bllDictionary();

            // This empty table is replaced by the dictionary result on the next line.
            DataTable dt = new DataTable();

            dt = bllDictionary.GetDictionary("EAM_SPECIAL", "SPECIAL_TYPE");

            Ext.Net.NodeCollection nodesRoot = tpnlType.Root;

            // A fixed root node with CODE "100000" comes first, and sreSpecial_ReadData treats
            // that code as all types.
            Ext.Net.Node node0 = new Ext.Net.Node();    // (1)创建树节点
            node0.NodeID = "100000";
            node0.Text = "分类";
            node0.Icon = Icon.Application; // (12)设置节点图标
            node0.Expanded = true;

            // These attributes travel with the node to the client, so a selected node carries the
            // CODE that sreSpecial_ReadData reads back.
            node0.CustomAttributes.Add(new ConfigItem("CODE", "100000", ParameterMode.Value));
            node0.CustomAttributes.Add(new ConfigItem("NAME", "100000", ParameterMode.Value));
            node0.CustomAttributes.Add(new ConfigItem("SEQ_NO", "", ParameterMode.Value));

            nodesRoot.Add(node0);   // (15)添加节点

            // Each dictionary row becomes a leaf under the root, with CODE, NAME and SEQ_NO copied
            // into attributes. A table without any of these columns throws.
            foreach (DataRow dr in dt.Rows)
            {
                Ext.Net.Node nodeTreeView1 = new Ext.Net.Node();    // (1)创建树节点
                nodeTreeView1.NodeID = dr["CODE"].ToString();
                nodeTreeView1.Text = dr["NAME"].ToString();

                nodeTreeView1.CustomAttributes.Add(new ConfigItem("CODE", dr["CODE"].ToString(), ParameterMode.Value));
                nodeTreeView1.CustomAttributes.Add(new ConfigItem("NAME", dr["NAME"].ToString(), ParameterMode.Value));
                nodeTreeView1.CustomAttributes.Add(new ConfigItem("SEQ_NO", dr["SEQ_NO"].ToString(), ParameterMode.Value));

                nodeTreeView1.Leaf = true;

                node0.Children.Add(nodeTreeView1);  // (16)向父节点添加节点
            }
        }

        /// <summary>
        /// 删除所选特种设备
        /// </summary>
        /// <param name="json"></param>
        [DirectMethod()]
        public void DeleteClick(string json)
        {
            // The selected rows arrive as field-name maps, and each must carry P_ID. All ids go to
            // one DeleteDeviceSpecial call, where a positive return counts as success.
            Dictionary<string, string>[] datas = JSON.Deserialize<Dictionary<string, string>[]>(json);
            if (datas.Count() == 0)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "请至少选择一条数据");
                return;
            }
            else
            {
                bool flag = false;
                List<string> lstId = new List<string>();
                foreach (Dictionary<string, string> key in datas)
                {
                    string id = key["P_ID"];
                    lstId.Add(id);
                }
                flag = _bllInspect.DeleteDeviceSpecial(lstId) > 0 ? true : false;

                if (flag)
                {
                    gpnlSpecial.GetStore().Reload();
                    ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "<font color='green'>删除成功！</font>");
                }
                else
                {
                    ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "<font color='red'>删除失败！</font>");
                }
            }

        }

        protected void RowSelect(object sender, DirectEventArgs e)
        {

        }

        /// <summary>
        /// 初始化检定发放单位
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void InitInspectDept(object sender, StoreReadDataEventArgs e)
        {
            // Fills the department select box whose selected item Save_Click copies into the
            // record.
            List<EAM_INSPECT_DEPT> depts = _bllInspect.GetInspectDept();
            Ext.Net.Store moduleStore = sbxInspectDept.GetStore();
            moduleStore.DataSource = depts;
            moduleStore.DataBind();
        }

        protected void sreInspectType_ReadData(object sender, StoreReadDataEventArgs e)
        {
            // hdnSpecialType names the dictionary key for the inspection types; when it is empty,
            // no data is bound on this read.
            if (!string.IsNullOrEmpty(this.hdnSpecialType.Text))
            {
                ALSAREL.Core.Bussiness.WELVALIA.bllDictionary bllDictionary = new ALSAREL.Core.Bussiness.WELVALIA.bllDictionary();
                sreInspectType.DataSource = bllDictionary.GetDictionary("EAM_SPECIAL", this.hdnSpecialType.Text);
                sreInspectType.DataBind();
            }
        }

        protected void sreSpecialType_ReadData(object sender, StoreReadDataEventArgs e)
        {
            ALSAREL.Core.Bussiness.WELVALIA.bllDictionary bllDictionary = new ALSAREL.Core.Bussiness.WELVALIA.bllDictionary();
            // Same dictionary source as the type tree, used here for the special type select box.
            sreSpecialType.DataSource = bllDictionary.GetDictionary("EAM_SPECIAL", "SPECIAL_TYPE");
            sreSpecialType.DataBind();
        }

        protected void sreSecurityLevel_ReadData(object sender, StoreReadDataEventArgs e)
        {
            ALSAREL.Core.Bussiness.WELVALIA.bllDictionary bllDictionary = new ALSAREL.Core.Bussiness.WELVALIA.bllDictionary();
            // Security levels come from the dictionary entries under EAM_SPECIAL / SECURITY_LEVEL.
            sreSecurityLevel.DataSource = bllDictionary.GetDictionary("EAM_SPECIAL", "SECURITY_LEVEL");
            sreSecurityLevel.DataBind();
        }
    }
}
