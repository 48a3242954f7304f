/*
 * Maintains the device classification tree. The tree is built on the first non-Ajax load. Direct
 * methods called from the client delete a classification, save one from the JSON in hdnJson, and
 * return the rebuilt tree as JSON. When saving, hdnFlag chooses between insert and update.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.EAMS;
using ALSAREL.Core.Model;
using Ext.Net;

namespace ALSAREL.Site.EAMS.Archives
{
    public class DeviceClassification : PageBase
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected Ext.Net.ResourceManager MainResourceMgr;
        protected Ext.Net.Hidden hdnJson;
        protected Ext.Net.Hidden hdnFlag;
        protected ALSAREL.Site.UserControls.wucButtonTools buttonTools;
        protected Ext.Net.TreePanel tpnlDeviceClassification;
        protected Ext.Net.TreeColumn TreeColumn1;
        protected Ext.Net.Column Column1;
        protected Ext.Net.Column Column2;
        protected Ext.Net.Panel pnlClassificationDetail;
        protected Ext.Net.FormPanel fplClassificationDetail;
        protected Ext.Net.TextField txtParentId;
        protected Ext.Net.TextField txtSortId;
        protected Ext.Net.TextField txtSortName;
        protected Ext.Net.TextArea txtSortDscr;
        protected Ext.Net.TextArea txtRemark;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                InitDeviceClassification();
            }
        }
        private void InitDeviceClassification()
        {
            bllDeviceClassification bll = new bllDeviceClassification();
            bll.InitDeviceClassificationTree(tpnlDeviceClassification.Root);
        }

        protected void RowSelect(object sender, DirectEventArgs e)
        {

        }

        /// <summary>
        /// 删除
        /// </summary>
        [DirectMethod]
        public bool DeleteDeviceClassification(string SortId)
        {
            bllDeviceClassification bll = new bllDeviceClassification();
            // Any result except -1 counts as a successful delete.
            return bll.DeleteDeviceClassification(SortId).Equals(-1) ? false : true;
        }

        /// <summary>
        /// 保存
        /// </summary>
        [DirectMethod]
        public bool SaveDeviceClassification()
        {
            EAM_DEVICE_SORT model = Ext.Net.JSON.Deserialize<EAM_DEVICE_SORT>(hdnJson.Text);
            bllDeviceClassification bll = new bllDeviceClassification();
            // Rows whose PARENT_ID is "SYSTEM" are refused before any insert or update is tried.
            if (model.PARENT_ID == "SYSTEM")
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>对不起，此条数据不能修改！</font>");
                return false;
            }
            else if (hdnFlag.Text == "1")
            {
                // hdnFlag "1" means a new classification. Any other value, including empty, is
                // handled as an update.
                return bll.InsertClassification(model, new PageBase.LoginUserInfo().UserID);
            }
            else
            {
                // An update runs only if CheckDeviceClassification returns true. A false result is
                // reported as the record having been changed, and the user is asked to refresh.
                if (bll.CheckDeviceClassification(model))
                {
                    return bll.UpdateClassification(model, new PageBase.LoginUserInfo().UserID);
                }
                else
                {
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>数据已经被修改，请刷新后重新操作！</font>");
                    return false;
                }
            }
        }

        /// <summary>
        /// 刷新树
        /// </summary>
        /// <returns></returns>
        [DirectMethod]
        public string RefreshTree()
        {
            bllDeviceClassification bll = new bllDeviceClassification();
            // This rebuilds into the tree's Root collection and returns the node collection the
            // business call hands back, serialized for the client.
            NodeCollection nodeCollection = bll.InitDeviceClassificationTree(tpnlDeviceClassification.Root);
            return nodeCollection.ToJson();
        }
    }
}
