/// <summary>
/// 门户配置
/// </summary>
using System;
using System.Data;
using Ext.Net;
using ALSAREL.Core.Bussiness.WELVALIA;
using ALSAREL.Core.Model;
using enumData = ALSAREL.Core.Model.enumData;
using ALSAREL.Component.Tools;
using ALSAREL.Component.Tools.DotNetCode;

namespace ALSAREL.Site.Frame
{
    public partial class PortalConfig : PageBase
    {
        #region 页面初始化
        /// <summary>
        /// 页面初始化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The config is loaded and the preview built only on the first full load. Later
            // changes come in through the InitPreview and Delete direct methods.
            if (!X.IsAjaxRequest)
            {
                InitPortalConfig();
            }
        }
        #endregion
        #region 初始化门户配置
        /// <summary>
        ///  初始化门户配置
        /// </summary>
        private void InitPortalConfig()
        {
            bllPortal bll = new bllPortal();
            WELVALIA_PORTAL_CONFIG model = new WELVALIA_PORTAL_CONFIG();
            // Fetches the current user's saved layout; the empty model created on the previous
            // line is replaced by this result.
            model = bll.GetPortalConfigByUser(DotNetUser.GetUser().UserID);
            if (model != null)
            {
                // PORTAL_COLUMN is a colon-separated list of column widths. P_ID is kept in hdnID
                // so that later saves update this row instead of inserting a new one.
                sbxColumn.Value = model.PORTAL_COLUMN;
                hdnID.Text = model.P_ID;
                DynamicPreview();
            }
            else
            {
                // A user without a saved config gets the default layout 0.25:0.5:0.25, which is
                // saved at once. hdnID is still empty here, so the save inserts a new row under a
                // new GUID.
                sbxColumn.Value = "0.25:0.5:0.25";
                SavePortalConfig();
                DynamicPreview();
            }
        }
        #endregion

        #region 保存门户配置
        /// <summary>
        /// 保存门户配置
        /// </summary>
        private void SavePortalConfig()
        {
            bllPortal bll = new bllPortal();
            // An empty hdnID selects operation "0" with a new GUID. Otherwise operation "1" reuses
            // the stored id.
            string operType = string.IsNullOrEmpty(hdnID.Text) ? "0" : "1";
            string strId = operType == "1" ? hdnID.Text : CommonHelper.GetGuid;
            bool boolResult = bll.SavePortalConfig(operType, new WELVALIA_PORTAL_CONFIG()
                {
                    P_ID = strId,
                    USER_ID = DotNetUser.GetUser().UserID,
                    PORTAL_COLUMN = sbxColumn.Value.ToString()
                });
            // hdnID is set only when the save succeeds. After a failed insert it stays empty, and
            // the next save tries another insert with another GUID.
            if (boolResult)
            {
                this.hdnID.Text = strId;
            }
        }
        #endregion

