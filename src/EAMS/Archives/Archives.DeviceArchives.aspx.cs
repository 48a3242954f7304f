/*
 * Shows a classified device tree, the file directory of the selected device, and the attachments
 * of the selected directory item. The client reports its choices through hdnDeviceId and the
 * ItemId extra parameter. RefreshDirectory and RowSelect both read the device from hdnDeviceId, so
 * that field must be set before either runs.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.EAMS;
using ALSAREL.Core.Model;
using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Component.Tools.DotNetUI;
using Ext.Net;

namespace ALSAREL.Site.EAMS.Archives
{
    public class DeviceArchives : PageBase
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected Ext.Net.Hidden hdnDeviceId;
        protected Ext.Net.Hidden hdnDirectoryId;
        protected Ext.Net.Hidden hdnItemId;
        protected Ext.Net.TreePanel tpnlDeviceClassification;
        protected Ext.Net.TextField tfdFilter;
        protected Ext.Net.Button btnEdit;
        protected Ext.Net.TreePanel tpnlFileDirectory;
        protected Ext.Net.TreeColumn TreeColumn1;
        protected Ext.Net.Column Column1;
        protected Ext.Net.Panel pnlSouth;
        protected ALSAREL.Site.UserControls.wucAttachmentUploaderExtend wucAttachmentUploaderExtend;

        bllDevice _bllDevice = new bllDevice();
        /// <summary>
        /// This is read when the page object is constructed, once per request, and used to build
        /// the device tree for that user.
        /// </summary>
        string currentUserId = new PageBase.LoginUserInfo().UserID;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                InitDeviceClassification();
            }
        }

        private void InitDeviceClassification()
        {
            bllDeviceClassification bllClassification = new bllDeviceClassification();
            bllClassification.InitClassifiedDeviceTree(tpnlDeviceClassification.Root, currentUserId);
        }

        #region Click Event
        /// <summary>
        /// 刷新设备文件目录
        /// </summary>
        /// <returns></returns>
        [DirectMethod]
        public string RefreshDirectory()
        {
            // The directory id is stored back into hdnDirectoryId before the tree is built from
            // it. The tree is built without a target node collection and returned as JSON for the
            // client to load.
            hdnDirectoryId.Text = _bllDevice.GetDirectoryIdByDeviceId(hdnDeviceId.Text);
            NodeCollection nodeCollection = _bllDevice.InitDirectoryTree(null, hdnDirectoryId.Text);
            return nodeCollection.ToJson();
        }

        protected void RowSelect(object sender, DirectEventArgs e)
        {
            string selectedItemId = e.ExtraParams["ItemId"];
            // This only looks the join key up and, unlike the edit page, never creates one. An
            // item with no join record gives the uploader whatever the lookup returns for a
            // missing record, and the list is then refreshed with that key.
            wucAttachmentUploaderExtend.ObjectID = _bllDevice.GetDeviceDirectoryItemJoinKey(hdnDeviceId.Text, selectedItemId);
            wucAttachmentUploaderExtend.RefreshAttachments();
        }
        #endregion
    }
}
