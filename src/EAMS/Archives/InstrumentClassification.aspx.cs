/*
 * Maintains the instrument classification tree. The tree is filled on the first full page request,
 * and the client then calls direct methods to delete a classification, to save one (inserting or
 * updating depending on hdnFlag), and to fetch the rebuilt tree as JSON.
 */
using System;
using ALSAREL.Core.Bussiness;
using Ext.Net;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Model;
using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Core.Bussiness.EAMS;

namespace ALSAREL.Site.EAMS.Archives
{
    public partial class InstrumentClassification : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                InitDeviceClassification();
            }
        }

        #region 分类树
        private void InitDeviceClassification()
        {
            bllInstrumentClassification bll = new bllInstrumentClassification();
            bll.InitInstrumentClassificationTree(tpnlInstrumentClassification.Root);
        }
        #endregion

        #region 选择行
        /// <summary>
        /// 选择行事件
        /// </summary>
        protected void RowSelect(object sender, DirectEventArgs e)
        {

        }
        #endregion

        #region 删除分类信息
        /// <summary>
        /// 删除设备分类
        /// </summary>
        [Ext.Net.DirectMethod]
        public bool DeleteDeviceClassification(string SortId)
        {
            bllInstrumentClassification bll = new bllInstrumentClassification();
            // A result of -1 from the business layer is reported as false, and any other result as
            // true.
            return (bll.DeleteInstrumentClassification(SortId).Equals(-1) ? false : true);
        }
        #endregion

        #region 保存分类信息
        /// <summary>
        /// 保存分类信息，1:新增，其他:修改
        /// </summary>
        [Ext.Net.DirectMethod]
        public bool SaveDeviceClassification()
        {
            EAM_MEASURE_SORT sortInfo = JSON.Deserialize<EAM_MEASURE_SORT>(hdnJson.Text);
            bllInstrumentClassification bll = new bllInstrumentClassification();

            // Records whose PARENT_ID is "SYSTEM" are refused before the insert and update
            // branches, so neither operation can apply to them.
            if (sortInfo.PARENT_ID == "SYSTEM")
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>对不起，此条数据不能修改！</font>");
                return false;
            }
            
            if (hdnFlag.Text == "1")
            {
                return bll.InsertClassification(sortInfo, new LoginUserInfo().UserID);
            }
            else
            {
                // The update runs only when CheckDeviceClassification accepts the submitted
                // record. Otherwise the user is told the data has changed and should refresh.
                if (bll.CheckDeviceClassification(sortInfo))
                {
                    return bll.UpdateClassification(sortInfo, new LoginUserInfo().UserID);
                }
                else
                {
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>数据已经被修改，请刷新后重新操作！</font>");
                    return false;
                }
            }
        }
        #endregion

        #region 刷新
        /// <summary>
        /// 刷新分类树
        /// </summary>
        [Ext.Net.DirectMethod]
        public string RefreshTree()
        {
            bllInstrumentClassification bll = new bllInstrumentClassification();
            // The tree is rebuilt into the page's own root collection, and the result is returned
            // as JSON so the client can reload its tree without posting back the page.
            Ext.Net.NodeCollection n = bll.InitInstrumentClassificationTree(tpnlInstrumentClassification.Root);
            return n.ToJson();
        }
        #endregion
    }
}
