/*
 * Attachment grid page for special-maintenance reports. Files belong to the object in hidObjectID
 * and the type in hidType, and the grid store is filled page by page through FileHelper. The
 * properties expose hidden fields and control settings, so callers can set the object, type,
 * button text, icon, size and package name. DeleteAttachment, DownLoad and RefreshAttachments act
 * on the grid's rows or reload its store.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using ALSAREL.Site.UserControls;
using System.Data;
using Ext.Net;
using ALSAREL.Component.Tools.DotNetData;
using System.Linq;
using ALSAREL.Core.Bussiness.EAMS;

namespace ALSAREL.Site.EAMS.Maintenance
{
    public partial class SpecialMaintenanceReport : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                this.InitDepartment();

                // canDelete starts as true, so the delete column is shown unless CanDelete was set
                // to false before Page_Load runs.
                if (this.canDelete)
                {
                    this.colDelete.Show();
                }
                else
                {
                    this.colDelete.Hide();
                }
            }
            // This runs on every request, Ajax included, so any Type set before Page_Load is reset
            // to 1 here.
            hidType.Text = "1";//默认类型为1
        }
        /// <summary>
        /// 1 初始化Department 
        /// </summary>
        private void InitDepartment()
        {
            bllDeviceClassification bllDeviceClassification = new bllDeviceClassification();
            bllDeviceClassification.InitDepartmentTree(this.tpnlInstitution.Root);
        }
        private bool canDelete = true;
        
        //2 属性定义
        public bool CanDelete
        { get { return this.canDelete; } set { this.canDelete = value; } }//是否可以删除
        /// <summary>
        /// CanUpload and CanDownload read and write the buttons' Hidden flags directly, inverted.
        /// </summary>
        public bool CanUpload
        { get { return !this.btnFileUpload.Hidden; } set { this.btnFileUpload.Hidden = !value; } }//是否可以上传
        public bool CanDownload
        { get { return !this.btnDownload.Hidden; } set { this.btnDownload.Hidden = !value; } }//是否可以下载

        /// <summary>
        /// This parses hidType, so text that isn't an integer throws.
        /// </summary>
        public int Type
        { get { return int.Parse(this.hidType.Text); } set { this.hidType.Text = value.ToString(); } }
        public string Text
        { get { return this.btnFileUpload.Text; } set { this.btnFileUpload.Text = value; } }
        public string ObjectID
        { get { return this.hidObjectID.Text; } set { this.hidObjectID.Text = value; } }
        public Ext.Net.Icon Icon
        { get { return this.btnFileUpload.Icon; } set { this.btnFileUpload.Icon = value; } }

        public Unit Width
        { get { return this.gpnlAttachment.Width; } set { this.gpnlAttachment.Width = value; } }
        public Unit Height
        { get { return this.gpnlAttachment.Height; } set { this.gpnlAttachment.Height = value; } }
        public string PackageName
        { get { return this.hdnPackageName.Text; } set { this.hdnPackageName.Text = value; } }

         /// <summary>
        /// 2 删除文档
        /// </summary>
        protected void DeleteAttachment(object sentder, DirectEventArgs e)
        {
            string fileID = e.ExtraParams["fileID"];

            // The store reloads only when FileHelper reports that the delete succeeded.
            if (FileHelper.DeleteAttachment(fileID))
            {
                this.gpnlAttachment.GetStore().Reload();
            }
        }

        /// <summary>
        /// 3 绑定文档
        /// </summary>
        protected void BindAttachment(object sender, StoreReadDataEventArgs e)
        {            
            int pageSize = e.Page;
            int startRow = e.Limit;
            // Without an object ID there are no attachments to look up, so the store is left
            // unbound.
            if (this.hidObjectID.Text == "")// add 
            {
                return;
            }
            try
            {
                // Any exception while fetching or paging is swallowed and leaves the store
                // unbound.
                DataTable dtAttachment = FileHelper.GetAttachments(this.hidObjectID.Text, int.Parse(this.hidType.Text));
                this.gpnlAttachment.GetStore().DataSource = DataTableHelper.GetPagedTable(dtAttachment, pageSize, startRow);
                this.gpnlAttachment.GetStore().DataBind();
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// 4 文档下载
        /// </summary>
        protected void DownLoad(object sender, EventArgs e)
        {
            RowSelectionModel sm = this.gpnlAttachment.SelectionModel.Primary as RowSelectionModel;
            // With nothing selected the handler does nothing.
            if (sm.SelectedRows.Count > 0)
            {
                if (sm.SelectedRows.Count > 1)
                {
                    // Two or more rows are sent as one package named by hdnPackageName and built
                    // from their record IDs; a single row is downloaded directly.
                    List<string> selectedValues = sm.SelectedRows.Select(d => d.RecordID).ToList();
                    FileHelper.DownLoadAttachmentsPackage(this.hdnPackageName.Text, selectedValues, this.Page);
                }
                else
                {
                    FileHelper.DownLoadAttachment(sm.SelectedRows[0].RecordID, this.Page);
                }
            }
        }
        /// <summary>
        ///  5 刷新文档
        /// </summary>
        public void RefreshAttachments()
        {
            this.gpnlAttachment.GetStore().Reload();
        }
    }
}
