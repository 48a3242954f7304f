/*
 * Attachment list control for one object: a paged grid of files fetched through FileHelper by the
 * object id and type held in hidden fields, with upload, download and delete actions. The host
 * page sets ObjectID, Type and the permission properties. The store's read event calls
 * BindAttachment, and the delete command calls DeleteAttachment, which reloads the grid. The
 * upload button runs a client script that opens the upload window. The request path decides which
 * of the two upload buttons appears.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using ALSAREL.Component.Tools.DotNetData;
using System.Collections.Generic;
using Ext.Net;

namespace ALSAREL.Site.UserControls
{
    public partial class wucAttachmentUploaderExtend : System.Web.UI.UserControl
    {
        /// <summary>
        /// Defaults to true and is only consulted by Page_Load on full, non-Ajax loads.
        /// </summary>
        private bool canDelete=true;
        protected void Page_Load(object sender, EventArgs e)
        {
           
             // On the delivery-record and after-sales pages opened without a ProcessInstanceID,
             // the first upload button is hidden in favour of the second; everywhere else the
             // second is hidden. Because this runs on every load, on those pages it hides
             // btnFileUpload whatever CanUpload was set to.
             if ((Request.Path.IndexOf("DeliveryRecordList") != -1 || Request.Path.IndexOf("AfterSalesManage") != -1)
                && Request.QueryString["ProcessInstanceID"] == null)
            {

                btnFileUpload.Hidden = true;
            }
            else
            {
 
                btnFileUpload2.Hidden = true;
            }
           
            // Delete column visibility is only applied on full loads, not on Ajax requests.
            if (!X.IsAjaxRequest)
            {
                if (this.canDelete)
                {
                    colDelete.Show();
                }
                else
                {
                    colDelete.Hide();
                }
            }

          
           
        }
        public bool CanDelete 
        {
            get
            { 
                return this.canDelete;
            }
            set
            {
                this.canDelete = value;
            }
        }

        public bool CanUpload
        {
            get
            { 
                // Reflects btnFileUpload only; btnFileUpload2 is not affected.
                return !this.btnFileUpload.Hidden;
            }
            set
            {
                    this.btnFileUpload.Hidden = !value;
            }
        }

        public bool CanDownload
        {
            get
            { 
                return !this.btnDownload.Hidden;
            }
            set
            {
                this.btnDownload.Hidden = !value;
            }
        }

        public int Type
        {
            get
            {
                // int.Parse throws if the hidden field is empty or not a number, so set Type
                // before anything reads it.
                return int.Parse(this.hidType.Text);
            }
            set
            {
                this.hidType.Text = value.ToString();
            }
        }

        public string Title
        {
            get
            {
                return this.winFileUpload.Title;
            }
            set
            {
                this.winFileUpload.Title = value;
            }
        }

        public string Text
        {
            get
            {
                return this.btnFileUpload.Text;
            }
            set
            {
                this.btnFileUpload.Text = value;
            }
        }

        public string ObjectID
        {
            get
            {
                return this.hidObjectID.Text;
            }
            set
            {
                this.hidObjectID.Text = value;
            }
        }

        public Icon Icon
        {
            get
            {
                return this.btnFileUpload.Icon;
            }
            set
            {
                this.btnFileUpload.Icon = value;
            }
        }

        public Unit Width
        {
            get
            {
                return this.gpnlAttachment.Width;
            }
            set
            {
                this.gpnlAttachment.Width = value;
            }
        }

        public Unit Height
        {
            get
            {
                return this.gpnlAttachment.Height;
            }
            set
            {
                this.gpnlAttachment.Height = value;
            }
        }

        public string PackageName
        {
            get
            {
                return this.hdnPackageName.Text;
            }
            set
            {
                this.hdnPackageName.Text = value;
            }
        }

        protected void DeleteAttachment(object sentder, DirectEventArgs e)
        {   
            string fileID = e.ExtraParams["fileID"];
            // The grid reloads only when FileHelper reports that the file was removed.
            if (FileHelper.DeleteAttachment(fileID))
            {
                this.gpnlAttachment.GetStore().Reload();
            }
        }

        /// <summary>
        /// Loads every attachment for the object and type, then hands GetPagedTable the store's
        /// requested page number and page size, so only that page is bound to the grid.
        /// </summary>
        protected void BindAttachment(object sender, StoreReadDataEventArgs e)
        {
            int PageNo = e.Page;
            int PageSize = e.Limit;
            try
            {
                DataTable oTable = FileHelper.GetAttachments(this.hidObjectID.Text, int.Parse(this.hidType.Text));
                this.gpnlAttachment.GetStore().DataSource = oTable.GetPagedTable(PageNo, PageSize);
                this.gpnlAttachment.GetStore().DataBind();
            }
            catch (Exception) { }
        }

        protected void DownLoad(object sender, EventArgs e)
        {
           
            // The selected rows' RecordID values serve as the file ids.
            var AttachMent= this.gpnlAttachment.SelectionModel.Primary as RowSelectionModel;
            if(AttachMent.SelectedRows.Count>0)
            {
                // Several rows download as one package named by PackageName, and one row downloads
                // directly. With no selection nothing happens.
                if (AttachMent.SelectedRows.Count > 1)
                {
                    List<string> FileIds = AttachMent.SelectedRows.Select(p => p.RecordID).ToList();
                    FileHelper.DownLoadAttachmentsPackage(this.hdnPackageName.Text, FileIds, this.Page);
                }
                else
                {
                    FileHelper.DownLoadAttachment(AttachMent.SelectedRows[0].RecordID, this.Page);
                }
            }
        }
        public void RefreshAttachments()
        {
            this.gpnlAttachment.GetStore().Reload();
        }

        protected void Show(object sender, EventArgs e)
        {
            // Type, ObjectID and the application path go into the client call as literal
            // arguments, the last two wrapped in single quotes.
            X.AddScript("ShowwinFileUpload(" + Type.ToString() + ", '" + ObjectID
                +"','"+Request.ApplicationPath+"')");
        }
    }
}
