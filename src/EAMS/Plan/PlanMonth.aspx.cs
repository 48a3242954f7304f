/*
 * Drives a plan maintenance screen where a year tree and an organization tree filter a grid of
 * plans. A second grid shows the detail lines of the plan whose id sits in hdnPlanId. Store read
 * handlers query bllPlan using those hidden fields and tree selections. Save_Click,
 * SaveDetail_Click and the two delete direct methods change data and then reload the grids. A
 * newly added plan is linked through relation records to every existing detail line dated in its
 * month. Deleting a fault-sourced line sets its fault's overhaul flag back to 0.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using ALSAREL.Core.Bussiness.EAMS;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.WELVALIA;
using ALSAREL.Core.Model;
using ALSAREL.Core.Model.EAMS;
using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Component.Tools.DotNetUI;

namespace ALSAREL.Site.EAMS.Plan
{
    public partial class PlanMonth : Page
    {
        /// <summary>
        /// 设备计划处理业务层
        /// </summary>
        bllPlan _bllPlan = new bllPlan();

        /// <summary>
        /// 设备计划类型 1-月度  2-季度   3-年度
        /// </summary>
        public string planType = "3";

        #region 页面事件
        /// <summary>
        /// 加载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {

            // Trees and the plan-type combo are built only on the first full request. Later AJAX
            // calls refresh data through the ReadData handlers instead.
            if (!Ext.Net.X.IsAjaxRequest)
            {
                //绑定树_所有年目录树
                BindYearTree(tpnlYear.Root);

                //绑定下拉框
                BindComboBoxPlanType();

                //初始化部门级树
                InitDeptTree();
            }
        }

        /// <summary>
        /// 行选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void RowSelect(object sender, Ext.Net.DirectEventArgs e)
        {
        }
        #endregion

        #region 页面方法
        /// <summary>
        /// 绑定年份树
        /// </summary>
        /// <param name="nodes"></param>
        public void BindYearTree(Ext.Net.NodeCollection nodes)
        {
            if (nodes == null)
            {
                nodes = new Ext.Net.NodeCollection();
            }

            //创建根节点
            Ext.Net.Node nodeRoot = new Ext.Net.Node();
            nodeRoot.NodeID = "100000";
            nodeRoot.Text = "所有";
            nodeRoot.Icon = Ext.Net.Icon.Book;
            nodeRoot.Expanded = true;

            // Clearing first means a repeated call rebuilds the tree instead of adding a second
            // root.
            nodes.Clear();
            nodes.Add(nodeRoot);

            //年份List
            List<int> years = _bllPlan.GetAllYear();

            // Each year from GetAllYear becomes an expanded child of the 所有 root, with the year
            // text as both node id and label, for example node 2024.
            foreach (int year in years)
            {
                Ext.Net.Node node = new Ext.Net.Node();

                node.NodeID = year.ToString();
                node.Text = year.ToString();
                node.Expanded = true;
                node.Icon = Ext.Net.Icon.Book;
                nodeRoot.Children.Add(node);
            }
        }

        /// <summary>
        /// 删除计划
        /// </summary>
        /// <param name="json">需要删除的数据</param>
        [Ext.Net.DirectMethod()]
        public void DeletePlan(string json)
        {
            // Each selected row must carry PLAN_ID. All ids are removed in one DeletePlan call,
            // which counts as success only when it reports more than zero affected rows.
            var datas = Ext.Net.JSON.Deserialize<Dictionary<string, string>[]>(json);
            //判断是否选中行,如果没有则弹出提示
            if (datas.Count() == 0)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "请至少选择一条数据");
                return;
            }
            bool isSuccess = false;
            List<String> P_IDList = new List<String>();
            foreach (var item in datas)
            {
                //获取所选行数据
                Dictionary<string, string> modelPlan = item;
                string pid = modelPlan["PLAN_ID"];

                P_IDList.Add(pid);
            }
            //执行删除
            isSuccess = _bllPlan.DeletePlan(P_IDList) > 0 ? true : false;
            // On success only the plan grid is reloaded; the detail grid is left as it is.
            if (isSuccess)
            {
                //刷新表
                gpnlPlan.GetStore().Reload();
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "<font color='green'>删除成功！</font>");
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "<font color='red'>删除失败！</font>");
            }
        }

        /// <summary>
        /// 删除计划详情
        /// </summary>
        /// <param name="json">需要删除的数据</param>
        [Ext.Net.DirectMethod()]
        public void DeletePlanDetail(string json)
        {
            // Rows must carry P_ID, and on success also PLAN_RESOURCE and FAULT_ID. The ids are
            // deleted in one call, and success again means a count above zero.
            var datas = Ext.Net.JSON.Deserialize<Dictionary<string, string>[]>(json);
            //判断是否选中行,如果没有则弹出提示
            if (datas.Count() == 0)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "请至少选择一条数据");
                return;
            }
            bool isSuccess = false;
            List<String> P_IDList = new List<String>();
            foreach (var item in datas)
            {
                //获取所选行数据
                Dictionary<string, string> modelPlanDetail = item;
                string pid = modelPlanDetail["P_ID"];

                P_IDList.Add(pid);
            }
            //执行删除
            isSuccess = _bllPlan.DeletePlanDetail(P_IDList) > 0 ? true : false;
            if (isSuccess)
            {

                //循环选中行
                foreach (var item in datas)
                {
                    // Runs only after a successful delete. A line with resource code 3 was made by
                    // AddFromFault, so its FAULT_ID gets overhaul flag 0, reversing the 1 set
                    // there.
                    string planResource = item["PLAN_RESOURCE"];
                    string faultId = item["FAULT_ID"];
                    //如果为大修，则将对应的按预修计划的大修恢复为未计划
                    if (planResource == "3")
                        _bllPlan.UpdatOverhaulFlag(faultId, 0);
                }
                //刷新表
                gpnlPlan.GetStore().Reload();
                gpnlPlanDetail.GetStore().Reload();
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "<font color='green'>删除成功！</font>");
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "<font color='red'>删除失败！</font>");
            }
        }

        /// <summary>
        /// 保存计划信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Save_Click(object sender, Ext.Net.DirectEventArgs e)
        {
            //设备计划Model
            EAM_PLAN modelPlan = Ext.Net.JSON.Deserialize<EAM_PLAN>(hdnJson.Text);

            // The posted PLAN_DATE is read raw from the form. If several fields share that name,
            // ASP.NET joins their values with commas, so only the first is used. Appending -1 pins
            // the first day, e.g. 2024-05 becomes 1 May 2024.
            DateTime planDate = DateTime.Parse(Request.Form["PLAN_DATE"].Split(',')[0] + "-1");

            modelPlan.PLAN_DATE = planDate;
            // The stored plan type comes from the page's planType field, not from the submitted
            // JSON.
            modelPlan.PLAN_TYPE = planType;

            int result;

            //如果主键为空，则表示增加计划
            if (string.IsNullOrEmpty(modelPlan.PLAN_ID))
            {
                // An empty PLAN_ID in the JSON means a new plan, which gets a fresh id and
                // creation stamp before AddPlan.
                modelPlan.PLAN_ID = CommonHelper.GetGuid;
                modelPlan.CREATE_DATE = System.DateTime.Now;
                modelPlan.CREATE_USER = new PageBase.LoginUserInfo().UserName;

                result = _bllPlan.AddPlan(modelPlan);
                // Only an insert result above 0 links the new plan to existing detail lines in its
                // month.
                if (result > 0)
                {
                    //绑定年-月下的所有预修计划(如果同一个日期下存在多个预修计划，需要循环遍历)
                    GetPlanDetailByDate(modelPlan.PLAN_ID, planDate);
                }
            }
            //否则修改
            else
            {
                // Edits keep the id from the JSON and only add modification data before
                // UpdatePlan.
                modelPlan.MODIFY_DATE = System.DateTime.Now;
                modelPlan.MODIFY_USER = new PageBase.LoginUserInfo().UserName;

                result = _bllPlan.UpdatePlan(modelPlan);
            }

            //显示保存是否成功
            if (result != -1)
            {
                // Success here means any result other than -1, a wider test than the above-zero
                // check that gates linking.
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "<font color='green'>保存成功！</font>");
                //1,刷新表 (以及选中条，不然关联计划的明细列表不会更新)
                gpnlPlan.GetStore().Reload();
                // Setting hdnPlanId before the detail reload makes srePlanDetail_ReadData load the
                // lines of the plan just saved.
                hdnPlanId.Value = modelPlan.PLAN_ID;
                //刷新计划明细界面  (非常重要，不能关闭主界面)
                gpnlPlanDetail.GetStore().Reload();

                //2,关闭窗口
                winPlan.Hide();
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "<font color='red'>保存失败！</font>");
            }
        }

        /// <summary>
        /// 根据年月获取计划明细，转入到日计划
        /// </summary>
        /// <param name="planId"></param>
        /// <param name="dateTime"></param>
        public void GetPlanDetailByDate(string planId, DateTime dateTime)
        {
            //用于比较日期查询
            //开始时间
            string date = dateTime.Year.ToString() + "-" + dateTime.Month.ToString() + "-" + "01";
            // The range spans the whole calendar month. For 2024-02-15 the start is 2024-2-01, and
            // adding a month then subtracting a day gives 2024-2-29. Month and day numbers are not
            // zero-padded.
            var endTime = Convert.ToDateTime(date).AddMonths(1).AddDays(-1);
            //结束时间
            string endDate = endTime.Year.ToString() + "-" + endTime.Month.ToString() + "-" + endTime.Day.ToString();

            // Each detail line in the range gets its own relation record pointing at the new plan,
            // with one AddPlanRelation call per line; an empty month adds none.
            var items = _bllPlan.GetPlanDetailByMonth(date, endDate);

            //循环计划年月下的所有预修计划，然后将对应PLAN_DETAIL_ID存储到“计划关系表”中
            foreach (var item in items)
            {
                EAM_PLAN_RELATION eam_PLAN_RELATION = new EAM_PLAN_RELATION();
                eam_PLAN_RELATION.P_ID = CommonHelper.GetGuid;
                eam_PLAN_RELATION.PLAN_ID = planId;
                eam_PLAN_RELATION.PLAN_DETAIL_ID = item.P_ID;

                _bllPlan.AddPlanRelation(eam_PLAN_RELATION);
            }
        }

        /// <summary>
        /// 保存计划明细信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void SaveDetail_Click(object sender, Ext.Net.DirectEventArgs e)
        {
            //设备日计划Model
            EAM_PLAN_DETAIL modelPlanDetail = Ext.Net.JSON.Deserialize<EAM_PLAN_DETAIL>(hdnJsonDetail.Text);
            //指定日计划保存,设备选择器
            if (string.IsNullOrEmpty(modelPlanDetail.P_ID))
                modelPlanDetail.PLAN_RESOURCE = "0";
            // Device and sort type come from the page controls rather than the JSON, on both
            // insert and update. Resource code 0 was set just above only for new lines, so edited
            // lines keep the code sent in the JSON.
            modelPlanDetail.DEVICE_ID = wucChooseDevice.Value;
            modelPlanDetail.DEVICE_NAME = wucChooseDevice.Text;
            modelPlanDetail.SORT_ID = cbxPlanDetailType.SelectedItem.Value;
            int result;

            //如果主键为空，则表示增加明细
            if (string.IsNullOrEmpty(modelPlanDetail.P_ID))
            {
                // New lines get a fresh id, creation stamp and status 0. They are added under
                // whatever plan id hdnPlanId currently holds.
                modelPlanDetail.P_ID = CommonHelper.GetGuid;
                modelPlanDetail.CREATE_DATE = System.DateTime.Now;
                modelPlanDetail.CREATE_USER = new PageBase.LoginUserInfo().UserName;
                //默认为计划状态(计划状态,完成状态,取消状态)
                modelPlanDetail.STATUS = 0;

                result = _bllPlan.AddPlanDetail(modelPlanDetail, hdnPlanId.Value.ToString());
            }
            //否则修改
            else
            {
                modelPlanDetail.MODIFY_DATE = System.DateTime.Now;
                modelPlanDetail.MODIFY_USER = new PageBase.LoginUserInfo().UserName;

                // Updates go to UpdatePlanDetail with the JSON fields, the control values and a
                // modification stamp. The same -1 test then decides the message.
                result = _bllPlan.UpdatePlanDetail(modelPlanDetail);
            }

            //显示保存是否成功
            if (result != -1)
            {
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "<font color='green'>保存成功！</font>");

                //1,刷新表
                gpnlPlan.GetStore().Reload();
                gpnlPlanDetail.GetStore().Reload();
                //2,关闭窗口
                winPlanDetail.Hide();
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "<font color='red'>保存失败！</font>");
            }
        }

        /// <summary>
        /// 刷新Grid数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void srePlan_ReadData(object sender, Ext.Net.StoreReadDataEventArgs e)
        {
            // The year filter comes from hdnYear. The organization filter is the ORGANIZATION_ID
            // attribute of the first selected institution node, or an empty string when none is
            // selected.
            string year = (hdnYear.Value.ToString());
            string organizationId = "";
            if (tpnlInstitution.SelectedNodes != null)
            {
                if (tpnlInstitution.SelectedNodes.Count > 0)
                {
                    organizationId = tpnlInstitution.SelectedNodes[0].Attributes["ORGANIZATION_ID"].ToString();
                }
            }
            //设备计划列表
            List<EAM_PLAN_CUSTOM> plans = _bllPlan.GetPlan(planType, year, organizationId);
            srePlan.DataSource = plans;
            srePlan.DataBind();
        }

        /// <summary>
        /// 刷新Grid数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void srePlanDetail_ReadData(object sender, Ext.Net.StoreReadDataEventArgs e)
        {
            // Detail lines load only once a plan id is present, for example after Save_Click sets
            // it for a new plan.
            if (!string.IsNullOrEmpty(hdnPlanId.Value.ToString()))
            {
                //设备计划详情列表数据
                List<EAM_PLAN_DETAIL_CUSTOM> plans = _bllPlan.GetPlanDetail(hdnPlanId.Value.ToString());

                srePlanDetail.DataSource = plans;
                srePlanDetail.DataBind();
            }
        }

        /// <summary>
        /// Rebinds the plan-type combo when its store reads, sharing BindComboBoxPlanType with
        /// Page_Load.
        /// </summary>
        protected void srePlanType_ReadData(object sender, Ext.Net.StoreReadDataEventArgs e)
        {
            BindComboBoxPlanType();
        }

        /// <summary>
        /// 绑定计划类型
        /// </summary>
        public void BindComboBoxPlanType()
        {
            // The combo is refilled from GetAllPlanType and its first entry selected, so a new
            // detail line defaults to the first type. The selected value becomes SORT_ID in
            // SaveDetail_Click.
            srePlanDetailType.DataSource = _bllPlan.GetAllPlanType();
            srePlanDetailType.DataBind();

            //默认选中第一个
            cbxPlanDetailType.SelectedItem.Index = 0;
        }

        /// <summary>
        /// 保存设备选中值
        /// </summary>
        /// <param name="deviceId"></param>
        [Ext.Net.DirectMethod()]
        public void SetDevice(string deviceId)
        {
            // Invoked from the client by name. The device user control looks up the device for the
            // id, and SaveDetail_Click later reads its Value and Text.
            wucChooseDevice.SetDeviceById(deviceId);
        }

        /// <summary>
        /// 初始化部门级树
        /// </summary>
        public void InitDeptTree()
        {
            // One InitTree call per tree fills the department picker in the plan window. A second
            // call fills the organization tree whose selection filters srePlan_ReadData.
            bllOrganizaManage bll = new bllOrganizaManage();

            //添加树(树本身是层级的，如果不遍历父节点就全部展示出来了)
            bll.InitTree(tpnlDept.Root);

            //添加left机构树
            bll.InitTree(tpnlInstitution.Root);
        }

        #endregion
    }
}
