/*
 * Code-behind for a yearly plan page, with planType fixed at "1" for every plan it reads and
 * writes. A first full request builds a year tree, the year and plan-category combo boxes, and two
 * organization trees; later Ajax store reads and DirectMethods reuse these. Plans are filtered by
 * the year in hdnYear and the first selected institution node, and plan details are loaded for the
 * plan id in hdnPlanId. Saves insert a row when its JSON has no id and update it otherwise.
 * Deletes gather the ids of the selected rows into a single business-layer call.
 */
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.EAMS;
using ALSAREL.Core.Model;
using ALSAREL.Core.Model.EAMS;
using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Component.Tools.DotNetUI;
using Ext.Net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ALSAREL.Site.EAMS.Plan
{
    public partial class PlanYear : System.Web.UI.Page
    {
        bllPlan _bllPlan = new bllPlan();

        /// <summary>
        /// This plan type is passed to GetPlan and stamped on every plan saved here.
        /// </summary>
        public string planType = "1";
        protected void Page_Load(object sender, EventArgs e)
        {
            // This block runs only on a full request; Ext.Net Ajax calls skip it, so the trees and
            // combo boxes are not rebuilt on each grid read.
            if (!X.IsAjaxRequest)
            {
                this.BindYearTree(this.tpnlYear.Root);
                this.BindComboBoxYear();
                this.BindComboBoxPlanType();

                this.InitDeptTree();
            }
        }
        protected void RowSelect(object sender, DirectEventArgs e)
        {
        }

        #region 年份
        /// <summary>
        /// Rebuilds the tree from scratch. The collection is cleared, then one expanded root with
        /// NodeID "100000" is added, and each year from GetAllYear becomes a child of that root,
        /// using the year string as both id and text.
        /// </summary>
        public void BindYearTree(NodeCollection nodes)
        {
            if (nodes == null)
                nodes = new NodeCollection();
            Node allNode = new Node();
            allNode.NodeID = "100000";
            allNode.Text = "所有";
            allNode.Icon = Icon.House;
            allNode.Expanded = true;
            nodes.Clear();
            nodes.Add(allNode);
            List<int> result = this._bllPlan.GetAllYear();
            foreach (var year in result)
            {
                Node node = new Node();
                node.NodeID = year.ToString();
                node.Text = year.ToString();
                node.Expanded = true;
                node.Icon = Icon.House;
                allNode.Children.Add(node);
            }
        }

        #endregion

        #region 删除
        [DirectMethod]
        public void DeletePlan(string json)
        {
            // Each selected row must carry PLAN_ID. All the ids go to DeletePlan in one call, and
            // any count above zero is taken as success.
            var paras = JSON.Deserialize<Dictionary<string, string>[]>(json);
            if (paras.Count() == 0)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "请至少选择一条数据");
            }
            else
            {
                bool OperateResult = false;
                List<string> ids = new List<string>();
                foreach (var item in paras)
                {
                    string id = item["PLAN_ID"];
                    ids.Add(id);
                }
                OperateResult = this._bllPlan.DeletePlan(ids) > 0;
                if (OperateResult)
                {
                    this.gpnlPlan.GetStore().Reload();
                    ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "<font color='green'>删除成功！</font>");
                }
                else
                {
                    ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "<font color='red'>删除失败！</font>");
                }
            }
        }

        [DirectMethod]
        public void DeletePlanDetail(string json)
        {
            // Each row carries P_ID, PLAN_RESOURCE and FAULT_ID. The details are first deleted
            // together by their P_ID values.
            var paras = JSON.Deserialize<Dictionary<string, string>[]>(json);
            if (paras.Count() == 0)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "请至少选择一条数据");
            }
            else
            {
                bool OperateResult = false;
                List<string> ids = new List<string>();
                foreach (var item in paras)
                {
                    string id = item["P_ID"];
                    ids.Add(id);
                }
                OperateResult = this._bllPlan.DeletePlanDetail(ids) > 0;
                if (OperateResult)
                {
                    // Only after a successful delete does this loop run: each removed row whose
                    // PLAN_RESOURCE is "3" has UpdatOverhaulFlag called with its FAULT_ID and 0.
                    // Both grids are then reloaded, because the plan grid is refreshed too.
                    foreach (var item in paras)
                    {
                        string planResource = item["PLAN_RESOURCE"];
                        string faultId = item["FAULT_ID"];
                        if (planResource == "3")
                            _bllPlan.UpdatOverhaulFlag(faultId, 0);
                    }
                    this.gpnlPlan.GetStore().Reload();
                    this.gpnlPlanDetail.GetStore().Reload();
                    ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "<font color='green'>删除成功！</font>");
                }
                else
                {
                    ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "<font color='red'>删除失败！</font>");
                }
            }
        }
        #endregion

        #region 保存
        protected void Save_Click(object sender, DirectEventArgs e)
        {
            // The plan date is always January 1 of the year chosen in cbxYear, so a value "Y" is
            // parsed from "Y-01-01". The plan type comes from planType, not from the posted JSON.
            ALSAREL.Core.Model.EAM_PLAN model = JSON.Deserialize<ALSAREL.Core.Model.EAM_PLAN>(this.hdnJson.Text);
            model.PLAN_DATE = DateTime.Parse(this.cbxYear.SelectedItem.Value + "-01-01");
            model.PLAN_TYPE = this.planType;
            int count;
            // An empty PLAN_ID marks a new plan, which gets a GUID and creation stamps and is
            // inserted. Otherwise only the modify stamps are set and the row is updated. A result
            // of -1 from either call is failure.
            if (string.IsNullOrEmpty(model.PLAN_ID))
            {
                model.PLAN_ID = CommonHelper.GetGuid;
                model.CREATE_DATE = DateTime.Now;
                model.CREATE_USER = new PageBase.LoginUserInfo().UserName;

                count = _bllPlan.AddPlan(model);
            }
            else
            {
                model.MODIFY_DATE = DateTime.Now;
                model.MODIFY_USER = new PageBase.LoginUserInfo().UserName;
                count = _bllPlan.UpdatePlan(model);
            }
            if (count != -1)
            {
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "<font color='green'>保存成功！</font>");
                this.gpnlPlan.GetStore().Reload();
                winPlan.Hide();
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "<font color='red'>保存失败！</font>");
            }
        }
        protected void SaveDetail_Click(object sender, DirectEventArgs e)
        {
            ALSAREL.Core.Model.EAM_PLAN_DETAIL model = JSON.Deserialize<ALSAREL.Core.Model.EAM_PLAN_DETAIL>(this.hdnJsonDetail.Text);
            // PLAN_RESOURCE is forced to "0" only for new details. This test must run before P_ID
            // is filled in below; after that, the detail would no longer count as new here.
            if (string.IsNullOrEmpty(model.P_ID))
                model.PLAN_RESOURCE = "0";
            model.DEVICE_ID = this.wucChooseDevice.Value;
            model.DEVICE_NAME = this.wucChooseDevice.Text;
            // The device and category come from the chooser and the category combo box and
            // override any values in the JSON.
            model.SORT_ID = this.cbxPlanDetailType.SelectedItem.Value;
            int count;
            if (string.IsNullOrEmpty(model.P_ID))
            {
                model.P_ID = CommonHelper.GetGuid;
                model.CREATE_DATE = DateTime.Now;
                model.CREATE_USER = new PageBase.LoginUserInfo().UserName;
                model.STATUS = 0;
                // New details start with STATUS 0 and are tied to the plan in hdnPlanId through
                // the extra argument to AddPlanDetail.
                count = _bllPlan.AddPlanDetail(model, this.hdnPlanId.Value.ToString());
            }
            else
            {
                model.MODIFY_DATE = DateTime.Now;
                model.MODIFY_USER = new PageBase.LoginUserInfo().UserName;
                count = _bllPlan.UpdatePlanDetail(model);
            }
            if (count != -1)
            {
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "<font color='green'>保存成功！</font>");
                this.gpnlPlan.GetStore().Reload();
                this.gpnlPlanDetail.GetStore().Reload();
                winPlanDetail.Hide();
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "<font color='red'>保存失败！</font>");
            }
        }
        #endregion
        protected void srePlan_ReadData(object sender, StoreReadDataEventArgs e)
        {
            // hdnYear is passed as it stands. Together with planType and the first selected
            // institution's ORGANIZATION_ID (empty when nothing is selected), it filters GetPlan.
            string year = this.hdnYear.Value.ToString();
            string orgId = "";
            if (this.tpnlInstitution.SelectedNodes != null)
            {
                if (this.tpnlInstitution.SelectedNodes.Count > 0)
                {
                    orgId = this.tpnlInstitution.SelectedNodes[0].Attributes["ORGANIZATION_ID"].ToString();
                }
            }
            List<EAM_PLAN_CUSTOM> result = this._bllPlan.GetPlan(this.planType, year, orgId);
            this.srePlan.DataSource = result;
            this.srePlan.DataBind();
        }
        protected void srePlanDetail_ReadData(object sender, StoreReadDataEventArgs e)
        {
            // Details load only when a plan id is stored; an empty id leaves the store unbound.
            if (!String.IsNullOrEmpty(this.hdnPlanId.Value.ToString()))
            {
                List<EAM_PLAN_DETAIL_CUSTOM> result = this._bllPlan.GetPlanDetail(this.hdnPlanId.Value.ToString());
                this.srePlanDetail.DataSource = result;
                this.srePlanDetail.DataBind();
            }
        }
        protected void sreYear_ReadData(object sender, StoreReadDataEventArgs e)
        {
            this.BindComboBoxYear();
        }
        /// <summary>
        /// 绑定年度计划下拉框
        /// </summary>
        public void BindComboBoxYear()
        {
            // Offers five years centred on the current one. With current year Y, the entries are
            // Y-2 through Y+2, with text and value alike, and index 2 preselects Y. The store read
            // handler calls this again, so the list is recomputed on every read.
            List<object> result = new List<object>();
            int startYear = DateTime.Now.Year - 2;
            for (int i = 0; i < 5; i++)
            {
                result.Add(new
                {
                    Text = (startYear + i).ToString(),
                    Value = (startYear + i).ToString()
                });
            }
            this.sreYear.DataSource = result;
            this.sreYear.DataBind();
            this.cbxYear.SelectedItem.Index = 2;
        }
        protected void srePlanType_ReadData(object sender, StoreReadDataEventArgs e)
        {
            this.BindComboBoxPlanType();
        }

        #region 绑定计划类别
        public void BindComboBoxPlanType()
        {
            // Categories come from GetAllPlanType and the first one is preselected. The store read
            // handler repeats this binding.
            List<EAM_PLAN_SORT> result = this._bllPlan.GetAllPlanType();
            this.srePlanDetailType.DataSource = result;
            this.srePlanDetailType.DataBind();
            this.cbxPlanDetailType.SelectedItem.Index = 0;
        }
        #endregion

        [DirectMethod]
        public void SetDevice(string deviceId)
        {
            // Fills the device chooser from an id sent by the client.
            this.wucChooseDevice.SetDeviceById(deviceId);
        }

        #region 部门树
        public void InitDeptTree()
        {
            // One organization business object fills both tpnlDept and tpnlInstitution from the
            // same source. Only tpnlInstitution's selection is read by srePlan_ReadData.
            bllOrganizaManage allOraganiza = new bllOrganizaManage();
            allOraganiza.InitTree(this.tpnlDept.Root);
            allOraganiza.InitTree(this.tpnlInstitution.Root);
        }
        #endregion
    }
}
