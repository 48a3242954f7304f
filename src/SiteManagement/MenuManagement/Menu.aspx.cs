/*
 * Administers the site menu tree. The first full load fills the tree panel through bllMenu, and
 * direct methods called from the client save, reorder, delete and reload nodes. Selecting a row
 * loads that menu into the detail form and stores its ID and parent in hidden fields. The save
 * button reads those fields back, creating a menu with a new GUID when no ID is held and updating
 * the menu otherwise. The value 100000 is the root menu ID throughout: a parent of 100000 makes a
 * top-level menu of type 1, and any other parent gives type 2.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Ext.Net;
using ALSAREL.Component.Tools;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Model;
using ALSAREL.Core.Bussiness;
using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Site.UserControls;
using PELTARO.Component.Logging;

namespace ALSAREL.Site.SiteManagement.MenuManagement
{
    public class Menu : PageBase
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected Ext.Net.ResourceManager MainResourceMgr;
        protected Ext.Net.Hidden hdD_PARENTID;
        protected Ext.Net.Hidden hdD_MENUID;
        protected Ext.Net.Hidden hidIconName;
        protected Ext.Net.Hidden hidMenuId;
        protected Ext.Net.Hidden hidParentId;
        protected ALSAREL.Site.UserControls.wucButtonTools buttonTools;
        protected Ext.Net.TreePanel treeNodeConfigList;
        protected Ext.Net.TreeStore treeStore;
        protected Ext.Net.Model Model2;
        protected Ext.Net.TreeColumn TreeColumn1;
        protected Ext.Net.Column Column1;
        protected Ext.Net.Column Column2;
        protected Ext.Net.CheckColumn Column8;
        protected Ext.Net.Panel pnlMenuDetail;
        protected Ext.Net.FormPanel fplDetail;
        protected Ext.Net.TextField txtMenuName;
        protected Ext.Net.TextField txtMenuTitle;
        protected Ext.Net.TextArea txtMenuUrl;
        protected Ext.Net.SelectBox sbxType;
        protected Ext.Net.Checkbox cbxEnabled;
        protected Ext.Net.Panel pnlIcon;
        protected System.Web.UI.HtmlControls.HtmlImage images;
        protected Ext.Net.Label lblName;
        protected Ext.Net.Menu menuRight;

        protected void Page_Load(object sender, EventArgs e)
        {
            // The tree is built only on the first plain request, when it is neither a postback nor
            // an Ext.Net Ajax call.
            if (!IsPostBack && !X.IsAjaxRequest)
            {
                InitTree();
            }
        }

        /// <summary>
        /// 初始化树
        /// </summary>
        private void InitTree()
        {
            string strUserId = DotNetUser.GetUser().UserID;
            bllMenu bller = new bllMenu();
            // InitMenuTree receives the panel's root node, so the tree is filled before the
            // initial render.
            NodeCollection nc = bller.InitMenuTree(treeNodeConfigList.Root);
        }

        #region 自定义事件

        /// <summary>
        /// 保存节点
        /// </summary>
        /// <param name="strMenuId"></param>
        /// <param name="strMenuName"></param>
        /// <param name="strMenuParent"></param>
        /// <param name="strMenuTitle"></param>
        /// <param name="strMenuUrl"></param>
        /// <param name="strMenuIcon"></param>
        /// <param name="strEnabled"></param>
        /// <returns></returns>
        [DirectMethod]
        public bool SaveNode(string strMenuId, string strMenuName, string strMenuParent, string strMenuTitle, string strMenuUrl, string strMenuIcon, string strEnabled)
        {
            bllMenu bller = new bllMenu();
            WELVALIA_MENU em = new WELVALIA_MENU();
            em.MENU_ID = strMenuId;
            em.MENU_NAME = strMenuName;
            em.PARENT_ID = strMenuParent;
            em.MENU_TITLE = strMenuTitle;
            em.NAVIGATE_URL = strMenuUrl;
            em.MENU_IMG = strMenuIcon;

            // Menus directly under 100000 get type 1 and all others get type 2, the same rule
            // btnSave_Click applies.
            em.MENU_TYPE = (strMenuParent.Equals("100000") ? 1: 2);
            // strEnabled must be numeric text such as "1" or "0"; decimal.Parse throws on anything
            // else.
            em.ENABLE = decimal.Parse(strEnabled);
           
            // Any result other than -1, including 0, counts as success.
            return bller.SaveMenu(em).Equals (-1) ?false:true ;
        }
        /// <summary>
        /// 更新节点顺序
        /// </summary>
        /// <param name="strMenuId"></param>
        /// <param name="strOppMenuId"></param>
        /// <param name="strPosition"></param>
        /// <param name="strOldParent"></param>
        /// <param name="strNewParent"></param>
        /// <param name="intOldSeq"></param>
        /// <param name="intNewSeq"></param>
        /// <returns></returns>
        [DirectMethod]
        public bool ChangeSeq(string strMenuId, string strOppMenuId, string strPosition, string strOldParent, string strNewParent, int intOldSeq, int intNewSeq)
        {
            bllMenu bller = new bllMenu();
            // All positions and sequence numbers are passed through unchanged; only a -1 from
            // bllMenu means failure.
            return bller.ChangeSeq(strMenuId, strOppMenuId, strPosition, strOldParent, strNewParent, intOldSeq, intNewSeq).Equals(-1) ? false : true;
        }
        /// <summary>
        /// 删除节点
        /// </summary>
        /// <param name="strMenuId"></param>
        /// <returns></returns>
        [DirectMethod]
        public bool DelNode(string strMenuId)
        {
            bllMenu bller = new bllMenu();
            return bller.DeleteMenu(strMenuId).Equals(-1) ? false : true;
        }
        /// <summary>
        /// 刷新菜单
        /// </summary>
        /// <returns></returns>
        [DirectMethod]
        public string RefreshMenu()
        {
            bllMenu bller = new bllMenu();
            // Called with null rather than the panel's root; the resulting nodes are returned as
            // JSON for the client to use.
            NodeCollection nc = bller.InitMenuTree(null);
            return nc.ToJson();
        }

        #endregion

        protected void CreateChooser(object sender, DirectEventArgs e)
        {
            // Renders the icon chooser user control as a single control in response to the direct
            // event.
            UserControlRenderer.Render(new UserControlRendererConfig{UserControlPath= "~/UserControls/wucIconChooser.ascx",SingleControl=true});
        }

        protected void RowSelect(object sender, DirectEventArgs e)
        {
            // Every row except the root 100000 opens the detail panel for editing that menu.
            if (e.ExtraParams["MENU_ID"] != "100000")
            {
                pnlMenuDetail.Hidden = false;
                string strMenuId = e.ExtraParams["MENU_ID"];
                hidMenuId.Text = strMenuId;
                bllMenu bll = new bllMenu();
                WELVALIA_MENU menu = bll.GetMenuByMenuId(strMenuId);
                string strPath = "../../Themes/Images/";
                // The stored image name is relative to the theme folder, so the prefix is added
                // only for the preview; hidIconName keeps the bare name that btnSave_Click stores.
                images.Src = strPath + menu.MENU_IMG;
                this.images.Update();
                this.lblName.Text = menu.MENU_IMG;
                // Update() pushes the changed image and label to the browser, because this runs in
                // a direct event rather than a full page render.
                this.lblName.Update();
                this.fplDetail.SetValues(
                    new
                    {
                        txtMenuName = menu.MENU_NAME,
                        txtMenuTitle = menu.MENU_TITLE,
                        hidIconName = menu.MENU_IMG,
                        txtMenuUrl = menu.NAVIGATE_URL,
                        sbxType = menu.NAVIGATE_TYPE,
                        cbxEnabled = menu.ENABLE
                    }
                    );
                // The checkbox is set again from ENABLE and is checked only when that value prints
                // as 1; any other value leaves it unchecked.
                this.cbxEnabled.Checked = (menu.ENABLE.ToString().Equals("1") ? true : false);
                hidIconName.Text = menu.MENU_IMG;
                hidParentId.Text = menu.PARENT_ID;
            }
            else
            {
                // Selecting the root clears the menu ID and sets the parent to 100000, so the next
                // save creates a new top-level menu.
                hidParentId.Text = "100000";
                hidMenuId.Text = "";
            }
        }
        //保存
        protected void btnSave_Click(object sender, DirectEventArgs e)
        {
            WELVALIA_MENU menuInfo = new WELVALIA_MENU();
            // An empty hidden ID means a new menu, which gets a fresh GUID; otherwise the selected
            // menu's ID is kept.
            menuInfo.MENU_ID = (hidMenuId.Text.Equals("") ? CommonHelper.GetGuid : this.hidMenuId.Text);
            // An empty parent falls back to the root 100000.
            menuInfo.PARENT_ID = (this.hidParentId.Text.Equals("") ? "100000" : this.hidParentId.Text);
            menuInfo.MENU_NAME =this.txtMenuName.Text;
            menuInfo.MENU_TITLE =this.txtMenuTitle.Text;
            menuInfo.MENU_IMG = this.hidIconName.Text;
            menuInfo.NAVIGATE_URL = this.txtMenuUrl.Text;
            // When no navigate type is chosen, 0 is stored.
            if (sbxType.SelectedItems.Count > 0)
                menuInfo.NAVIGATE_TYPE = int.Parse(sbxType.SelectedItem.Value);
            else
                menuInfo.NAVIGATE_TYPE = 0;
            menuInfo.MENU_TYPE = (menuInfo.PARENT_ID.Equals("100000") ? 1 : 2);
            menuInfo.ENABLE = (this.cbxEnabled.Checked ? 1 : 0);

            bllMenu bll = new bllMenu();
            // The original hidden ID is passed as well; it is still empty for a new menu, even
            // though menuInfo now carries a GUID.
            int i = bll.SaveMenu(menuInfo, hidMenuId.Text);
            if (i != -1)
            {
                // The same empty-ID test picks the log type: new data for a created menu and
                // modified data for an edited one, each logged with the menu ID.
                if (hidMenuId.Text == "")
                {
                    //日志记录
                    string system = "WELVALIA";
                    string module = "菜单管理";
                    int type = (int)LogType.新增数据;
                    string content = "新增数据:" + menuInfo.MENU_ID;
                    DotNetLog.WriteLog(system, module, type, content);
                }
                else
                {
                    string system = "WELVALIA";
                    string module = "菜单管理";
                    int type = (int)LogType.修改数据;
                    string content = "修改数据:" + menuInfo.MENU_ID; ;
                    DotNetLog.WriteLog(system, module, type, content);
                }
                ShowMsgHelper.ShowMessageBoxAlert("成功", "<font color='green'>保存成功！</font>");

            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>保存失败！</font>");
            }
        }
    }
}