        #region 初始化Preview
        /// <summary>
        /// 初始化预览
        /// </summary>
        private bool InitPreviews()
        {
            // Builds placeholders only: one column per width in sbxColumn, each holding one
            // 300-pixel portlet whose id is the column index. No saved portlets are read.
            string strId = hdnID.Text;
            ptlPreview.Items.Clear();
            bllPortal bll = new bllPortal();

            string strColumn = sbxColumn.Value.ToString();
            string[] arr = strColumn.Split(new char[] { ':' });
            for (int i = 0; i < arr.Length; i++)
            {
                PortalColumn column = new PortalColumn();
                column.ColumnWidth = Convert.ToDouble(arr[i].Trim());

                Portlet portlet = new Portlet();
                portlet.ID = i.ToString();
                portlet.Title = "Portal" + i.ToString();
                portlet.Height = 300;
                portlet.Resizable = true;
                portlet.Border = true;

                Tool edit = new Tool();
                edit.IconCls = "ICON";
                edit.Type = ToolType.Gear;
                edit.Listeners.Click.Fn = "EditClick";
                portlet.Tools.Add(edit);

                portlet.Frame = true;
                portlet.StyleSpec = "border: 1px solid lightgray;";
                column.Items.Add(portlet);
                ptlPreview.Items.Add(column);
            }
            ptlPreview.UpdateContent();
            ptlPreview.UpdateLayout();
            return true;
        }
        /// <summary>
        ///预览
        /// </summary>
        [DirectMethod]
        public bool InitPreview(string strType)
        {
            //保存或更新门户配置
            if (strType == "1") SavePortalConfig();
            //动态生成门户设置预览
            return DynamicPreview();
        }
        #endregion
        /// <summary>
        /// 删除 门户
        /// </summary>
        /// <param name="strID"></param>
        /// <returns></returns>
        [DirectMethod]
        public bool Delete(string strID)
        {
            // Deletes the portlet with the given id and returns the result of bllPortal. This call
            // does not rebuild the preview on the page.
            bllPortal bll = new bllPortal();
            return bll.DeletePortal(strID);
        }
        private bool DynamicPreview()
        {
            string strId = hdnID.Text;
            ptlPreview.Items.Clear();
            bllPortal bll = new bllPortal();
            DataTable dt = new DataTable();
            // Loads every saved portlet for the config id in hdnID. The rows supply COLUMN_NO,
            // P_ID, PORTAL_TITLE, HEIGHT and PORTAL_CONTENT.
            dt = bll.GetPortalConfigByID(strId);

            string strColumn = sbxColumn.Value.ToString();
            // The number of columns comes from the width list, not from the saved rows. A row
            // whose COLUMN_NO has no matching column is not shown.
            string[] arr = strColumn.Split(new char[] { ':' });
            for (int i = 0; i < arr.Length; i++)
            {
                PortalColumn column = new PortalColumn();
                column.AutoScroll = true;
                //获取列宽
                column.ColumnWidth = Convert.ToDouble(arr[i].Trim());
                //筛选、列统一生成
                DataView dv = dt.DefaultView;
                // Filters the shared DefaultView to this column's index and copies the matches
                // into dtTemp, so each column gets only its own portlets. The filter is replaced
                // on every pass.
                dv.RowFilter = "COLUMN_NO=" + i.ToString();
                DataTable dtTemp = dv.ToTable();
                // Counts the saved portlets placed in this column. The count becomes the second
                // part of the trailing placeholder's id.
                int intTemp = 0;//每列Portlet加载统一计数
                for (int j = 0; j < dtTemp.Rows.Count; j++)
                {
                    intTemp++;
                    Portlet portlet = new Portlet();
                    portlet.Closable = false;
                    portlet.ID = dtTemp.Rows[j]["P_ID"].ToString();
                    portlet.Title = dtTemp.Rows[j]["PORTAL_TITLE"].ToString();
                    // HEIGHT is parsed as a web Unit, so both "300" and "300px" give 300 pixels.
                    portlet.Height = System.Web.UI.WebControls.Unit.Parse(dtTemp.Rows[j]["HEIGHT"].ToString());
                    portlet.Resizable = false;
                    portlet.Draggable = false;
                    portlet.Border = true;

                    Tool edit = new Tool();

                    edit.Type = ToolType.Gear;
                    edit.Listeners.Click.Fn = "EditClick";
                    portlet.Tools.Add(edit);

                    Tool del = new Tool();
                    del.Type = ToolType.Close;
                    del.Listeners.Click.Fn = "DeleteClick";
                    portlet.Tools.Add(del);

                    // PORTAL_CONTENT is turned into the name of the matching PORTAL_CONTENT enum
                    // member, and the portlet loads PortalContent/<name>.aspx in a frame. A value
                    // with no matching member gives a null name and the URL "PortalContent/.aspx".
                    string strContent = "PortalContent/" + Enum.GetName(typeof(enumData.PORTAL_CONTENT),
                        Convert.ToInt16(dtTemp.Rows[j]["PORTAL_CONTENT"])) + ".aspx";
                    portlet.Loader = new ComponentLoader()
                    {
                        Url = strContent,
                        Mode = LoadMode.Frame
                    };

                    portlet.Frame = true;
                    portlet.StyleSpec = "border: 1px solid lightgray;";
                    column.Items.Add(portlet);
                }
                //为空追加新Portlet
                Portlet portletA = new Portlet();

                // Every column ends with an editable placeholder whose id is the column index
                // followed by the saved count. For example, column 1 with two saved portlets gives
                // "12". PortalConfigDetail treats a two-character id as a new portlet and reads
                // its characters as column and sequence numbers.
                portletA.ID = i.ToString() + intTemp.ToString();
                portletA.Title = "Portal" + i.ToString() + intTemp.ToString();
                portletA.Height = 300;
                portletA.Resizable = true;
                portletA.Border = true;

                Tool editA = new Tool();
                editA.IconCls = "ICON";
                editA.Type = ToolType.Gear;
                editA.Listeners.Click.Fn = "EditClick";
                portletA.Tools.Add(editA);

                portletA.Frame = true;
                portletA.StyleSpec = "border: 1px solid lightgray;";
                column.Items.Add(portletA);
                ptlPreview.Items.Add(column);
            }
            // UpdateContent and UpdateLayout push the rebuilt columns to the client, so this
            // method also works when called from the InitPreview direct method.
            ptlPreview.UpdateContent();
            ptlPreview.UpdateLayout();
            return true;
        }
    }
}
