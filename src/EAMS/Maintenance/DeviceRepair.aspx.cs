/*
 * Code-behind for a repair-record page. On the first full request it fills a department tree and a
 * device-classification tree, and the repair grid's store reads its rows filtered by the first
 * selected node of each tree. Saving a repair combines the JSON in hdnJson with the device picked
 * in wucChooseDevice and the current user. Repair costs are added or deleted against the repair id
 * held in hdnRepairId. Every write treats a business-layer result of -1 as failure, shows a notify
 * box, and on success reloads the affected grid stores.
 */
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.EAMS;
using ALSAREL.Core.Model;
using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Component.Tools.DotNetUI;
using Ext.Net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ALSAREL.Site.EAMS.Maintenance
{
    public partial class DeviceRepair : PageBase
    {
        /// <summary>
        /// There is one business-layer instance per page object, and every handler below goes
        /// through it. ASP.NET builds a new page for each request, so this instance is never shared
        /// between requests.
        /// </summary>
        bllRepair _bllRepair = new bllRepair();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Trees are built only on a full page request. Ext.Net DirectEvents and DirectMethods
            // arrive as Ajax requests and skip this block, so store reads and button clicks do not
            // rebuild the trees.
            if (!X.IsAjaxRequest)
            {
                this.InitDept();
                this.InitDeviceType();
            }
        }
        protected void RowSelect(object sender, DirectEventArgs e)
        {

        }

        #region 保存
        protected void Save_Click(object sender, DirectEventArgs e)
        {
            // hdnJson carries the form values serialized on the client, but the device id and name
            // are taken from the chooser control instead. The creation stamp is set on every save
            // and records the user id, while the cost handler records the user name.
            ALSAREL.Core.Model.EAM_REPAIR_RECORD model = JSON.Deserialize<ALSAREL.Core.Model.EAM_REPAIR_RECORD>(this.hdnJson.Text);
            model.DEVICE_ID = this.wucChooseDevice.Value;
            model.DEVICE_NAME = this.wucChooseDevice.Text;
            model.CREATE_DATE = DateTime.Now;
            model.CREATE_USER = new LoginUserInfo().UserID;

            // Only -1 is read as failure; the window is hidden and the repair grid reloaded only
            // on the other branch.
            if (_bllRepair.SaveDeviceRepair(model) != -1)
            {
                this.winDetail.Hide();
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("成功", "<font color='green'>保存成功！</font>");
                this.gpnlDeviceRepair.GetStore().Reload();
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("失败", "<font color='red'>保存失败！</font>");
            }
        }
        #endregion


        #region 维修记录
        protected void sreDeviceRepair_ReadData(object sender, StoreReadDataEventArgs e)
        {
            //获取设备名称类型
            string typeId = "";
            // Both filters stay as empty strings when their tree has no selection. Only the first
            // selected node counts: SORT_ID is read from the type tree and ORGANIZATION_ID from
            // the department tree, and the pair goes to GetDeviceRepair.
            if (this.tpnlDeviceType.SelectedNodes != null)
            {
                if (this.tpnlDeviceType.SelectedNodes.Count > 0)
                {
                    typeId = this.tpnlDeviceType.SelectedNodes[0].Attributes["SORT_ID"].ToString();
                }
            }
            string orgId = "";
            if (this.tpnlDept.SelectedNodes != null)
            {
                if (this.tpnlDept.SelectedNodes.Count > 0)
                {
                    orgId = this.tpnlDept.SelectedNodes[0].Attributes["ORGANIZATION_ID"].ToString();
                }
            }
            this.sreDeviceRepair.DataSource = this._bllRepair.GetDeviceRepair(typeId, orgId);
            this.sreDeviceRepair.DataBind();
        }

        protected void sreCost_ReadData(object sender, StoreReadDataEventArgs e)
        {
            // Costs are loaded only after a repair id has been stored in hdnRepairId; otherwise
            // the cost store is left unbound.
            if (this.hdnRepairId.Value != null)
            {
                this.sreCost.DataSource = this._bllRepair.GetRepairCostById(this.hdnRepairId.Value.ToString());
                this.sreCost.DataBind();
            }
        }
        protected void btnSaveCost_Event(object sender, DirectEventArgs e)
        {
            // A cost is recorded only while a repair id is held. The new row gets a fresh GUID and
            // is linked to that repair through REPAIR_ID.
            if (!String.IsNullOrEmpty(this.hdnRepairId.Value.ToString()))
            {
                ALSAREL.Core.Model.EAM_REPAIR_COST model = new EAM_REPAIR_COST();
                model.COST_ID = CommonHelper.GetGuid;
                model.COST_NAME = this.tfdCostName.Text;
                // COST_NUM stays unset when the number field is empty.
                if (!String.IsNullOrEmpty(this.tfdCostNum.Text.ToString()))
                    model.COST_NUM = decimal.Parse(this.tfdCostNum.Text.ToString());
                string remark = this.tfdCostRemark.Text;
                //处理可能出现的“,”
                if (remark.StartsWith(","))
                {
                    remark = remark.Split(',')[1];
                }
                model.REMARK = remark;
                model.REPAIR_ID = this.hdnRepairId.Value.ToString();
                model.CREATE_DATE = DateTime.Now;
                model.CREATE_USER = new LoginUserInfo().UserName;
                if (_bllRepair.InsertRepairCost(model) != -1)
                {
                    ShowMsgHelper.ShowMessageBoxNotifyNoResult("成功", "<font color='green'>保存成功！</font>");
                    this.gpnlCost.GetStore().Reload();
                    this.gpnlDeviceRepair.GetStore().Reload();
                }
                else
                {
                    ShowMsgHelper.ShowMessageBoxNotifyNoResult("失败", "<font color='red'>保存失败！</font>");
                }
            }
        }
        [DirectMethod]
        public void DeleteCost(string costId)
        {
            // The cost row is removed by its id, and on success both the cost grid and the repair
            // grid are reloaded.
            if (_bllRepair.DeleteRepairCost(costId) != -1)
            {
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("成功", "<font color='green'>删除成功！</font>");
                this.gpnlCost.GetStore().Reload();
                this.gpnlDeviceRepair.GetStore().Reload();
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("失败", "<font color='red'>删除失败！</font>");
            }
        }
        #endregion

        [DirectMethod]
        public void DeleteRepair(string json)
        {
            // json is an array of selected grid rows, each a field-name-to-value map that must
            // hold REPAIR_ID. An empty array only raises an alert and deletes nothing.
            var paras = JSON.Deserialize<Dictionary<string, string>[]>(json);
            if (paras.Count() == 0)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "请至少选择一条需要保存的数据");
            }
            else
            {
                bool OperateResult = false;
                // Each selected id is deleted with its own business-layer call, and a result above
                // zero is read as success.
                foreach (var item in paras)
                {
                    string id = item["REPAIR_ID"];
                    OperateResult = this._bllRepair.DeleteDeviceRepair(id) > 0;
                }
                if (OperateResult)
                {
                    this.gpnlDeviceRepair.GetStore().Reload();
                    ShowMsgHelper.ShowMessageBoxNotifyNoResult("成功", "<font color='green'>删除成功！</font>");
                }
                else
                {
                    ShowMsgHelper.ShowMessageBoxNotifyNoResult("失败", "<font color='red'>删除失败！</font>");
                }
            }
        }

        #region 列表双击编辑
        [DirectMethod]
        public void EditDeviceRepair(string id)
        {
            // Loads the device with this id into wucChooseDevice so that the detail form shows it.
            this.wucChooseDevice.SetDeviceById(id);
        }
        #endregion

        #region 部门树
        public void InitDept()
        {
            // The organization business class fills the tree's root node collection directly; the
            // classification tree below is filled the same way.
            bllOrganizaManage allOraganiza = new bllOrganizaManage();
            allOraganiza.InitTree(this.tpnlDept.Root);
        }
        #endregion

        #region 分类树
        public void InitDeviceType()
        {
            bllDeviceClassification classification = new bllDeviceClassification();
            classification.InitDeviceClassificationTree(this.tpnlDeviceType.Root);
        }
        #endregion
    }
}
