/*
 * Manages content entries attached to items of a file directory tree. The tree is built once on a
 * full page load. The content grid and the datasource picker are filled through store reads.
 * Entries are saved and deleted through direct methods, with the selected item's id carried in
 * hdnPID and the pending record as JSON in hdnJson.
 */
using Newtonsoft.Json.Linq;
using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.EAMS;
using ALSAREL.Core.Bussiness.WELVALIA;
using ALSAREL.Core.Model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using Ext.Net;


namespace ALSAREL.Site.EAMS.Archives
{
    public partial class DirectoryContent : PageBase
    {

        protected void Page_Load(object sender, EventArgs e)
        {
            // Ajax store reads and direct methods also pass through Page_Load, so this guard keeps
            // the tree from being rebuilt on each of them.
            if (!X.IsAjaxRequest)
            {
                InitDirectory();

            }
        }

        private void InitDirectory()
        {
            bllDevice bll = new bllDevice();

            bll.InitFileDirectoryTree(this.tpnlFileDirectory.Root);
        }

        protected void LoadDatasource(object sender, StoreReadDataEventArgs e)
        {
            bllDictionary bll = new bllDictionary();
            // The choices come from the dictionary under the EAM_DIRECTORY_CONTENT / DATASOURCE
            // keys.
            DataTable dt = bll.GetDictionary("EAM_DIRECTORY_CONTENT", "DATASOURCE");

            this.sbxDatasource.GetStore().DataSource = dt;
            this.sbxDatasource.GetStore().DataBind();
        }

        protected void LoadContent(object sender, StoreReadDataEventArgs e)
        {
            bllDevice bll = new bllDevice();


            List<EAM_DIRECTORY_CONTENT> device = bll.GetDirectoryContent(hdnPID.Text);

            this.gpnlContent.GetStore().DataSource = device;
            this.gpnlContent.GetStore().DataBind();
        }

        protected void RowSelect(object sender, DirectEventArgs e)
        {

        }

        [Ext.Net.DirectMethod]
        public bool SaveDirectoryContent()
        {
            EAM_DIRECTORY_CONTENT model = Ext.Net.JSON.Deserialize<EAM_DIRECTORY_CONTENT>(this.hdnJson.Text);
            model.DATASOURCE_TYPE_DSCR = this.sbxDatasourceType.SelectedItem.Text;
            model.DATASOURCE_NAME = this.sbxDatasource.SelectedItem.Text;
            model.DIRECTORY_ITEM_PID = this.hdnPID.Text;

            bllDevice bll = new bllDevice();

            // hdnFlag "1" marks a new entry, which gets a fresh GUID as its key. Any other value
            // updates the entry, but only after CheckDirectoryContent accepts the model; otherwise
            // an alert is shown and false is returned.
            if (this.hdnFlag.Text == "1")
            {
                model.P_ID = CommonHelper.GetGuid;
                return bll.InsertDirectoryContent(model, new LoginUserInfo().UserID);
            }
            else
            {
                if (bll.CheckDirectoryContent(model))
                {
                    return bll.UpdateDirectoryContent(model, new LoginUserInfo().UserID);
                }
                else
                {
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>数据已经被修改，请刷新后重新操作！</font>");
                    return false;
                }
            }
        }

        [Ext.Net.DirectMethod]
        public bool DeleteDirectoryContent(string PID)
        {
            bllDevice bll = new bllDevice();
            // A result of -1 maps to false; any other value, including 0, maps to true.
            return bll.DeleteDirectoryContent(PID).Equals(-1) ? false : true;
        }
    }
}
