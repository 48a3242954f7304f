/*
 * Shows the archives for one object in a paged grid, with upload buttons and a delete column.
 * Page_Load takes the object ID from the query string and chooses which of the two upload buttons
 * to show from the request path. BindArchives fills the grid's store one page at a time. Show
 * opens the upload window through client script.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;

namespace ALSAREL.Site.UserControls
{
	public class wucArchivesUploaderExtend : System.Web.UI.UserControl
	{
		protected Ext.Net.Hidden hidObjectID;
		protected Ext.Net.Hidden hdnPackageName;
		protected Ext.Net.GridPanel gpnlAcrhives;
		protected Ext.Net.Button btnFileUpload;
		protected Ext.Net.Button btnFileUpload2;
		protected Ext.Net.ImageCommandColumn colDelete;
		protected Ext.Net.GridView GridView1;
		protected Ext.Net.PagingToolbar PagingToolBar1;
		protected Ext.Net.Window winFileUpload;

		protected void Page_Load(object sender, EventArgs e)
		{
			// This runs after the host page's own Load, so the objectId query value replaces any
			// ObjectID the host set in its Page_Load.
			this.hidObjectID.Text = Request.QueryString["objectId"];
			// On DeliveryRecordList or AfterSalesManage paths without a ProcessInstanceID, the
			// second upload button is shown; otherwise the first is, and exactly one of the two is
			// hidden.
			if ((Request.Path.IndexOf("DeliveryRecordList") != -1 || Request.Path.IndexOf("AfterSalesManage") != -1) && Request.QueryString["ProcessInstanceID"] == null)
			{
				this.btnFileUpload.Hidden = true;
			}
			else
			{
				this.btnFileUpload2.Hidden = true;
			}
			// The delete column is only set on full page loads, so CanDelete must be set before
			// this control loads and has no effect during Ext.Net ajax requests.
			if (!Ext.Net.X.IsAjaxRequest)
			{
				if (canDelete)
				{
					this.colDelete.Show();
				}
				else
				{
					this.colDelete.Hide();
				}
			}
		}


		/// <summary>
		/// The delete column is shown unless a host sets CanDelete to false.
		/// </summary>
		private bool canDelete = true;

		public bool CanDelete
		{
			set { this.canDelete = value; }
			get { return this.canDelete; }
		}

		public bool CanUpload
		{
			// Page_Load can hide this button by path regardless of the value set here.
			set { this.btnFileUpload.Hidden = !value; }
			get { return !this.btnFileUpload.Hidden; }
		}

		public string Title
		{
			get { return this.winFileUpload.Title; }
			set { this.winFileUpload.Title = value; }
		}

		public string Text
		{
			get { return this.btnFileUpload.Text; }
			set { this.btnFileUpload.Text = value; }
		}

		public string ObjectID
		{
			set { this.hidObjectID.Text = value; }
			get { return this.hidObjectID.Text; }
		}

		public Ext.Net.Icon Icon
		{
			get { return this.btnFileUpload.Icon; }
			set { this.btnFileUpload.Icon = value; }
		}

		public System.Web.UI.WebControls.Unit Width
		{
			set { this.gpnlAcrhives.Width = value; }
			get { return this.gpnlAcrhives.Width; }
		}

		public System.Web.UI.WebControls.Unit Height
		{
			set { this.gpnlAcrhives.Height = value; }
			get { return this.gpnlAcrhives.Height; }
		}

		/// <summary>
		/// 打包下载的包名称
		/// </summary>
		public string PackageName
		{
			set { this.hdnPackageName.Text = value; }
			get { return this.hdnPackageName.Text; }
		}

		protected void DeleteArchives(object sentder, Ext.Net.DirectEventArgs e)
		{
		}

		/// <summary>
		///  动态数据源绑定
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void BindArchives(object sender, Ext.Net.StoreReadDataEventArgs e)
		{
			int pageIndex = e.Page;
			int limit = e.Limit;
			try
			{
				// Rows come from the FileHelper in the WIS namespace, keyed by the hidden object
				// ID, and are cut to the page and limit the store asked for. Any error leaves the
				// store without data.
				DataTable AttachmentsTable = ALSAREL.Site.WIS.FileHelper.GetArchives(hidObjectID.Text);
				this.gpnlAcrhives.GetStore().DataSource = ALSAREL.Component.Tools.DotNetData.DataTableHelper.GetPagedTable(AttachmentsTable, pageIndex, limit);
				this.gpnlAcrhives.GetStore().DataBind();
			}
			catch (Exception)
			{
			}
		}

		public void RefreshAcrhives()
		{
			gpnlAcrhives.GetStore().Reload();
		}

		protected void Show(object sender, EventArgs e)
		{
			// The object ID and application path are JavaScript-encoded before being placed inside
			// the quoted arguments of the ShowwinFileUpload call.
			Ext.Net.X.AddScript("ShowwinFileUpload('" + HttpUtility.JavaScriptStringEncode(ObjectID) + "','" + HttpUtility.JavaScriptStringEncode(Request.ApplicationPath) + "')");
		}
	}
}
