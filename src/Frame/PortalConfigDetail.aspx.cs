/// <summary>
/// 门户明细
/// </summary>
using System;
using Ext.Net;
using ALSAREL.Core.Bussiness.WELVALIA;
using ALSAREL.Core.Model;
using enumData = ALSAREL.Core.Model.enumData;
using ALSAREL.Component.Tools;
using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Component.Tools.DotNetUI;
using System.Collections.Generic;
using System.Reflection;
using System.ComponentModel;

namespace ALSAREL.Site.Frame
{
    public partial class PortalConfigDetail : PageBase
    {
        #region 页面初始化
        /// <summary>
        /// 页面初始化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                // The content list is filled before the query values are read. A missing ID or PID
                // query parameter makes ToString throw.
                InitContent();
                hdnID.Text = Request.QueryString["ID"].ToString();
                hdnPID.Text = Request.QueryString["PID"].ToString();
                // An ID longer than two characters is an existing portlet's P_ID, so its saved
                // values are loaded. A two-character placeholder id leaves the form empty for a
                // new entry.
                if (hdnID.Text.Length > 2)
                {
                    InitConfigInfo();
                }
            }

        }
        #endregion

        #region 初始化配置信息
        /// <summary>
        ///  初始化配置信息
        /// </summary>
        private void InitConfigInfo()
        {
            bllPortal bll = new bllPortal();
            WELVALIA_PORTAL model = new WELVALIA_PORTAL();
            model = bll.GetPortalByID(hdnID.Text);
            // SetValues fills the form fields from the matching properties of the model.
            fplContent.SetValues(model);

        }
        #endregion
        #region 初始化内容下拉框
        /// <summary>
        /// 初始化内容下拉框
        /// </summary>
        private void InitContent()
        {
            sbxContent.Items.AddRange(this.EnumToList(typeof(enumData.PORTAL_CONTENT)));
        }
        #endregion
        #region 保存按钮
        /// <summary>
        /// 保存
        /// </summary>
        protected void btnSave_Event(object sender, DirectEventArgs e)
        {
            try
            {
                bllPortal bll = new bllPortal();
                // The client sends the form contents as JSON in hdnJson, which is deserialized
                // into the portlet model.
                WELVALIA_PORTAL model = JSON.Deserialize<WELVALIA_PORTAL>(hdnJson.Text);
                //生成列编号、序列号、ID
                string strOperType = "1";
                // For a placeholder id such as "12", COLUMN_NO becomes 1 and SEQ_NO becomes 2, and
                // a new GUID, creation time and owner are set, which turns the save into operation
                // "0". Any other id keeps operation "1" and saves the model as received.
                if (hdnID.Text.Length == 2)
                {
                    model.COLUMN_NO = Convert.ToInt32(hdnID.Text.Substring(0, 1));
                    model.SEQ_NO = Convert.ToInt32(hdnID.Text.Substring(1, 1));
                    model.P_ID = CommonHelper.GetGuid;
                    model.CREATE_DATE = DateTime.Now;
                    model.USER_ID = DotNetUser.GetUser().UserID;
                    strOperType = "0";
                }
                if (bll.SavePortal(model, strOperType))
                {
                    ShowMsgHelper.ShowMessageBoxNotifyNoResult("成功", "<font color='green'>保存成功！</font>");
                }
                else
                {
                    ShowMsgHelper.ShowMessageBoxAlert("失败", "<font color='red'>保存失败，请重试！</font>");
                }
            }
            catch (Exception)
            {
                // Any exception, such as malformed JSON or a non-digit id character, shows the
                // same failure message as a false save result.
                ShowMsgHelper.ShowMessageBoxAlert("失败", "<font color='red'>保存失败，请重试！</font>");
            }
        }
        #endregion

        #region 枚举转 下拉框列表字典
        /// <summary>
        /// 枚举转字典
        /// </summary>
        /// <param name="enumType"></param>
        /// <returns></returns>
        private List<ListItem> EnumToList(Type enumType)
        {
            List<ListItem> listItem = new List<ListItem>();
            Type tp = typeof(DescriptionAttribute);
            // On an enum type, GetFields returns the value__ instance field as well as the static
            // member fields. The IsEnum check below keeps only the members.
            FieldInfo[] fiArray = enumType.GetFields();
            string strKey = string.Empty;
            string strValue = string.Empty;
            foreach (FieldInfo fi in fiArray)
            {
                if (fi.FieldType.IsEnum)
                {
                    // Each member's value is read by reflection and cast to int, so the list value
                    // is the number as text. DynamicPreview turns that number back into a member
                    // name with Enum.GetName.
                    strValue = ((int)enumType.InvokeMember(fi.Name,
                         BindingFlags.GetField, null, null, null)).ToString();
                    // The display text comes from the member's DescriptionAttribute. A member
                    // without one gets an empty label.
                    object[] obj = fi.GetCustomAttributes(tp, true);
                    if (obj.Length > 0)
                    {
                        DescriptionAttribute da = (DescriptionAttribute)obj[0];
                        strKey = da.Description;
                    }
                    else
                    {
                        strKey = "";
                    }
                    ListItem li = new ListItem(strKey, strValue);
                    listItem.Add(li);
                }
            }
            return listItem;
        }
        #endregion
    }
}
