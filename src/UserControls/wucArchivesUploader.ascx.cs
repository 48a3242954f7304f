/*
 * Exposes settings of an archive-upload control by forwarding them to Ext.Net controls declared in
 * its markup. Type and ObjectID are kept in hidden fields, so they travel with the page. Title
 * sets the upload window, and Text, Margin and Icon set the upload button.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using ALSAREL.Component.Tools.DotNetData;
using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Model;

namespace ALSAREL.Site.UserControls
{
	public class wucArchivesUploader : System.Web.UI.UserControl
	{
		protected Ext.Net.Hidden hidType;
		protected Ext.Net.Hidden hidObjectID;
		protected Ext.Net.Button btnFileUpload;
		protected Ext.Net.Window winFileUpload;

		protected void Page_Load(object sender, EventArgs e)
		{

		}

		public int Type
		{
			set { this.hidType.Text = value.ToString(); }
			// Reading Type parses the hidden text each time, so it throws if Type was never set or
			// the text is not numeric.
			get { return int.Parse(this.hidType.Text); }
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

		public int? Margin
		{
			get { return this.btnFileUpload.Margin; }
			set { this.btnFileUpload.Margin = value; }
		}

		public Ext.Net.Icon Icon
		{
			get { return this.btnFileUpload.Icon; }
			set { this.btnFileUpload.Icon = value; }
		}
	}
}
