/*
 * Lists the spare parts of the device chosen in a classified device tree and deletes the selected
 * ones. The first non-Ajax load that carries an ID query value finds the sub-page menu id for the
 * spare part edit page and builds the tree. The grid store's read event then binds the rows for
 * the device id in hdnDeviceID.
 */
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.EAMS;
using Ext.Net;
using System;
using System.Web.UI;

namespace ALSAREL.Site.EAMS.Archives
{
    public class DeviceDirectoryContent : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected Ext.Net.Hidden hdnSubPage;
        protected Ext.Net.Hidden hdnDeviceID;
        protected Ext.Net.TreePanel tpnlDeviceClassification;
        protected Ext.Net.TextField tfdFilter;
        protected Ext.Net.Button btnAdd;
        protected Ext.Net.Button btnEdit;
        protected Ext.Net.Button btnDel;
        protected Ext.Net.GridPanel gpnlSparePart;
        protected Ext.Net.GridView GridView1;
        protected Ext.Net.PagingToolbar PagingToolBar1;
        protected Ext.Net.FormPanel fpnlSparePart;

        bllSparePart _bllSparePart = new bllSparePart();
        /// <summary>
        /// This is read per request when the page is constructed; the page derives from Page yet
        /// still takes the user id from PageBase.LoginUserInfo.
        /// </summary>
        string currentUser = new PageBase.LoginUserInfo().UserID;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                if (Request["ID"] != null)
                {
                    bllMenu mBll = new bllMenu();
                    System.Data.DataTable md = mBll.GetSubPageMenuID(Request["ID"].ToString(), "~/EAMS/SpareParts/SparePartEdit.aspx");
                    // This takes the first cell of the first row, or an empty string when no row
                    // matches.
                    hdnSubPage.Text = md.Rows.Count > 0 ? md.Rows[0][0].ToString() : "";
                    InitDeviceClassification();
                }
            }
        }

        private void InitDeviceClassification()
        {
            bllDeviceClassification bllClassification = new bllDeviceClassification();
            bllClassification.InitClassifiedDeviceTree(tpnlDeviceClassification.Root, currentUser);
        }

        protected void BindData(object sender, Ext.Net.StoreReadDataEventArgs e)
        {
            this.gpnlSparePart.GetStore().DataSource = _bllSparePart.GetListByDeviceID(hdnDeviceID.Text);
            this.gpnlSparePart.GetStore().DataBind();
        }

        [DirectMethod]
        public void Delete()
        {
            Ext.Net.RowSelectionModel sm = this.gpnlSparePart.SelectionModel.Primary as Ext.Net.RowSelectionModel;
            // Each selected row's record id is passed as ATTACHMENT_ID. The store reload
            // afterwards raises the read event again, so BindData refetches the list.
            foreach (Ext.Net.SelectedRow row in sm.SelectedRows)
            {
                _bllSparePart.Delete(new Core.Model.EAM_ATTACHMENT_INFO() { ATTACHMENT_ID = row.RecordID });
            }
            gpnlSparePart.GetStore().Reload();
        }
    }
}
