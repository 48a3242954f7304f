/*
 * Builds a menu page's toolbar from the buttons the current user may use on the menu named by the
 * ID query value. Each button runs its stored client action and then calls the WriteLog direct
 * method, which saves a click log entry tagged with the menu's name. Page_Load builds the buttons
 * once on full loads. SetButtonDisabled rebuilds them with chosen buttons disabled.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Generic;
using Ext.Net;

namespace ALSAREL.Site.UserControls
{
    public partial class wucButtonTools : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Skipped on Ajax requests; a rebuild then has to go through SetButtonDisabled.
            if (!X.IsAjaxRequest)
            {
                string menuId = Request["ID"];
                List<int> listIndex = new List<int>();
                
                InitButtons(listIndex);
            }
        }

        private void InitButtons(List<int> list)
        {
            string ImgPath = "~/Themes/Images/";

            string userId = new PageBase.LoginUserInfo().UserID;
            ALSAREL.Core.Bussiness.bllMenu bll = new ALSAREL.Core.Bussiness.bllMenu();
            // One row per button, holding CONTROL_ID, CONTROL_NAME, CONTROL_IMG and
            // CONTROL_ACTION. A null table leaves the toolbar untouched.
            DataTable table = bll.GetButtonByUserAndMenu(userId, Request["ID"]);
            if (table != null)
            {
                // Cleared first, so a rebuild replaces the buttons instead of adding a second set.
                this.btgButtonTools.Items.Clear();
                for (int i = 0; i < table.Rows.Count; i++)
                {
                    // An empty list gives framed, bordered buttons. A non-empty list builds them
                    // without frame or border and disables those whose row index is listed, so {0,
                    // 2} disables the first and third buttons.
                    if (list.Count == 0)
                    {
                        // For example, name "Save" with id "btnSave" gives "Save(btnSave)点击事件".
                        string logContent = table.Rows[i]["CONTROL_NAME"].ToString() + "(" + table.Rows[i]["CONTROL_ID"].ToString() + ")点击事件";
                        // The handler joins the stored action and the WriteLog call with a
                        // semicolon, so the action runs first. The menu id passes through
                        // JavaScriptStringEncode.
                        this.btgButtonTools.Items.Add(new Ext.Net.Button
                        {
                            Frame = true,
                            StyleSpec = "border:2px outside #4169E1;",
                            ID = table.Rows[i]["CONTROL_ID"].ToString(),
                            UI = UI.Primary,
                            Text = table.Rows[i]["CONTROL_NAME"].ToString(),
                            IconUrl = ImgPath + table.Rows[i]["CONTROL_IMG"].ToString(),
                            Height = 25,
                            AnimateShadow = true,
                            Handler = table.Rows[i]["CONTROL_ACTION"].ToString() + ";#{DirectMethods}.WriteLog('" + HttpUtility.JavaScriptStringEncode(Request["ID"]) + "','" + userId + "','" + logContent + "')"
                        });
                    }
                    else
                    {
                        {
                            string logContent = table.Rows[i]["CONTROL_NAME"].ToString() + "(" + table.Rows[i]["CONTROL_ID"].ToString() + ")点击事件";
                            this.btgButtonTools.Items.Add(new Ext.Net.Button
                            {
                                ID = table.Rows[i]["CONTROL_ID"].ToString(),
                                UI = UI.Primary,
                                Disabled = list.Contains(i),
                                Text = table.Rows[i]["CONTROL_NAME"].ToString(),
                                IconUrl = ImgPath + table.Rows[i]["CONTROL_IMG"].ToString(),
                                Height = 25,
                                AnimateShadow = true,
                                Handler = table.Rows[i]["CONTROL_ACTION"].ToString() + ";#{DirectMethods}.WriteLog('" + HttpUtility.JavaScriptStringEncode(Request["ID"]) + "','" + userId + "','" + logContent + "')"
                            });

                        }
                    }
                }
                // Asks the toolbar to lay out again after its items were replaced.
                this.btgButtonTools.UpdateLayout();
            }
        }


        public string MenuId
        {
            get
            {
                return this.hdnMenu.Text;
            }
            set
            {
                this.hdnMenu.Text = value;
            }
        }

        public string UserId
        {
            get
            {
                return this.hdnUser.Text;
            }
            set
            {
                this.hdnUser.Text = value;
            }
        }

        /// <summary>
        /// Indexes are row positions in the button table for this user and menu.
        /// </summary>
        public void SetButtonDisabled(List<int> list)
        {
            InitButtons(list);
        }

        [DirectMethod]
        public void WriteLog(string MenuID, string UserID, string Content)
        {
            ALSAREL.Core.Model.WELVALIA_LOG log = new Core.Model.WELVALIA_LOG();
            // The log type is fixed at 204 for every toolbar click.
            log.LOG_TYPE = 204;
            log.LOG_CONTENT = Content;
            ALSAREL.Core.Bussiness.bllMenu bll = new ALSAREL.Core.Bussiness.bllMenu();
            // LOG_APP reads as "Name(ID)", using the menu name looked up by MenuID.
            log.LOG_APP = bll.GetMenuByMenuId(MenuID).MENU_NAME + "(" + MenuID + ")";
            // The logged user is the one in the current login info.
            log.LOG_USERID = new PageBase.LoginUserInfo().UserID;
            ALSAREL.Core.Bussiness.bllLog.SaveLog(log);
        }
    }
}
