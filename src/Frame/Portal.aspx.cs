/*
 * Builds the portal page from a stored layout. The current user's portal configuration is used, or
 * the admin configuration if the user has none. Its PORTAL_COLUMN ratios become columns, and each
 * column gets framed portlets whose content page is named by the configured PORTAL_CONTENT value.
 * Page_Load runs this only on full page loads.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using ALSAREL.Core.Bussiness.WELVALIA;
using ALSAREL.Core.Model;
using enumData = ALSAREL.Core.Model.enumData;
using ALSAREL.Component.Tools;
using System.Data;
using Ext.Net;

namespace ALSAREL.Site.Frame
{
    public partial class Portal : PageBase
    {
        /// <summary>
        /// 初始化后加载动态数据2014-02-28
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {

                DynamicPreview();
                if (Request.QueryString["refresh"] == null)//是否为子页面刷新控件
                {
                }
            }
        }

        /// <summary>
        /// 动态加载门户
        ///  2014-07-19
        /// </summary>
        private void DynamicPreview()
        {
            ptlPreview.Items.Clear();
            bllPortal bllPort = new bllPortal();
            WELVALIA_PORTAL_CONFIG pConfig = new WELVALIA_PORTAL_CONFIG();//门户对应的用户配置信息
            DataTable dtConfig = new DataTable();//用户配置信息
            //加载门户用户默认配置
            pConfig = bllPort.GetPortalConfigByUser(DotNetUser.GetUser().UserID);
            // A user with no configuration of their own gets the admin one. If neither exists, the
            // portal stays empty because Items was already cleared.
            if (pConfig == null)
            {
                pConfig = bllPort.GetPortalConfigByUser("admin");
            }
            if (pConfig != null)
            {
                dtConfig = bllPort.GetPortalConfigByID(pConfig.P_ID);//查询用户配置信息
                string portalColumn = pConfig.PORTAL_COLUMN;//获取每列的宽度比例
                // PORTAL_COLUMN holds colon-separated width ratios. For example, 0.5:0.25:0.25
                // gives three columns with ColumnWidth 0.5, 0.25 and 0.25, and the column index i
                // is matched against COLUMN_NO.
                string[] portalColumns = portalColumn.Split(':');
                for (int i = 0; i < portalColumns.Length; i++)//编译初始化列
                {
                    PortalColumn prCol = new PortalColumn();//预览门户列
                    prCol.AutoScroll = true;
                    prCol.ColumnWidth = Convert.ToDouble(portalColumns[i].Trim());//列宽
                    DataView dView = dtConfig.DefaultView;
                    // The shared DefaultView filter is replaced on each pass and copied out with
                    // ToTable, so each column gets only its own rows.
                    dView.RowFilter = "COLUMN_NO=" + i; //设置查询条件查找属于第i列的内容
                    DataTable dtPortal = dView.ToTable();
                    for (int j = 0; j < dtPortal.Rows.Count; j++)//遍历datatable数据
                    {
                        //添加Portlet控件
                        Portlet port = new Portlet();//门户面板
                        port.Closable = false;//是否显示关闭
                        port.ID = dtPortal.Rows[j]["P_ID"].ToString();//ID
                        port.Title = dtPortal.Rows[j]["PORTAL_TITLE"].ToString();//TITILE
                        port.Height = System.Web.UI.WebControls.Unit.Parse(dtPortal.Rows[j]["HEIGHT"].ToString());//高度
                        port.Resizable = false;//缩放
                        port.Draggable = false;//拖动
                        port.Border = true;//显示边框
                        //动态加载子页面路由
                        string portalPageUrl = "PortalContent/" + Enum.GetName(typeof(enumData.PORTAL_CONTENT), Convert.ToInt16(dtPortal.Rows[j]["PORTAL_CONTENT"])) + ".aspx";
                        port.Loader = new Ext.Net.ComponentLoader { Url = portalPageUrl, Mode = Ext.Net.LoadMode.Frame };//页面路由根据配置文件生成
                        port.Frame = true;
                        port.StyleSpec = "border: 1px solid lightgray;";
                        prCol.Items.Add(port);
                    }
                    ptlPreview.Items.Add(prCol);//添加门户列
                }
                // Both update calls resend the rebuilt portal so the new columns appear.
                ptlPreview.UpdateContent();
                ptlPreview.UpdateLayout();
            }
        }
    }
}
