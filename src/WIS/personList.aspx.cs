/*
 * Lets the user pick a department from a tree and lists that department's people in a grid. The
 * tree is filled on the first full load by bllDeviceClassification.InitDepartmentTree. InitTreeOrg
 * and CreateTree offer another builder that adds a root node with id "100000" and nests
 * organizations under it by PARENT_ID. Person rows are reloaded through Loaduserinfo for the
 * department id held in hdnDepartment. The class derives directly from System.Web.UI.Page rather
 * than PageBase.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using Ext.Net;
using ALSAREL.Core.Bussiness;

namespace ALSAREL.Site.WIS
{
    public partial class personList : System.Web.UI.Page
    {
        private ALSAREL.Core.Bussiness.DMS.bllPublicDocument _bllPublicDocument = new ALSAREL.Core.Bussiness.DMS.bllPublicDocument();
        bllOrganizaManage _bllOrganizaManage = new bllOrganizaManage();
        private ALSAREL.Core.Bussiness.bllUserInfo _bllUserInfo = new ALSAREL.Core.Bussiness.bllUserInfo();
        protected void Page_Load(object sender, EventArgs e)
        {
            // The tree is built only on the first full request, since AJAX calls reuse what is
            // already on the client.
            if (!X. IsAjaxRequest)
            {
                this.InitDepartment();
            }
        }
        #region treePanel


        private void InitDepartment()
        {
            ALSAREL.Core.Bussiness.EAMS.bllDeviceClassification _bllDeviceClassification = new ALSAREL.Core.Bussiness.EAMS.bllDeviceClassification();
            // Nodes are added under the tree panel's own root, so the tree gets no extra wrapper
            // node.
            _bllDeviceClassification.InitDepartmentTree(this.treePanelDepart.Root);
        }

        /// <summary>
        /// 树组织机构
        /// </summary>
        /// <param name="nodes"></param>
        /// <returns></returns>
        public NodeCollection InitTreeOrg(NodeCollection nodes)
        {
            // A null collection is replaced with a new one, so callers may pass null and still get
            // the filled collection back.
            if (nodes == null)
            {
                nodes = new NodeCollection();
            }
            Node tnRoot = new Node();
            tnRoot.NodeID = "100000";
            tnRoot.Text = "部门";
            tnRoot.Icon = Icon.Application;
            tnRoot.Expanded = true;
            // The root node lists itself as its own parent, and its id "100000" is the value that
            // top-level organizations carry in PARENT_ID.
            tnRoot.CustomAttributes.Add(new ConfigItem() { Name = "ORGANIZATION_ID", Value = "100000", Mode = ParameterMode.Value });
            tnRoot.CustomAttributes.Add(new ConfigItem() { Name = "PARENT_ID", Value = "100000", Mode = ParameterMode.Value });
            tnRoot.CustomAttributes.Add(new ConfigItem() { Name = "ORGANIZATION_CODE", Value = "", Mode = ParameterMode.Value });
            tnRoot.CustomAttributes.Add(new ConfigItem() { Name = "ORGANIZATION_NAME", Value = "部门", Mode = ParameterMode.Value });
            nodes.Add(tnRoot);

            List<ALSAREL.Core.Model.WELVALIA_ORGANIZATION> lisOrg
                = _bllOrganizaManage.GetList();

            // Every organization whose PARENT_ID is "100000" becomes a child of this root, and
            // their descendants are nested below them by recursion.
            CreateTree(lisOrg, tnRoot, "100000", 0);
            return nodes;
        }

        /// <summary>
        /// 生成组织机构树
        /// </summary>
        /// <param name="li"></param>
        /// <param name="tnRoot"></param>
        /// <param name="strRootValue"></param>
        /// <param name="intDepth"></param>
        private void CreateTree(List<ALSAREL.Core.Model.WELVALIA_ORGANIZATION> li, Node tnRoot, string strRootValue, int intDepth)
        {
            // Children are found by comparing each PARENT_ID string with strRootValue. For A with
            // parent "100000" and B with parent A's id, A is hung under the root and B under A.
            List<ALSAREL.Core.Model.WELVALIA_ORGANIZATION> li2 =
                li.FindAll(delegate (ALSAREL.Core.Model.WELVALIA_ORGANIZATION pm1)
                {
                    return pm1.PARENT_ID == strRootValue;
                });
            // The depth is only incremented and passed down; it does not limit the recursion.
            intDepth++;
            foreach (ALSAREL.Core.Model.WELVALIA_ORGANIZATION pm in li2)
            {
                Node tnChole = new Node();
                string strID = pm.ORGANIZATION_ID.ToString();
                string strText = pm.ORGANIZATION_NAME.ToString();
                tnChole.Text = strText;
                tnChole.NodeID = strID;
                //treeNode节点里保存值
                tnChole.CustomAttributes.Add(new ConfigItem() { Name = "ORGANIZATION_ID", Value = pm.ORGANIZATION_ID.ToString(), Mode = ParameterMode.Value });
                tnChole.CustomAttributes.Add(new ConfigItem() { Name = "PARENT_ID", Value = pm.PARENT_ID.ToString(), Mode = ParameterMode.Value });
                tnChole.CustomAttributes.Add(new ConfigItem() { Name = "ORGANIZATION_CODE", Value = pm.ORGANIZATION_CODE, Mode = ParameterMode.Value });
                tnChole.CustomAttributes.Add(new ConfigItem() { Name = "ORGANIZATION_NAME", Value = pm.ORGANIZATION_NAME, Mode = ParameterMode.Value });
                tnRoot.Children.Add(tnChole);
                List<ALSAREL.Core.Model.WELVALIA_ORGANIZATION> li3 =
                    li.FindAll(delegate (ALSAREL.Core.Model.WELVALIA_ORGANIZATION pm2)
                    {
                        return pm2.PARENT_ID == pm.ORGANIZATION_ID;
                    });
                // A second scan of the whole list decides the node's shape: with no children it is
                // marked a leaf, otherwise it is expanded and filled by a recursive call.
                if (li3.Count == 0)
                {
                    tnChole.Leaf = true;
                }
                else
                {
                    tnChole.Expanded = true;
                    CreateTree(li, tnChole, pm.ORGANIZATION_ID, intDepth);
                }
            }
        }
        #endregion



        /// <summary>
        /// 载入人员信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Loaduserinfo(object sender, StoreReadDataEventArgs e)
        {
            // Reads the people for the department id currently in hdnDepartment and rebinds the
            // person grid.
            DataTable dt = _bllUserInfo.getListByOrgID_1(this.hdnDepartment.Text);
            this.personStore.DataSource = dt;
            this.personStore.DataBind();
        }

    }
}
