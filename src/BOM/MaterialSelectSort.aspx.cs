/*
 * Shows the material sort tree for selection, built by bllMaterialList on the first full request.
 * RefreshProduce rebuilds it through InitDevTree using the text in tfdDEVName and returns the
 * nodes as JSON.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Ext.Net;
using ALSAREL.Core.Model;
using ALSAREL.Core.Bussiness;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness.BOM;


namespace ALSAREL.Site.BOM
{
    public partial class MaterialSelectSort : PageBase
    {
        bllMaterial _bllMaterial = new bllMaterial();
        bllMaterialSort _bllMaterialSort = new bllMaterialSort();
        bllMaterialList _bllMaterialList = new bllMaterialList();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                _bllMaterialList.InitTree(this.treePanel.Root);
            }
        }

        #region 刷新分类

        [DirectMethod]
        public string RefreshProduce()
        {
            // The tree is rebuilt into treePanel.Root using the name typed in tfdDEVName, read
            // from the submitted field value.
            NodeCollection tempNodes = _bllMaterialList.InitDevTree(this.treePanel.Root, this.tfdDEVName.Text);

            return tempNodes.ToJson();
        }

        #endregion
    }
}
