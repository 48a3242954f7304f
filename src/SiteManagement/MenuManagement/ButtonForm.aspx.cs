/*
 * Adds or edits a single desktop button record. On first load the ID query value goes into a
 * hidden field, the position select box is filled from the PageControlPosition enum, and then
 * either the existing row is loaded (non-empty ID) or the sequence field is seeded (empty ID).
 * btnSave_Click runs in a later request: it builds the model from the fields, uses a new GUID when
 * the hidden ID is empty, and passes the hidden ID to SaveButton. CreateChooser renders the icon
 * chooser user control on demand.
 */
using ALSAREL.Component.Tools;
using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Model;
using Ext.Net;
using System;
using System.Collections.Generic;
using System.Data;

namespace ALSAREL.Site.SiteManagement.MenuManagement
{
    public partial class ButtonForm : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // The ID query parameter is required on the first load; an empty value selects add
                // mode and any other value selects edit mode.
                string strPageControlId = Request.QueryString["ID"].ToString();
                // Kept in a hidden field so the ID survives to btnSave_Click, which needs the same
                // empty or non-empty value to choose between a new and an existing key.
                this.hidPageControlId.Text = strPageControlId; //菜单按钮ID              
                InitPageControlPosition();//按钮位置
                if (strPageControlId != "")//编辑模式
                {
                    InitPageControl(strPageControlId);
                }
                else//添加模式
                {
                    InitMinSeq();
                }
            }
        }
        #region 初始化菜单功能排序最小号
        /// <summary>
        /// 初始化菜单功能排序最小号
        /// </summary>
        private void InitMinSeq()
        {
            bllMenu _bllMenu = new bllMenu();
            DataTable dt = _bllMenu.GetMinSeq();
            if (dt != null)
            {
                // Reads the MAX_SEQ column of the first row as the default sequence for a new
                // button.
                this.nfldButtonSeq.Text = dt.Rows[0]["MAX_SEQ"].ToString();
            }
        }
        #endregion
        #region 创建IconChooser
        /// <summary>
        /// 加载图标选择区域
        /// </summary>
        protected void CreateChooser(object sender, DirectEventArgs e)
        {
            // Renders the icon chooser user control during the direct event, so it is added on the
            // client without a full page postback.
            UserControlRendererConfig config = new UserControlRendererConfig { UserControlPath = "~/UserControls/wucIconChooser.ascx", SingleControl = true };
            UserControlRenderer.Render(config);


        }
        #endregion

        #region 初始化PageControlPosition
        /// <summary>
        /// 初始化PageControlPosition
        /// </summary>
        private void InitPageControlPosition()
        {
            List<ListItem> listItem = new List<ListItem>();
            foreach (PageControlPosition item in Enum.GetValues(typeof(PageControlPosition)))
            {
                // Each enum member becomes an item with its name as text and its integer as value,
                // e.g. a member equal to 2 gives value "2"; btnSave_Click turns that value back
                // into an int with Convert.ToInt32.
                listItem.Add(new ListItem(item.ToString(), ((int)item).ToString()));
            }
            sbxButtonPosition.GetStore().DataSource = listItem;
        }
        #endregion
        #region 初始化PageControl
        /// <summary>
        /// 初始化PageControl
        /// </summary>
        private void InitPageControl(string strPageControlId)
        {
            string strFileRoot = "../../Themes/Images/";
            bllMenu _bllMenu = new bllMenu();
            DataTable dt = _bllMenu.GetButtonByButtonId(strPageControlId);
            if (dt != null)
            {
                this.txtButtonCode.Text = dt.Rows[0]["CONTROL_CODE"].ToString();
                this.txtButtonName.Text = dt.Rows[0]["CONTROL_NAME"].ToString();
                this.txtButtonRemark.Text = dt.Rows[0]["CONTROL_REMARK"].ToString();
                this.txtButtonAction.Text = dt.Rows[0]["CONTROL_ACTION"].ToString();
                // CONTROL_IMG holds a bare file name: the image source gets the theme folder
                // prefix for display, while lblName and hidIconName keep the bare name that
                // btnSave_Click writes back.
                this.images.Src = strFileRoot + dt.Rows[0]["CONTROL_IMG"].ToString();
                this.lblName.Text = dt.Rows[0]["CONTROL_IMG"].ToString();
                this.hidIconName.Text = dt.Rows[0]["CONTROL_IMG"].ToString();
                this.sbxButtonPosition.Value = dt.Rows[0]["CONTROL_POSITION"].ToString();
                this.nfldButtonSeq.Text = dt.Rows[0]["SEQ"].ToString();
            }
        }
        #endregion
        #region 保存操作
        /// <summary>
        /// 保存操作
        /// </summary>
        protected void btnSave_Click(object sender, DirectEventArgs e)
        {
            WELVALIA_PAGECONTROL pageControl = new WELVALIA_PAGECONTROL();
            // An empty hidden ID means add mode, so a new GUID becomes the key; otherwise the
            // existing ID is kept.
            pageControl.CONTROL_ID = this.hidPageControlId.Text.Equals("") ? CommonHelper.GetGuid : this.hidPageControlId.Text;
            pageControl.CONTROL_CODE = this.txtButtonCode.Text;
            pageControl.CONTROL_NAME = this.txtButtonName.Text;
            pageControl.CONTROL_IMG = this.hidIconName.Text;
            pageControl.CONTROL_ACTION = this.txtButtonAction.Text;
            pageControl.CONTROL_POSITION = Convert.ToInt32(this.sbxButtonPosition.SelectedItem.Value);
            pageControl.CONTROL_TYPE = 1;//1表示桌面 2 表示 表格 datagrid
            pageControl.CONTROL_REMARK = this.txtButtonRemark.Text;
            // Convert.ToInt32 throws a FormatException when the sequence text is empty or not
            // numeric.
            pageControl.SEQ = Convert.ToInt32(this.nfldButtonSeq.Text);
            pageControl.ENABLE = 1;
            bllMenu _bllMenu = new bllMenu();
            // The hidden ID is passed rather than CONTROL_ID, so for a new button the business
            // layer receives an empty string even though CONTROL_ID already holds a GUID; only -1
            // is treated as failure.
            if (_bllMenu.SaveButton(pageControl, hidPageControlId.Text) != -1)
            {
                ShowMsgHelper.ShowMessageBoxAlert("成功", "<font color='green'>保存成功！</font>");
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>保存失败！</font>");
            }

        }
        #endregion
    }
}
