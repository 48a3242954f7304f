/*
 * Shows the appended functions as a one-level tree and lets the client edit, save and delete
 * functions through direct methods. BuildTree reads every function from the business layer and
 * hangs one leaf per function under a single expanded root. Page_Load fills the tree's own root,
 * while RefreshMenu builds a fresh collection and returns it as JSON. SaveFunction reads the edit
 * window's fields, which EditFunction fills beforehand, including the function ID.
 */
using System;
using System.Collections.Generic;
using System.Web;

using Ext.Net;

using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Model;

using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Component.Tools.DotNetUI;

namespace ALSAREL.Site.SiteManagement.AppendProperty
{
    public partial class AppendPropertyIndex : PageBase
    {
        /// <summary>
        /// Shared business object for all reads and writes on this page.
        /// </summary>
        bllAppend bll = new bllAppend();
        protected void Page_Load(object sender, EventArgs e)
        {
            // The server-side root is filled only on full loads; later refreshes go through
            // RefreshMenu.
            if (!X.IsAjaxRequest)
            {
                BuildTree(this.treeFunction.Root);
            }

        }
        /// <summary>
        /// 保存附加功能相关信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSaveFunction_Click(object sender, DirectEventArgs e)
        {
            // On success the window is hidden and a confirmation is shown; on failure nothing is
            // reported and the window stays open.
            if (SaveFunction())
            {
                this.winFunction.Hidden = true;
                X.MessageBox.Alert("成功", "<font color='green'>保存成功！</font>").Show();
                treeFunction.UpdateLayout();
            }
        }

        /// <summary>
        /// 保存功能菜单
        /// </summary>
        /// <returns> 保存成功返回true,否则返回false </returns>
        protected bool SaveFunction()
        {
            bool blFlag = false;
            WELVALIA_APPEND_FUNCTION model = new WELVALIA_APPEND_FUNCTION();
            // The ID is whatever EditFunction last placed in the field, so an edited function
            // keeps its key.
            model.PROPERTY_FUNCTION_ID = this.txtFunctionId.Text;
            model.PROPERTY_FUCTION_NAME = this.txtFunctionName.Text;
            model.PROPERTY_FUCTION_REMARK = this.txtFunctionRemark.Text;
            // Any row count above zero means the save worked.
            blFlag = (bll.SaveFunction(model) > 0 ? true : false);
            return blFlag;
        }

        /// <summary>
        /// 编辑附加功能函数
        /// </summary>
        /// <param name="strFunctionID"></param>
        [DirectMethod]
        public void EditFunction(string strFunctionID)
        {
            // Shows the window, then fills it from the stored function; the ID goes into the field
            // so the later save targets the same record.
            this.winFunction.Hidden = false;
            WELVALIA_APPEND_FUNCTION model = new WELVALIA_APPEND_FUNCTION();
            model = bll.GetFunctionByFunctionID(strFunctionID);
            this.txtFunctionName.Text = model.PROPERTY_FUCTION_NAME;
            this.txtFunctionRemark.Text = model.PROPERTY_FUCTION_REMARK;
            this.txtFunctionId.Value = strFunctionID;
        }

        /// <summary>
        /// 删除附加功能函数
        /// </summary>
        /// <param name="strFunctionID"></param>
        [DirectMethod]
        public void DeleteFunction(string strFunctionID)
        {
            // Only a positive count gives the message; a failed delete is silent and the tree is
            // not rebuilt here.
            if (bll.DeleteFunction(strFunctionID) > 0)
            {
                X.MessageBox.Alert("删除", "<font color='green'>删除成功！</font>").Show();
            }
        }

        /// <summary>
        /// 刷新树结构
        /// </summary>
        [DirectMethod]
        public string RefreshMenu()
        {
            // Passing null makes BuildTree create a new collection instead of filling the page
            // tree, so the result can be serialized and returned.
            NodeCollection listNodes = BuildTree(null);
            return listNodes.ToJson();
        }

        /// <summary>
        /// 生成树形菜单
        /// </summary>
        private NodeCollection BuildTree(NodeCollection nodes)
        {
            // With a given collection, the root is appended to it; with null, a new collection is
            // made.
            if (nodes == null)
                nodes = new NodeCollection();
            Node tnRoot = new Node();
            tnRoot.Text = "附加功能";
            tnRoot.Expanded = true;
            List<WELVALIA_APPEND_FUNCTION> list = bll.GetAllFunction();
            foreach (WELVALIA_APPEND_FUNCTION model in list)
            {
                Node tn = new Node();

                //子节点
                tn.Text = model.PROPERTY_FUCTION_NAME;
                string strNodeValue = model.PROPERTY_FUNCTION_ID;
                string strNodetext = model.PROPERTY_FUCTION_NAME;
                // The function ID becomes the node ID, so each leaf is keyed by its function.
                tn.NodeID = strNodeValue;
                tn.Icon=Icon.Application;
                tn.Leaf = true;
                // Every leaf links to the property list page. menu_id carries this page's own ID
                // query value, so Request["ID"] must be present whenever the tree is built, or
                // ToString throws.
                tn.Href = "AppendPropertyList.aspx"; 
                tn.CustomAttributes.Add(new ConfigItem("menu_id", Request["ID"].ToString(), ParameterMode.Value));
                tnRoot.Children.Add(tn);
            }
            nodes.Add(tnRoot);
            return nodes;
        }
    }
}
