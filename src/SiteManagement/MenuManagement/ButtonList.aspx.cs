/*
 * Lets a menu's page controls be picked. The menu ID taken from the ID request value drives two
 * lists: controls still available and controls already attached. Image names get a relative theme
 * path prepended for display, and SaveNode strips that prefix again before storing. SaveNode and
 * DeleteNode are direct methods called from the client, and each returns false only when the
 * business call returns -1.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using Ext.Net;
using ALSAREL.Core.Model;
using ALSAREL.Core.Bussiness;
using ALSAREL.Component.Tools.DotNetCode;

namespace ALSAREL.Site.SiteManagement.MenuManagement
{
    public class ButtonList : PageBase
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected Ext.Net.ResourceManager MainResourceMgr;
        protected Ext.Net.Hidden hidMenuId;
        protected Ext.Net.Hidden hidSeq;
        protected Ext.Net.Store Store1;
        protected Ext.Net.Store Store2;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                string strMenuId = Request["ID"];
                hidMenuId.Text = strMenuId;
                // The order matters: InitToBeSelectedPageControls resets hidSeq to 0 and
                // InitSelectedPageControls then overwrites it, so swapping the two calls would
                // always leave hidSeq at 0.
                InitToBeSelectedPageControls(strMenuId);
                InitSelectedPageControls(strMenuId);
            }
        }
        /// <summary>
        /// 初始化选中的节点
        /// </summary>
        private void InitSelectedPageControls(string strMenuId)
        {
            bllPageControl bll = new bllPageControl();
            DataTable dt = bll.GetSelectedPageControls(strMenuId);
            string strPath = "../../Themes/Images/";
            foreach (DataRow dr in dt.Rows)
            {
                // Rows are edited in place before the store gets the table, so the prefixed path
                // is what the store receives.
                dr["CONTROL_IMG"] = strPath + dr["CONTROL_IMG"].ToString();
                // hidSeq ends up holding m_seq of the last row; with no attached controls it keeps
                // the 0 set earlier.
                hidSeq.Text = dr["m_seq"].ToString();
            }
            Store2.DataSource = dt;
        }
        /// <summary>
        /// 初始化待选中的节点
        /// </summary>
        private void InitToBeSelectedPageControls(string strMenuId)
        {
            bllPageControl bll = new bllPageControl();
            DataTable dt = bll.GetToBeSelectedPageControls(strMenuId);
            string strPath = "../../Themes/Images/";
            foreach (DataRow dr in dt.Rows)
            {
                dr["CONTROL_IMG"] = strPath + dr["CONTROL_IMG"].ToString();
            }
            hidSeq.Text = "0";
            Store1.DataSource = dt;
        }
        /// <summary>
        /// 保存节点
        /// </summary>
        /// <param name="strControlId"></param>
        /// <param name="strMenuId"></param>
        /// <param name="strControlCode"></param>
        /// <param name="strControlName"></param>
        /// <param name="strControlImg"></param>
        /// <param name="strControlAction"></param>
        /// <param name="intSeq"></param>
        /// <returns></returns>
        [DirectMethod]
        public bool SaveNode(string strControlId, string strMenuId, string strControlCode, string strControlName, string strControlImg, string strControlAction, int intSeq)
        {
            int intEnable = 1;

            bllPageControl bll = new bllPageControl();
            WELVALIA_MENU menu = new WELVALIA_MENU();
            // Each saved control becomes a new menu row with a fresh GUID and menu type 3, with
            // the current menu as its parent.
            menu.MENU_ID = CommonHelper.GetGuid;
            menu.MENU_NAME = strControlName;
            menu.MENU_TITLE = strControlName;
            menu.MENU_TYPE = 3;
            menu.PARENT_ID = strMenuId;
            // The stored sequence is one past intSeq: passing 4 stores 5.
            menu.SEQ = intSeq + 1;
            // Removes the display prefix so that only the image name is stored, matching what the
            // init methods later prefix again.
            menu.MENU_IMG = strControlImg.Replace("../../Themes/Images/", "");
            menu.NAVIGATE_URL = strControlAction;
            menu.CREATE_DATE = DateTime.Now;
            menu.CREATE_USERID = new LoginUserInfo().UserID;
            menu.SOURCE_CONTROL_ID = strControlId;
            menu.ENABLE = intEnable;

            return bll.AddPageControlMenu(menu).Equals(-1) ? false : true;
        }
        /// <summary>
        /// 删除节点
        /// </summary>
        /// <param name="strId"></param>
        /// <returns></returns>
        [DirectMethod]
        public bool DeleteNode(string strId)
        {
            bllPageControl bll = new bllPageControl();
            WELVALIA_MENU menu = new WELVALIA_MENU();
            menu.MENU_ID = strId;
            // Only MENU_ID is filled in before the delete call.
            return bll.DeletePageControlMenu(menu).Equals(-1) ? false : true;
        }
    }
}
