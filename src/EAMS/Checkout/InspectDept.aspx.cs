/*
 * Serves the inspection-department list page: every request, including store read callbacks,
 * rebinds the grid store from bllInspect.GetInspectDept. Client code writes selected or edited
 * rows as JSON into the hidJson hidden field before calling DeleteInspectDept or
 * SaveInspectDept_Click. Those handlers deserialize the JSON, persist it through bllInspect, then
 * reload the grid store so the client reads fresh data.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ALSAREL.Core.Model;
using ALSAREL.Core.Bussiness.EAMS;
using Ext.Net;
using ALSAREL.Component.Tools.DotNetUI;

namespace ALSAREL.Site.EAMS.Checkout
{
    public partial class InspectDept : PageBase
    {
        /// <summary>
        /// One business object per page instance, shared by the load, delete and save paths.
        /// </summary>
        private bllInspect _bllInspect = new bllInspect();

        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, postbacks and direct events included, so the store is rebound
            // each time, not only on first load.
            BindData();
        }

        /// <summary>
        /// 加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void InitInspectDept(object sender, Ext.Net.StoreReadDataEventArgs e)
        {
            BindData();
        }

        #region [数据绑定]
        /// <summary>
        /// 数据绑定
        /// </summary>
        private void BindData()
        {
            Ext.Net.Store store = gpnlInspectDept.GetStore();
            store.DataSource = this._bllInspect.GetInspectDept();
            store.DataBind();
        }
        #endregion

        #region [删除记录]
        /// <summary>
        /// 删除记录
        /// </summary>
        [Ext.Net.DirectMethod]
        public void DeleteInspectDept()
        {
            string changedData = this.hidJson.Value.ToString();
            // The hidden field must hold a JSON array of department records; a single object
            // cannot deserialize into the list.
            List<EAM_INSPECT_DEPT> models = Ext.Net.JSON.Deserialize<List<EAM_INSPECT_DEPT>>(changedData);
            // DelInspectDept reports success as a bool; on false the grid is not reloaded and only
            // the failure alert is shown.
            if (this._bllInspect.DelInspectDept(models))
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='green'>删除成功！</font>");
                //刷新
                this.gpnlInspectDept.GetStore().Reload();
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>删除失败！</font>");
            }
        }
        #endregion

        #region [保存]
        /// <summary>
        /// 保存检验部门
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void SaveInspectDept_Click(object sender, Ext.Net.DirectEventArgs e)
        {
            int selectInt;
            EAM_INSPECT_DEPT model = Ext.Net.JSON.Deserialize<EAM_INSPECT_DEPT>(this.hidJson.Text);
            // An empty or missing DEPT_ID marks a new record: it gets a fresh GUID key and the
            // next sequence number, e.g. a current maximum of 7 gives SEQ_NO 8.
            if (string.IsNullOrEmpty(model.DEPT_ID))
            {
                model.DEPT_ID = Component.Tools.DotNetCode.CommonHelper.GetGuid;
                model.CREATE_DATE = DateTime.Now;
                model.CREATE_USER = new LoginUserInfo().UserID;
                //最大顺序
                model.SEQ_NO = this._bllInspect.GetInspectDeptMaxSeqNo() + 1;
                selectInt = this._bllInspect.UpdateInspectDept(model, "Add");
            }
            else
            {
                // Edits also overwrite CREATE_DATE and CREATE_USER with the current time and user.
                model.CREATE_DATE = DateTime.Now;
                model.CREATE_USER = new LoginUserInfo().UserID;
                selectInt = this._bllInspect.UpdateInspectDept(model, "Edit");
            }

            // UpdateInspectDept signals failure with -1; any other return, including 0, counts as
            // saved, reloads the grid and hides the window.
            if (selectInt != -1)
            {
                //刷新
                this.gpnlInspectDept.GetStore().Reload();
                //关闭弹出窗口
                this.winInspectDept.Hide();
                //提示
                ShowMsgHelper.ShowMessageBoxAlert("提示", "<font color='green'>保存成功！</font>");
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlert("提示", "<font color='red'>保存失败！</font>");
            }
        }
        #endregion
    }
}
