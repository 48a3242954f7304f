/*
 * Edits the items of one directory as a tree. The directory id comes from the PID query value on
 * the first load and is kept in hdnPID, because the later direct methods skip that step and read
 * it from there.
 */
using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.EAMS;
using ALSAREL.Core.Model;
using Ext.Net;
using System;
using System.Web;

namespace ALSAREL.Site.EAMS.Archives
{
    public partial class FileDirectoryEdit : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                string pid = Request.QueryString["PID"].ToString();
                this.hdnPID.Text = pid;

                InitDirectory();
            }
        }

        protected void RowSelect(object sender, DirectEventArgs e)
        {
        }

        private void InitDirectory()
        {
            bllDevice bll = new bllDevice();

            bll.InitDirectoryTree(this.tpnlFileDirectory.Root, this.hdnPID.Text);
        }

        [Ext.Net.DirectMethod]
        public bool DeleteDirectoryDetail(string PID)
        {
            bllDevice bll = new bllDevice();
            // -1 maps to false; any other result maps to true.
            return bll.DeleteDirectoryDetail(PID).Equals(-1) ? false : true;
        }

        [Ext.Net.DirectMethod]
        public bool SaveDirectoryDetail()
        {
            EAM_DIRECTORY_DETAIL model = Ext.Net.JSON.Deserialize<EAM_DIRECTORY_DETAIL>(this.hdnJson.Text);
            // The item always belongs to the directory in hdnPID, whatever the JSON carried.
            model.DIRECTORY_ID = this.hdnPID.Text;

            bllDevice bll = new bllDevice();

            // Items whose PARENT_ID is "SYSTEM" are refused before any insert or update, with an
            // alert and a return of false.
            if (model.PARENT_ID == "SYSTEM")
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>对不起，此条数据不能修改！</font>");
                return false;
            }
            else
            {
                // As with directory content, flag "1" inserts under a fresh GUID; otherwise the
                // update runs only if CheckDirectoryDetail accepts the model.
                if (this.hdnFlag.Text == "1")
                {
                    model.P_ID = CommonHelper.GetGuid;
                    return bll.InsertDirectoryDetail(model, new LoginUserInfo().UserID);
                }
                else
                {
                    if (bll.CheckDirectoryDetail(model))
                    {
                        return bll.UpdateDirectoryDetail(model, new LoginUserInfo().UserID);
                    }
                    else
                    {
                        ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>数据已经被修改，请刷新后重新操作！</font>");
                        return false;
                    }

                }
            }
        }

        [Ext.Net.DirectMethod]
        public string RefreshTree()
        {
            bllDevice bll = new bllDevice();
            // The tree is rebuilt into the panel's root, and the node collection that
            // InitDirectoryTree returns is sent to the client as JSON.
            NodeCollection tree = bll.InitDirectoryTree(this.tpnlFileDirectory.Root, this.hdnPID.Text);

            return tree.ToJson();
        }

    }
}
