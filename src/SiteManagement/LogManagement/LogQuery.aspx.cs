/*
 * Runs a filtered log search. The first load seeds today-to-tomorrow dates, an all-applications
 * combo entry and a log-type tree, all keyed on the root value 100000. The grid store's read
 * handler gathers the current start date, end date, application, log type and user name and asks
 * bllLog.GetLog for the rows; the search button only reloads that store. The type tree is built
 * recursively from the flat list that bllLog.GetLogType returns, linking each type to its parent
 * ID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using Ext.Net;

using ALSAREL.Core.Model;
using ALSAREL.Core.Bussiness;


namespace ALSAREL.Site.SiteManagement.LogManagement
{
    public class LogQuery : PageBase
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected Ext.Net.Hidden hdLogType;
        protected Ext.Net.DateField dfStart;
        protected Ext.Net.DateField dfEnd;
        protected Ext.Net.ComboBox cbApp;
        protected Ext.Net.Store appStore;
        protected Ext.Net.DropDownField ddfType;
        protected Ext.Net.TreePanel logTypeTree;
        protected Ext.Net.TextField tfUser;
        protected Ext.Net.Button btnSearch;
        protected Ext.Net.GridPanel logGrid;
        protected Ext.Net.Store logStore;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                // The date fields get today and tomorrow as text; the read handler later casts
                // their Value to DateTime, so it relies on these fields holding a parsed date.
                this.dfStart.Text = DateTime.Now.ToString();
                this.dfEnd.Text = DateTime.Now.AddDays(1).ToString();
                // 100000 is the NodeID of the root tree node added in BindLogType, so the default
                // type filter matches that root entry.
                hdLogType.Value = "100000";
                BindLogApp();
                BindLogType();
            }
        }

        /// <summary>
        /// 数据源
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void logStore_ReadData(object sender, StoreReadDataEventArgs e)
        {
            
            // Both dates are cut to yyyy-MM-dd, so any time of day held in the fields is ignored
            // by the query.
            string starttime = ((DateTime)(Object)this.dfStart.Value).ToString("yyyy-MM-dd");
            string endtime = ((DateTime)(Object)this.dfEnd.Value).ToString("yyyy-MM-dd");
            string appname = this.cbApp.SelectedItem.Value;
            string logtype = hdLogType.Value.ToString();
            string username = this.tfUser.Text;
            //从日志Bll中获取日志表数据
            this.logStore.DataSource = bllLog.GetLog(starttime, endtime, username, logtype, appname);
            this.logStore.DataBind();

        }

        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSearch_DirectClick(object sender, DirectEventArgs e)
        {
            // Reloading logStore requests its data again; the filter values are gathered at read
            // time, not here.
            this.logStore.Reload();
        }

        /// <summary>
        /// 绑定日志应用
        /// </summary>
        protected void BindLogApp()
        {
            DataTable appTable = bllLog.GetLogApp();
            this.appStore.DataSource = appTable;
            this.appStore.DataBind(); ;
            // The all-applications entry with value 100000 is inserted at index 0 after the bind
            // and then selected, so an untouched combo sends 100000 as appname.
            this.cbApp.Items.Insert(0, new Ext.Net.ListItem("全部", "100000"));
            this.cbApp.SelectedItems.Add(new Ext.Net.ListItem("100000"));

        }

        /// <summary>
        /// 绑定日志类型
        /// </summary>
        private void BindLogType()
        {
            Node node = new Node();
            node.NodeID = "100000";
            node.Text = "全部";
            node.Icon = Icon.Application;
            node.Expanded = true;
            this.logTypeTree.Root.Add(node);
            List<WELVALIA_LOG_TYPE> li = bllLog.GetLogType();
            // The recursion starts at parent ID 100000, so only types whose PARENT_TYPE_ID is
            // 100000 hang directly under the root node.
            CreateTree(li, node, 100000, 0);

        }

        /// <summary>
        /// 获取分类信息
        /// </summary>
        /// <param name="li"></param>
        /// <param name="tnRoot"></param>
        /// <param name="strRootValue"></param>
        /// <param name="intDepth"></param>
        private void CreateTree(List<WELVALIA_LOG_TYPE> li, Node tnRoot, decimal strRootValue, int intDepth)
        {
            // Each level scans the whole list for children of strRootValue, so a type whose parent
            // never appears in the chain from the root is left out of the tree.
            List<WELVALIA_LOG_TYPE> finder = li.FindAll(pm1 => pm1.PARENT_TYPE_ID == strRootValue);
            intDepth += 1;
            foreach (WELVALIA_LOG_TYPE pm in finder)
            {
                Node subNode = new Node();
                string strValue = pm.TYPE_ID.ToString();
                string strText = pm.TYPE_NAME;
                subNode.Text = strText;
                subNode.NodeID = strValue;
                tnRoot.Children.Add(subNode);
                // A second scan decides the node's kind: with no children it becomes a leaf,
                // otherwise it is expanded and filled by recursing with its TYPE_ID.
                List<WELVALIA_LOG_TYPE> finder2 = li.FindAll(pm2 => pm2.PARENT_TYPE_ID == pm.TYPE_ID);
                if (finder2.Count == 0)
                {
                    subNode.Leaf = true;
                }
                else
                {
                    subNode.Expanded = true;
                    CreateTree(li, subNode, pm.TYPE_ID, intDepth);
                }
            }
        }

    }
}
