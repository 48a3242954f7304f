/*
 * Backs a standalone edit form for one inspection department, where the InspectDeptId query value
 * chooses between edit and add mode. On the first non-Ajax request SetForm fills the text fields
 * from the stored record. The later SaveInspectDept direct call rebuilds a record from those
 * fields and saves it through bllInspect, passing "Add" or "Edit" according to the same query
 * value.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ALSAREL.Core.Model;
using ALSAREL.Core.Bussiness.EAMS;
using ALSAREL.Component.Tools.DotNetUI;

namespace ALSAREL.Site.EAMS.Checkout
{
    public partial class InspectDeptEdit : PageBase
    {
        private bllInspect _bllInspect = new bllInspect();

        protected void Page_Load(object sender, EventArgs e)
        {
            // Only the first, non-Ajax load fills the fields, so a direct-method call does not
            // overwrite what the user typed.
            if (!Ext.Net.X.IsAjaxRequest)
            {
                if (Request["InspectDeptId"] != null)
                {
                    this.SetForm(Request["InspectDeptId"].ToString());
                }
            }
        }

        #region [窗体赋值]
        /// <summary>
        /// 窗体赋值
        /// </summary>
        /// <param name="inspectDeptId">检验部门Id</param>
        private void SetForm(string inspectDeptId)
        {
            EAM_INSPECT_DEPT model = this._bllInspect.GetInspectDeptByDeptId(inspectDeptId);
            this.tfdDeptId.Text = model.DEPT_ID;
            this.tfdDeptName.Text = model.DEPT_NAME;
            this.tfdDeptDscr.Text = model.DEPT_DSCR;
            this.tfdSeqNo.Text = model.SEQ_NO.ToString();
        }
        #endregion

        #region [保存检验部门]
        /// <summary>
        /// 保存检验部门
        /// </summary>
        [Ext.Net.DirectMethod]
        public void SaveInspectDept()
        {
            EAM_INSPECT_DEPT model = new EAM_INSPECT_DEPT();
            model.DEPT_NAME = tfdDeptName.Text;
            model.DEPT_DSCR = tfdDeptDscr.Text;
            model.CREATE_DATE = DateTime.Now;
            model.CREATE_USER = new LoginUserInfo().UserID;

            int selectInt;
            //是否有检验部门ID
            if (Request["InspectDeptId"] == null)
            {
                // A new record gets a fresh GUID and the sequence number after the current
                // maximum.
                model.DEPT_ID = Component.Tools.DotNetCode.CommonHelper.GetGuid;
                //最大顺序
                model.SEQ_NO = this._bllInspect.GetInspectDeptMaxSeqNo() + 1;
            }
            else
            {
                model.DEPT_ID = this.tfdDeptId.Text;
                // In edit mode the key and order come back from the fields SetForm filled;
                // non-numeric tfdSeqNo text makes Convert.ToDecimal throw.
                model.SEQ_NO = Convert.ToDecimal(this.tfdSeqNo.Text);
            }
            
            //保存
            selectInt = this._bllInspect.UpdateInspectDept(model, Request["InspectDeptId"] == null ? "Add" : "Edit");
            // -1 from UpdateInspectDept is the failure signal; every other value counts as
            // success.
            if (selectInt != -1)
            {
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
