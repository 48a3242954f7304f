/*
 * Renders one notice, chosen by the ID query value, as HTML in a panel: a header with creation
 * time, creator, urgency and title, then the notice body, then a list of attachment download
 * links. The content is built only on the full request.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Ext.Net;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Site;
using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Core.Bussiness;
using System.Data;

namespace ALSAREL.Site.SiteManagement.NoticeManagement
{
    /// <summary>
    /// 查询公告
    /// </summary>
    public class NoticeScan : PageBase
    {
        protected Ext.Net.Panel panelContent;

        bllNotice _bllNotice = new bllNotice();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                BindData();
            }
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        protected void BindData()
        {
            // The ID query value is required; without it ToString is called on null and throws.
            string ID = Request["ID"].ToString();
            //根据ID查询
            ALSAREL.Core.Model.WELVALIA_NOTICE notice = this._bllNotice.GetNoitceById(ID);

            bllUserManage bllUser = new bllUserManage();
            string CreateDate = notice.CREATE_DATE.ToString();
            // A creator ID equal to admin in any letter case is shown with the system
            // administrator label; any other ID is looked up, and USER_NAME from the first
            // returned row is used.
            string CreateUser = notice.CREATE_USERID.ToLower()!="admin"? bllUser.GetUserByUID(notice.CREATE_USERID).Rows[0]["USER_NAME"].ToString():"系统管理员";
            string Degree = notice.NOTICE_DEGREE;
            // Codes 1 to 3 map to labels; any other value is shown as stored.
            if (Degree == "1") { Degree = "一般"; }
            else if (Degree == "2") { Degree = "重要"; }
            else if (Degree == "3") { Degree = "紧急"; }
            string Title = notice.NOTICE_TITLE;
            //公告基本信息

            string baseInfo = string.Format(
                "<div style='background-color:#c4e1ff;'><p>创建时间：{0}</p><p>创建人：{1}</p><p>{2} | 主题：{3}</p></div><hr/><br/>",
                System.Web.HttpUtility.HtmlEncode(CreateDate), System.Web.HttpUtility.HtmlEncode(CreateUser),
                System.Web.HttpUtility.HtmlEncode(Degree), System.Web.HttpUtility.HtmlEncode(Title));


            string attachInfo = "";
            //查询附件
            DataTable dt = UserControls.FileHelper.GetAttachments(ID, 0);
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    string FileID = dr["FILE_ID"].ToString();
                    string FileName = dr["FILE_NAME"].ToString();
                    string FilePath = dr["FILE_PATH"].ToString();
                    // The download path joins FILE_PATH, FILE_ID and the extension of FILE_NAME:
                    // FILE_PATH Upload/Notice, FILE_ID a1 and FILE_NAME plan.docx give
                    // Upload/Notice/a1.docx.
                    string filepath = FilePath + "/" + FileID + System.IO.Path.GetExtension(FileName);
                    attachInfo = attachInfo + "<li><a href=\"../../UserControls/FileDownloadHandler.ashx?fileName="
                        + System.Web.HttpUtility.UrlEncode(System.IO.Path.GetFileName(FileName)) + "&filePath=" + System.Web.HttpUtility.UrlEncode(filepath) + "\">"
                        + System.Web.HttpUtility.HtmlEncode(FileName) + "</a></li>";
                }
                // The heading and list are added only when at least one attachment exists;
                // otherwise attachInfo stays empty.
                attachInfo = "<p>附件下载</p><ul>" + attachInfo + "</ul>";
            }

            // NOTICE_CONTENT is inserted as stored HTML between the header and the attachment
            // list.
            panelContent.Html = baseInfo + notice.NOTICE_CONTENT + "<hr/><br/>" + attachInfo;
            
        }

    }
}
