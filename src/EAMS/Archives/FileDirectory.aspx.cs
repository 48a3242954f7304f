/*
 * Lists file directories in a grid and edits them. Store reads fill the grid from bllDevice.
 * btnSave_Click saves the JSON in hdnJson under the key in hdnPID, and DeleteDirectory removes one
 * directory by id; both reload the grid after success. GetGrid builds a tree panel of one
 * directory's items on the server and hands its configuration back to the client.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.EAMS;
using ALSAREL.Core.Model;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ext.Net;
using ALSAREL.Component.Tools.DotNetCode;

namespace ALSAREL.Site.EAMS.Archives
{
    /// <summary>
    /// 文件目录管理界面
    /// </summary>
    public partial class FileDirectory : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {

                // On the first full load, an ID in the request is looked up together with the edit
                // page's path, and the first cell of the first returned row is kept in
                // hdnDirectoryPageID.
                if (Request["ID"] != null)
                {
                    bllMenu _menu = new bllMenu();
                    this.hdnDirectoryPageID.Text = _menu.GetSubPageMenuID(Request["ID"].ToString(), "~/EAMS/Archives/FileDirectoryEdit.aspx").Rows[0][0].ToString();
                }


            }
        }

        protected void LoadDirectory(object sender, StoreReadDataEventArgs e)
        {
            bllDevice bll = new bllDevice();


            List<EAM_DIRECTORY> device = bll.GetDirectory();

            this.gpnlDirectory.GetStore().DataSource = device;
            this.gpnlDirectory.GetStore().DataBind();



        }

        protected void btnSave_Click(object sender, DirectEventArgs e)
        {
            EAM_DIRECTORY model = Ext.Net.JSON.Deserialize<EAM_DIRECTORY>(this.hdnJson.Text);
            bllDevice bll = new bllDevice();
            // A result of -1 counts as failure; any other value shows success and reloads the grid
            // so it reflects the save.
            if (bll.SaveDirectory(model, new LoginUserInfo().UserID, this.hdnPID.Text) != -1)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='green'>保存成功！</font>");
                this.gpnlDirectory.GetStore().Reload();
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>保存失败！</font>");
            }
        }

        [Ext.Net.DirectMethod]
        public void DeleteDirectory(string PID)
        {
            bllDevice bll = new bllDevice();
            if (bll.DeleteDirectory(PID) != -1)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='green'>删除成功！</font>");
                this.gpnlDirectory.GetStore().Reload();
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>删除失败！</font>");
            }
            // The detail form is hidden and cleared whether or not the delete succeeded.
            this.fplDetail.Hide();
            this.fplDetail.Reset(false);
        }

        /// <summary>
        /// Because it is static, it has no page controls: it builds the TreePanel from scratch,
        /// fills its root with the items of directory parameters["id"], and returns the panel's
        /// configuration string for a component loader on the client to render. The "id" key must
        /// be present, or the dictionary indexer throws.
        /// </summary>
        [Ext.Net.DirectMethod]
        public static string GetGrid(Dictionary<string, string> parameters)
        {

            string id = "";
            id = parameters["id"];
            List<EAM_DIRECTORY_DETAIL> DIREC = new List<EAM_DIRECTORY_DETAIL>();
            bllDevice _bllDevice = new bllDevice();

            TreePanel tp = new TreePanel();
            tp.MarginSpec = "5 5 5 5";
            tp.Frame = true;
            tp.RootVisible = false;
            tp.ForceFit = true;
            tp.AutoScroll = true;
            tp.Height = 400;

            tp.Store.Add(
               new TreeStore
                   {
                       Model =
                       {
                           new Model
                           {
                               // Tree records are keyed by P_ID, and the model lists the item
                               // fields that the columns and nodes can read.
                               IDProperty = "P_ID",
                               Fields =
                               {
                                   new ModelField("P_ID", ModelFieldType.String),
                                   new ModelField("DIRECTORY_ID", ModelFieldType.String),
                                   new ModelField("PARENT_ID", ModelFieldType.String),
                                   new ModelField("ITEM_NAME", ModelFieldType.String),
                                   new ModelField("ITEM_DSCR", ModelFieldType.String),
                                   new ModelField("SEQ_NO", ModelFieldType.Int),
                                   new ModelField("CREATE_USER", ModelFieldType.String),
                                   new ModelField("CREATE_DATE", ModelFieldType.Date),
                                   new ModelField("MODIFY_DATE", ModelFieldType.Date)
                               }
                           }
                       }
                   });
            // The first column is a TreeColumn, so item names carry the expand and collapse
            // structure, and descriptions appear in a plain column beside them.
            tp.ColumnModel.Columns.Add(new TreeColumn { Text = "目录项名",  DataIndex = "ITEM_NAME" });
            tp.ColumnModel.Columns.Add(new Column { Text = "目录项描述", DataIndex = "ITEM_DSCR" });
            TreePanel tpnlMenusForRole = tp;

            _bllDevice.InitDirectoryTree(tpnlMenusForRole.Root, id);
            return Ext.Net.ComponentLoader.ToConfig(tpnlMenusForRole);
            
        }
    }
}
