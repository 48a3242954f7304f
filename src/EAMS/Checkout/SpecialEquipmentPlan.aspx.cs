/*
 * Maintains special equipment inspection plans and the device detail rows under each plan. Plan
 * and detail forms post their data as JSON in hidden fields. An empty key inserts a new row with a
 * new GUID, and a non-empty key updates the existing row. hdnPlanId holds the selected plan, which
 * both the detail grid read and new detail rows depend on. Batch deletes take the checked rows as
 * a JSON array of dictionaries. Every successful change reloads the affected grids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using ALSAREL.Core.Bussiness.EAMS;
using ALSAREL.Core.Model;
using Ext.Net;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Core.Model.EAMS;
using ALSAREL.Site.AppCode;
using ALSAREL.Site.UserControls.Device;
using ALSAREL.Core.Bussiness.WELVALIA;
namespace ALSAREL.Site.EAMS.Checkout
{
    public partial class SpecialEquipmentPlan : System.Web.UI.Page
    {

        /// <summary>
        /// The business object is created per request along with the page.
        /// </summary>
        bllInspect _bllInspect = new bllInspect();

        //点检计划类型
        public string type = "1";

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 查看
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void RowSelect(object sender, DirectEventArgs e)
        {

        }

        #region 计划表格界面
        /// <summary>
        /// 窗口保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Save_Click(object sender, DirectEventArgs e)
        {
            // MONTH is rebuilt from the first comma-separated value of the posted MONTH field with
            // "-1" appended. A year-month value therefore becomes the first day of that month, and
            // a value in any other shape makes DateTime.Parse throw.
            EAM_INSPECT_PLAN model = JSON.Deserialize<EAM_INSPECT_PLAN>(hdnJson.Text);
            //计划月份
            model.MONTH = DateTime.Parse(Request.Form["MONTH"].Split(',')[0] + "-1");

            int result;
            // A plan with no key is new: it gets a GUID, the page's sort code and the current user
            // as creator. A plan with a key is updated with whatever the form posted.
            if (String.IsNullOrEmpty(model.PLAN_ID))
            {
                model.PLAN_ID = CommonHelper.GetGuid;
                model.SORT_ID = type;
                model.CREATE_DATE = DateTime.Now;
                PageBase.LoginUserInfo userInfo = new PageBase.LoginUserInfo();
                model.CREATE_USER = userInfo.UserName;
                //插入计划表
                result = _bllInspect.AddInspectPlan(model);


            }
            else
            {
                result = _bllInspect.UpdateInspectPlan(model);
            }

            // Any value other than -1 counts as success. This is a looser test than the one the
            // inspection page uses.
            if (result != -1)
            {
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "<font color='green'>保存成功！</font>");
                gpnlPlan.GetStore().Reload();
                winPlan.Hide();

            }
            else
            {
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "<font color='red'>保存失败！</font>");
            }
        }

        /// <summary>
        /// 计划表格读取事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void srePlan_ReadData(object sender, StoreReadDataEventArgs e)
        {

            // Only plans carrying this page's sort code are listed.
            Store store1 = gpnlPlan.GetStore();
            store1.DataSource = _bllInspect.GetInspectPlan(type);
            store1.DataBind();

        }

        /// <summary>
        /// 设备清单表格读取
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void srePlanDetail_ReadData(object sender, StoreReadDataEventArgs e)
        {
            // With no plan selected, the store is left unbound, and no detail query runs.
            if (!string.IsNullOrEmpty(hdnPlanId.Value.ToString()))
            {

                List<EAM_INSPECT_PLAN_DETAIL_CUSTOM> list = _bllInspect.GetPlanDetail( hdnPlanId.Value.ToString());
                srePlanDetail.DataSource = list;
                srePlanDetail.DataBind();
            }

        }

        /// <summary>
        /// 检验类型下拉
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void srePlanType_ReadData(object sender, StoreReadDataEventArgs e)
        {

           

        }

        /// <summary>
        /// 保存设备详细信息(两表均已保存)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void SaveDetail_Click(object sender, DirectEventArgs e)
        {
            int result;
            EAM_INSPECT_PLAN_DETAIL model = JSON.Deserialize<EAM_INSPECT_PLAN_DETAIL>(hdnJsonDetail.Text);
            // Department id and name are taken from the select box rather than from the posted
            // JSON.
            model.INSPECT_DEPT_ID = sbxInspectDept.SelectedItem.Value;
            model.INSPECT_DEPT_NAME = sbxInspectDept.SelectedItem.Text ;


            // No device selected means a warning and nothing saved.
            if (wucChooseDevice.Value == null)
            {
                
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "<font color='red'>请选择设备！</font>");

            }
            else
            {
                //设备id 
                model.DEVICE_ID = wucChooseDevice.Value;
                model.DEVICE_NAME = wucChooseDevice.Text;
                if (String.IsNullOrEmpty(model.P_ID))
                {
                    model.P_ID = CommonHelper.GetGuid;
                    model.CREATE_DATE = DateTime.Now;
                    PageBase.LoginUserInfo userInfo = new PageBase.LoginUserInfo();
                    model.CREATE_USER = userInfo.UserName;

                    //设备计划
                    model.PLAN_ID = hdnPlanId.Value.ToString() ;
                    // New details are tied to the plan held in hdnPlanId and tagged with the
                    // page's sort code.
                    model.SORT_ID = type;

                    //获取计划中设备明细的最大序号值
                    model.SEQ_NO = _bllInspect.GetInspectPlanDetailMaxSeqNo(model.PLAN_ID ) + 1;



                    //检验类型
                    model.INSPECT_TYPE = SpecialEquipmentInspectType.INSPECT_NORMAL;
                    // The new detail's SEQ_NO is one past the plan's current largest sequence
                    // number: a plan whose largest is 4 gives 5. INSPECT_TYPE is forced to the
                    // normal type whatever the form chose.
                    result = _bllInspect.AddInspectPlanDetail(model);


                }
                else
                {
                    // The update path also overwrites CREATE_DATE and CREATE_USER with the time
                    // and the user of this edit.
                    model.CREATE_DATE = DateTime.Now;
                    PageBase.LoginUserInfo userInfo = new PageBase.LoginUserInfo();
                    model.CREATE_USER = userInfo.UserName;
                     
                    result = _bllInspect.UpdateInspectPlanDetail(model);
                }

                if (result != -1)
                {
                    ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "<font color='green'>保存成功！</font>");
                    // Both grids reload, and the detail window closes.
                    gpnlPlan.GetStore().Reload();
                    gpnlPlanDetail.GetStore().Reload();
                    winPlanDetail.Hide();

                }
                else
                {
                    ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "<font color='red'>保存失败！</font>");
                }
            }
        }

        #region 批量删除

        /// <summary>
        /// 批量删除由平台导入的计划
        /// </summary>
        /// <param name="json"></param>
        [DirectMethod]
        public void DeletePlan(string json)
        {
            //将checkbox选择的数据解析成字典类列表
            var models = JSON.Deserialize<Dictionary<string, string>[]>(json);
            // An empty selection only raises an alert, and the delete is never called.
            if (models.Count() == 0)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "请至少选择一条数据");
            }
            else
            {
                bool result = false;
                List<string> pidList = new List<string>();
                foreach (var iterm in models)
                {
                    // Each selected row must carry a PLAN_ID key. The Dictionary indexer throws
                    // KeyNotFoundException for a row without one.
                    string pid = iterm["PLAN_ID"];
                    pidList.Add(pid);
                }
                // Deletion counts as successful only if more than zero rows were affected.
                result = _bllInspect.DeletePlan(pidList) > 0;
                if (result)
                {
                    gpnlPlan.GetStore().Reload();
                    gpnlPlanDetail.GetStore().Reload();
                    ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "<font color='green'>删除成功！</font>");
                }
                else
                {
                    ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "<font color='red'>删除失败！</font>");
                }
            }

        }

        /// <summary>
        /// 批量删除由设备导入的计划详细
        /// </summary>
        /// <param name="json"></param>
        [DirectMethod]
        public void DeletePlanDetail(string json)
        {
            //将checkbox选择的数据解析成字典类列表
            var models = JSON.Deserialize<Dictionary<string, string>[]>(json);
            if (models.Count() == 0)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "请至少选择一条数据");
            }
            else
            {
                bool result = false;
                List<string> pidList = new List<string>();
                foreach (var iterm in models )
                {
                    // Detail rows are identified by their own P_ID, not by the plan key.
                    string pid = iterm["P_ID"];
                    pidList.Add(pid);
                }
                // Follows the same rule as plan deletion: success needs at least one affected row.
                result = _bllInspect.DeletePlanDetail(pidList) > 0;
                if (result)
                {
                    gpnlPlan.GetStore().Reload();
                    gpnlPlanDetail.GetStore().Reload();
                    ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "<font color='green'>删除成功！</font>");
                }
                else
                {
                    ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "<font color='red'>删除失败！</font>");
                }
            }

        } 


        #endregion


    
        /// <summary>
        /// Called from client script so that the device chooser control shows the device with the
        /// given id.
        /// </summary>
        [DirectMethod]
        public void SetDevice(string deviceId)
        {
            wucChooseDevice.SetDeviceById(deviceId);
        }

        #endregion



        #region  绑定责任部门(下拉组件)
        /// <summary>
        /// 绑定责任部门（下拉组件）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void InitInspectDept(object sender, StoreReadDataEventArgs e)
        {
            // Fills the department dropdown used in the detail form.
            var list = _bllInspect.GetInspectDept();
            Store store = sbxInspectDept.GetStore();
            store.DataSource = list;
            store.DataBind();
        }
        #endregion

        /// <summary>
        /// 检验类型绑定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void sreInspectType_ReadData(object sender, StoreReadDataEventArgs e)
        {
            bllDictionary _bllDictionary = new bllDictionary();

            // Types come from the EAM_INSPECT / INSPECT_TYPE dictionary category shared with the
            // inspection page.
            sreInspectType.DataSource = _bllDictionary.GetDictionary("EAM_INSPECT", "INSPECT_TYPE");

            sreInspectType.DataBind();


        }

    }
}
