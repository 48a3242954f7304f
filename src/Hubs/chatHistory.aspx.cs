/*
 * Builds the user tree of the chat-history page and opens the conversation with the user named in
 * the query string. On the first, non-Ajax load it copies ToUserId and ToUserName into hidden
 * fields. It then fills the tree with all users visible to the logged-in user and queues a client
 * call to toUserClick with those two values. Clicking a tree item calls the client function
 * onTreeItemClick.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ext.Net;
using System.Data;
using ALSAREL.Core.Bussiness;

namespace ALSAREL.Site.Hubs
{
    public partial class chatHistory : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                // Both query keys must be present; a missing key gives null and ToString throws.
                hdnToUserId.Value = Context.Request["ToUserId"].ToString();
                hdnToUserName.Value = Context.Request["ToUserName"].ToString();
                this.InitUserTree();
                // JavaScriptStringEncode escapes quotes and backslashes, so the values can sit
                // inside the single-quoted arguments of the generated call.
                X.Js.AddScript("toUserClick('" + HttpUtility.JavaScriptStringEncode(Convert.ToString(hdnToUserId.Value)) + "','" + HttpUtility.JavaScriptStringEncode(Convert.ToString(hdnToUserName.Value)) + "');");
            }
        }

        private void InitUserTree()
        {
            this.tpUser.Items.Clear();
            bllUserManage bllUM = new bllUserManage();
            DataTable dt = bllUM.GetAllUser(new LoginUserInfo().UserID);
            if (dt != null)
            {
                // The fixed root uses id "100000", so only rows whose PARENT_ID is "100000" are
                // attached directly beneath it.
                Node root = new Node();                
                root.NodeID = "100000";
                root.Text = "总公司";
                root.Expanded = true;
                tpUser.Root.Add(root);
                this.tpUser.Listeners.ItemClick.Handler = " e.stopEvent(); onTreeItemClick(record);";
                // Starts the recursive build at the root value with depth 0.
                this.CreateUserTree(dt, root, "100000", 0);
                this.panelUser.UpdateContent();
            }
        }

        /// <summary>
        /// Recursively attaches to tnRoot every row whose PARENT_ID equals strRootValue. A row with
        /// TYP "USER" becomes a leaf. Any other row becomes an expanded group, and its USER_ID
        /// becomes the parent value for the next level. For example, a group row with USER_ID "G1"
        /// pulls in every row whose PARENT_ID is "G1".
        /// </summary>
        private void CreateUserTree(DataTable dtNode, Node tnRoot, string strRootValue, int intDepth)
        {
            DataView dvSearch = new DataView(dtNode);
            dvSearch.RowFilter = "PARENT_ID= '" + strRootValue + "'";
            intDepth++;
            if (dvSearch.Count > 0)
            {
                foreach (DataRowView dr in dvSearch)
                {
                    Node child = new Node();
                    string value = dr["USER_ID"].ToString();
                    string text = dr["USER_NAME"].ToString();
                    child.Text = text;
                    child.NodeID = value;
                    tnRoot.Children.Add(child);
                    // STATE and TYP are copied onto the node as custom attributes so client script
                    // can read them from the clicked record.
                    child.CustomAttributes.Add(new ConfigItem("STATE", dr["STATE"].ToString(), ParameterMode.Value));
                    child.CustomAttributes.Add(new ConfigItem("TYP", dr["TYP"].ToString(), ParameterMode.Value));

                    if (dr["TYP"].ToString() == "USER")
                    {
                        child.Icon = Icon.User;
                        child.Leaf = true;
                    }
                    else
                    {
                        child.Expanded = true;
                        child.Icon = Icon.GroupGreen;
                        this.CreateUserTree(dtNode, child, dr["USER_ID"].ToString(), intDepth);
                    }
                    
                }

            }         

        }

         
    }
}
