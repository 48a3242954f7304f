/*
 * Lets the current user choose news types to subscribe to, and for each one whether to be notified
 * by message and/or email. The first load keeps the user's ID in a hidden field and builds a
 * checkbox tree of all news types. Subscribed types come out checked, and their flags are attached
 * to the nodes as boolean attributes. SaveNodeTree takes the client's selection as JSON and
 * replaces the user's subscription rows with it.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ext.Net;
using System.Collections.Generic;
using System.Linq;
using ALSAREL.Component.Tools.DotNetCode;

namespace ALSAREL.Site.SiteManagement.NoticeManagement
{
    public partial class UserNews : PageBase
    {
        Core.Bussiness.bllNotice _bllNotice = new Core.Bussiness.bllNotice();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                // Runs only on the initial load, so direct-method calls do not rebuild the tree.
                hidUserId.Text = ALSAREL.Component.Tools.DotNetUser.GetUser().UserID;
                this.InitNodeTree();
            }
        }

        /// <summary>
        /// 构造新闻类型树（带checkbox）
        /// </summary>
        private void InitNodeTree()
        {
            // The tree is built straight into the panel's root collection, which
            // InitCheckTreeByPositon clears first.
            InitCheckTreeByPositon(this.treeNodeTreeRoleConfig.Root, hidUserId.Text);
        }

        /// <summary>
        /// 保存数据（用户订阅的新闻类型）
        /// </summary>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        [DirectMethod]
        public bool SaveNodeTree(string strMsg)
        {
            // The result reflects only the last insert's affected-row count. An empty array
            // returns false and, because the delete is skipped, leaves the existing subscriptions
            // as they were.
            bool boolResuse = false;
            var aryParam = JSON.Deserialize<Dictionary<string, string>[]>(strMsg);
            string userId = ALSAREL.Component.Tools.DotNetUser.GetUser().UserID;
            //保存前,先删除该用户原有的订阅记录
           
                if (aryParam.Count() > 0)
                {
                    // Old rows are deleted before the new ones are inserted, so the saved set
                    // replaces the previous one rather than adding to it.
                    _bllNotice.DeleteUserNewsType(userId);
                }
                for (int i = 0; i < aryParam.Count(); i++)
                {
                    Core.Model.WELVALIA_USER_SUBSCRIBE item = new Core.Model.WELVALIA_USER_SUBSCRIBE();
                    item.USER_ID = userId;
                    item.P_ID = CommonHelper.GetGuid;
                    // Each element must carry NEWS_TYPE_ID, MESSAGE_FLAG and EMAIL_FLAG keys. A
                    // flag is stored as "1" only when it is exactly "true"; for example,
                    // {"MESSAGE_FLAG":"true","EMAIL_FLAG":"false"} stores "1" and "0".
                    item.NEWS_TYPE_ID = aryParam[i]["NEWS_TYPE_ID"].ToString();
                    item.MESSAGE_FLAG = aryParam[i]["MESSAGE_FLAG"].ToString()=="true"?"1":"0";
                    item.EMAIL_FLAG = aryParam[i]["EMAIL_FLAG"].ToString() == "true" ? "1" : "0";
                    item.CREATE_DATE = System.DateTime.Now;
                    boolResuse = _bllNotice.AddUserNewsType(item)>0;
                }
            
            return boolResuse;
        }

        /// <summary>
        /// 构造新闻类型树节点（带CHECKBOX）
        /// </summary>
        /// <param name="nodes">树节点</param>
        /// <param name="position">用户ID</param>
        /// <returns></returns>
        public NodeCollection InitCheckTreeByPositon(NodeCollection nodes, string position)
        {
            // When null is passed, a new collection is filled and returned. Otherwise the caller's
            // collection is cleared and refilled in place.
            if (nodes == null)
            {
                nodes = new NodeCollection();
            }

            // Clearing first means a second call rebuilds the tree instead of appending a second
            // root.
            nodes.Clear();
            Node node = new Node();
            node.NodeID = "100000";
            node.Text = "部门";//获取公司名称，而非显示100000
            node.Icon = Icon.Application;
            node.Expanded = true;
            // The root gets the same attribute set as the news-type nodes, with empty strings and
            // false flags. Raw mode writes the flag as a JavaScript literal, so the client sees a
            // boolean rather than the string "false".
            node.CustomAttributes.Add(new ConfigItem("ID", "100000", ParameterMode.Value));
            node.CustomAttributes.Add(new ConfigItem("PARENT_ID", "", ParameterMode.Value));
            node.CustomAttributes.Add(new ConfigItem("NAME", "", ParameterMode.Value));
            node.CustomAttributes.Add(new ConfigItem("URL", "", ParameterMode.Value));
            node.CustomAttributes.Add(new ConfigItem("MESSAGE_FLAG", "false", ParameterMode.Raw));
            node.CustomAttributes.Add(new ConfigItem("EMAIL_FLAG", "false", ParameterMode.Raw));
            
            nodes.Add(node);
            List<Core.Model.WELVALIA_NEWS_TYPE> newsTypelist = _bllNotice.GetNewsType();
            //查询此用户之前订阅的新闻类型
            List<Core.Model.WELVALIA_USER_SUBSCRIBE> dtSelect = _bllNotice.GetSelectNewsTypeByUser(ALSAREL.Component.Tools.DotNetUser.GetUser().UserID);
            // Top-level news types must have PARENT_ID "100000" to hang under this root.
            CreateCheckNodeTree(newsTypelist, node, "100000", 0, dtSelect);
            return nodes;
        }

        /// <summary>
        /// 构造新闻类型树(带Checkbox)
        /// </summary>
        /// <param name="_li">所有新闻类型</param>
        /// <param name="root">root 节点</param>
        /// <param name="strRootValue">父节点ID</param>
        /// <param name="intDepth">树的层级</param>
        /// <param name="dtSelect">已订阅的新闻类型</param>
        private void CreateCheckNodeTree(List<Core.Model.WELVALIA_NEWS_TYPE> _li, Node root, string strRootValue, int intDepth, List<Core.Model.WELVALIA_USER_SUBSCRIBE> dtSelect)
        {
            // Selects the direct children of strRootValue. The PARENT_ID links must form no cycle,
            // or the recursion never ends.
            List<Core.Model.WELVALIA_NEWS_TYPE> list = _li.Where(x => x.PARENT_ID == strRootValue).ToList();
            intDepth += 1;
            foreach (var pm in list)
            {
                Node childnode = new Node();

                string childnodetext = pm.NAME;
                string childnodevalue = pm.ID;
                childnode.Text = childnodetext;
                childnode.NodeID = childnodevalue;
                childnode.CustomAttributes.Add(new ConfigItem("ID", pm.ID.ToString(), ParameterMode.Value));
                childnode.CustomAttributes.Add(new ConfigItem("PARENT_ID", pm.PARENT_ID.ToString(), ParameterMode.Value));
                childnode.CustomAttributes.Add(new ConfigItem("NAME", pm.NAME, ParameterMode.Value));
                childnode.CustomAttributes.Add(new ConfigItem("URL", pm.URL,ParameterMode.Value));
                // A type counts as subscribed when some subscription row has its ID. The flags
                // come from the first matching row: "0" reads as false and any other value, such
                // as "1", as true. This matches the "1"/"0" values SaveNodeTree writes.
                if (dtSelect.Where(x => x.NEWS_TYPE_ID == childnodevalue).Count() > 0)
                {
                    childnode.CustomAttributes.Add(new ConfigItem("MESSAGE_FLAG", dtSelect.Where(x => x.NEWS_TYPE_ID == childnodevalue).FirstOrDefault().MESSAGE_FLAG == "0" ? "false" : "true", ParameterMode.Raw));
                    childnode.CustomAttributes.Add(new ConfigItem("EMAIL_FLAG", dtSelect.Where(x => x.NEWS_TYPE_ID == childnodevalue).FirstOrDefault().EMAIL_FLAG == "0" ? "false" : "true", ParameterMode.Raw));
                    childnode.Checked = true;
                    
                }
                else
                {
                    childnode.CustomAttributes.Add(new ConfigItem("MESSAGE_FLAG", "false", ParameterMode.Raw));
                    childnode.CustomAttributes.Add(new ConfigItem("EMAIL_FLAG", "false", ParameterMode.Raw));
                    childnode.Checked = false;
                }
                
                root.Children.Add(childnode);
                // Looks ahead for this type's children: with none the node becomes a leaf,
                // otherwise it expands and the method recurses with this type's ID as the parent.
                List<Core.Model.WELVALIA_NEWS_TYPE> tmp = _li.Where(x => x.PARENT_ID == pm.ID).ToList();
                if (tmp.Count == 0)
                {
                    childnode.Leaf = true;
                }
                else
                {
                    childnode.Expanded = true;
                    this.CreateCheckNodeTree(_li, childnode, pm.ID, intDepth, dtSelect);
                }
            }
        }
    }
}
