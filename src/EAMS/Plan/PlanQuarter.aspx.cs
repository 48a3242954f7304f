/*
 * Backs a quarterly equipment maintenance plan page where users keep plans and the detail lines
 * under each plan. The first, non-Ajax request builds the year filter tree, the year and plan-type
 * combos and both organization trees. Later calls arrive as Ext.Net direct events or methods. The
 * plan grid reads through srePlan_ReadData, filtered by hdnYear and the selected institution node.
 * The detail grid reads through srePlanDetail_ReadData for the plan id held in hdnPlanId. Each
 * save or delete goes through one shared bllPlan, then reloads the affected grids so they show the
 * stored state.
 */
using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.EAMS;
using ALSAREL.Core.Model;
using ALSAREL.Core.Model.EAMS;
using Ext.Net;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ALSAREL.Site.EAMS.Plan
{
    /// <summary>
    /// 设备检修计划-季度
    /// </summary>
    public class PlanQuarter : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected Hidden hdnPlanId;
        protected Hidden hdnJson;
        protected Hidden hdnJsonDetail;
        protected Hidden hdnYear;
        protected TreePanel tpnlYear;
        protected TreePanel tpnlInstitution;
        protected Panel tplCenter;
        protected GridPanel gpnlPlan;
        protected Button btnAddPlan;
        protected Button btnEditPlan;
        protected Button btnDeletePlan;
        protected Button btnRefreshPlan;
        protected Store srePlan;
        protected GridPanel gpnlPlanDetail;
        protected Button btnRefreshPlanDetail;
        protected Button btnAddPlanDetail;
        protected Button btnEditPlanDetail;
        protected Button btnDeletePlanDetail;
        protected Button Button3;
        protected Button Button5;
        protected Store srePlanDetail;
        protected Window winPlan;
        protected FormPanel fplPlan;
        protected Hidden hdnPid;
        protected Hidden hdnDeptId;
        protected DropDownField ddfDept;
        protected TreePanel tpnlDept;
        protected ComboBox cbxYear;
        protected Store sreYear;
        protected ComboBox cbxQuarter;
        protected Button btnSave;
        protected Button btnClose;
        protected Window winPlanDetail;
        protected FormPanel fplPlanDetail;
        protected Hidden hdnPlanDetailId;
        protected ALSAREL.Site.UserControls.Device.wucChooseDevice wucChooseDevice;
        protected ComboBox cbxPlanDetailType;
        protected Store srePlanDetailType;
        protected DateField dfPlanDate;
        protected Button Button1;
        protected Button Button2;

        private bllPlan _bllPlan = new bllPlan();
        /// <summary>
        /// Plan type code used both to filter the plans that srePlan_ReadData loads and to stamp
        /// every plan that Save_Click stores, so this page only sees and writes plans of this type.
        /// </summary>
        public string planType = "2";

        protected void Page_Load(object sender, EventArgs e)
        {
            // Direct events and methods are Ajax requests, so the trees and combos are built only
            // once, on the first full page request, and user selections are not reset on later
            // calls.
            if (!X.IsAjaxRequest)
            {
                BindYearTree(this.tpnlYear.Root);
                BindComboBoxYear();
                BindComboBoxPlanType();
                InitDeptTree();
            }
        }

        protected void RowSelect(object sender, DirectEventArgs e)
        {
        }

        /// <summary>
        /// 年份树节点
        /// </summary>
        /// <param name="nodes"></param>
        public void BindYearTree(NodeCollection nodes)
        {
            // The root has a fixed node id and one child per year that GetAllYear returns, each
            // using the year number as both its id and its text.
            if (nodes == null)
            {
                nodes = new NodeCollection();
            }
            Node root = new Node();
            root.NodeID = "100000";
            root.Text = "所有";
            root.Icon = Icon.House;
            root.Expanded = true;
            // Clearing the collection before adding the root means a repeated call rebuilds the
            // tree rather than appending a second copy.
            nodes.Clear();
            nodes.Add(root);
            List<int> list = _bllPlan.GetAllYear();
            foreach (int i in list)
            {
                Node planNode = new Node();
                planNode.NodeID = i.ToString();
                planNode.Text = i.ToString();
                planNode.Expanded = true;
                planNode.Icon = Icon.House;
                root.Children.Add(planNode);
            }
        }

        /// <summary>
        /// 删除计划
        /// </summary>
        /// <param name="json"></param>
        [DirectMethod]
        public void DeletePlan(string json)
        {
            // The client sends the selected grid rows as an array of field-name to value maps; an
            // empty selection only shows an alert and calls no business method.
            Dictionary<string, string>[] data = JSON.Deserialize<Dictionary<string, string>[]>(json);
            if (data.Count() == 0)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "请至少选择一条数据");
            }
            else
            {
                bool flag = false;
                List<string> delLables = new List<string>();

                foreach (Dictionary<string, string> deviceFault in data)
                {
                    // Every row must carry a PLAN_ID key, or the dictionary indexer throws
                    // KeyNotFoundException before anything is deleted.
                    string faultSN = deviceFault["PLAN_ID"];
                    delLables.Add(faultSN);
                }
                // The delete counts as a success only when the business call reports more than
                // zero affected rows.
                flag = _bllPlan.DeletePlan(delLables) > 0;
                if (flag)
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

        /// <summary>
        /// 删除计划明细
        /// </summary>
        /// <param name="json"></param>
        [DirectMethod]
        public void DeletePlanDetail(string json)
        {
            Dictionary<string, string>[] data = JSON.Deserialize<Dictionary<string, string>[]>(json);
            if (data.Count() == 0)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "请至少选择一条数据");
            }
            else
            {
                bool flag = false;
                List<string> delLables = new List<string>();

                foreach (Dictionary<string, string> deviceFault in data)
                {
                    // Each row needs P_ID, PLAN_RESOURCE and FAULT_ID keys; P_ID is read here and
                    // the other two are read after a successful delete.
                    string faultSN = deviceFault["P_ID"];
                    delLables.Add(faultSN);
                }
                flag = _bllPlan.DeletePlanDetail(delLables) > 0;
                if (flag)
                {
                    // Only after the deletion succeeds, each deleted detail whose PLAN_RESOURCE is
                    // "3" has its FAULT_ID overhaul flag set back to 0; other sources are left
                    // untouched.
                    foreach (Dictionary<string, string> deviceFault in data)
                    {
                        string resource = deviceFault["PLAN_RESOURCE"];
                        string faultid = deviceFault["FAULT_ID"];
                        if (resource == "3")
                            _bllPlan.UpdatOverhaulFlag(faultid, (decimal)0);
                    }
                    // Both grids are reloaded, the plan grid as well as the detail grid, so any
                    // plan values that depend on its details are shown fresh.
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

        /// <summary>
        /// 保存计划
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Save_Click(object sender, DirectEventArgs e)
        {
            // hdnJson carries the plan form as JSON; an empty PLAN_ID means a new plan and any
            // other value means an update of that plan.
            EAM_PLAN model = JSON.Deserialize<EAM_PLAN>(hdnJson.Text);

            // The plan date is the first day of the quarter's month: year Y from cbxYear and a
            // month of 4 from ConvertQuarterToMonth give the string "Y-4-01", which parses to day
            // 1 of month 4. Both combos must have a selected item or this line throws.
            model.PLAN_DATE = DateTime.Parse(cbxYear.SelectedItem.Value + "-" + _bllPlan.ConvertQuarterToMonth(int.Parse(cbxQuarter.SelectedItem.Value)).ToString() + "-01");
            model.PLAN_TYPE = planType;

            int retVal;
            if (string.IsNullOrEmpty(model.PLAN_ID))//新建
            {
                // A new plan gets a fresh GUID id plus creator and creation time; an update
                // records only modifier and modification time.
                model.PLAN_ID = CommonHelper.GetGuid;
                model.CREATE_DATE = DateTime.Now;
                model.CREATE_USER = new PageBase.LoginUserInfo().UserName;
                retVal = _bllPlan.AddPlan(model);
            }
            else
            {
                model.MODIFY_DATE = DateTime.Now;
                model.MODIFY_USER = new PageBase.LoginUserInfo().UserName;
                retVal = _bllPlan.UpdatePlan(model);
            }
            // Only -1 is treated as failure, so any other return value, including 0, closes the
            // window and reports success.
            if (retVal != -1)
            {
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "<font color='green'>保存成功！</font>");
                this.gpnlPlan.GetStore().Reload();
                this.winPlan.Hide();
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "<font color='red'>保存失败！</font>");
            }
        }

        /// <summary>
        /// 保存计划明细
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void SaveDetail_Click(object sender, DirectEventArgs e)
        {

            EAM_PLAN_DETAIL model = JSON.Deserialize<EAM_PLAN_DETAIL>(hdnJsonDetail.Text);

            // New details saved from this form get PLAN_RESOURCE "0"; an edited detail leaves it
            // unset, so the update keeps the stored source and a fault-sourced detail still resets
            // the fault's flag.
            if (string.IsNullOrEmpty(model.P_ID))
                model.PLAN_RESOURCE = "0";

            // Device id and name come from the device-chooser control, and the detail type comes
            // from the combo, which override whatever the JSON held for these fields.
            model.DEVICE_ID = wucChooseDevice.Value;
            model.DEVICE_NAME = wucChooseDevice.Text;
            model.SORT_ID = cbxPlanDetailType.SelectedItem.Value;
    
            int retVal;
            if (string.IsNullOrEmpty(model.P_ID))//新建
            {
                model.P_ID = CommonHelper.GetGuid;
                model.CREATE_DATE = DateTime.Now;
                model.CREATE_USER = new PageBase.LoginUserInfo().UserName;
                // A new detail starts with STATUS 0 and is linked to the plan currently held in
                // hdnPlanId.
                model.STATUS = 0;
                retVal = _bllPlan.AddPlanDetail(model, this.hdnPlanId.Value.ToString());
            }
            else
            {
                model.MODIFY_DATE = DateTime.Now;
                model.MODIFY_USER = new PageBase.LoginUserInfo().UserName;
                retVal = _bllPlan.UpdatePlanDetail(model);
            }
            if (retVal != -1)
            {
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "<font color='green'>保存成功！</font>");
                this.gpnlPlan.GetStore().Reload();
                this.gpnlPlanDetail.GetStore().Reload();
                this.winPlanDetail.Hide();
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "<font color='red'>保存失败！</font>");
            }
        }

        /// <summary>
        /// hdnYear filters by year. The department is the ORGANIZATION_ID attribute of the first
        /// selected institution node, or an empty string when nothing is selected.
        /// </summary>
        protected void srePlan_ReadData(object sender, StoreReadDataEventArgs e)
        {
            string year = this.hdnYear.Value.ToString();
            string department="";
            if (this.tpnlInstitution.SelectedNodes != null)
            {
                if (this.tpnlInstitution.SelectedNodes.Count > 0)
                    department = this.tpnlInstitution.SelectedNodes[0].Attributes["ORGANIZATION_ID"].ToString();
            }

            List<EAM_PLAN_CUSTOM> list = _bllPlan.GetPlan(planType,year, department);
            foreach (EAM_PLAN_CUSTOM data in list)
            {
                // PLAN_DATE_QUARTER is derived for display by turning the stored plan date's month
                // back into a quarter, the reverse of the conversion in Save_Click.
                data.PLAN_DATE_QUARTER = _bllPlan.ConvertMonthToQuarter(DateTime.Parse(data.PLAN_DATE.ToString()).Month).ToString();
            }
            this.srePlan.DataSource = list;
            this.srePlan.DataBind();
        }

        protected void srePlanDetail_ReadData(object sender, StoreReadDataEventArgs e)
        {
            // With no plan selected, the store is not bound at all, so the detail grid keeps
            // whatever it last showed.
            if (!string.IsNullOrEmpty(this.hdnPlanId.Value.ToString()))
            {
                List<EAM_PLAN_DETAIL_CUSTOM> list = _bllPlan.GetPlanDetail(this.hdnPlanId.Value.ToString());
                this.srePlanDetail.DataSource = list;
                this.srePlanDetail.DataBind();
            }
        }

        protected void sreYear_ReadData(object sender, StoreReadDataEventArgs e)
        {
            BindComboBoxYear();
        }

        public void BindComboBoxYear()
        {
            List<object> list = new List<object>();
            // Offers five years centred on the current one: for a current year Y, the items run
            // from Y-2 to Y+2, and index 2 preselects Y.
            int year = DateTime.Now.Year - 2;
            for (int i = 0; i < 5; i++)
            {

                list.Add(
                    new
                    {
                        Text = (year + i).ToString(),
                        Value = (year + i).ToString()
                    }
                   );
            }
            this.sreYear.DataSource = list;
            this.sreYear.DataBind();
            this.cbxYear.SelectedItem.Index = 2;
        }

        protected void srePlanType_ReadData(object sender, StoreReadDataEventArgs e)
        {
            BindComboBoxPlanType();
        }

        public void BindComboBoxPlanType()
        {
            List<EAM_PLAN_SORT> list = _bllPlan.GetAllPlanType();

            this.srePlanDetailType.DataSource = list;
            this.srePlanDetailType.DataBind();
            // Preselects the first plan sort returned by GetAllPlanType.
            this.cbxPlanDetailType.SelectedItem.Index = 0;
        }

        /// <summary>
        /// Called from the client to load a device into the chooser control by its id.
        /// </summary>
        [DirectMethod]
        public void SetDevice(string deviceId)
        {
            wucChooseDevice.SetDeviceById(deviceId);
        }

        public void InitDeptTree()
        {
            bllOrganizaManage bllOrg = new bllOrganizaManage();
            // The same organization tree fills both the department picker in the plan form and the
            // institution tree that filters the plan grid.
            bllOrg.InitTree(tpnlDept.Root);
            bllOrg.InitTree(tpnlInstitution.Root);
        }
    }
}
