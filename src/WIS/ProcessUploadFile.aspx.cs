/*
 * Registers an uploaded process file against the material and process bill named in the query
 * string. On first load the page keys its attachment uploader to a temporary id built from those
 * query values and a new GUID. The save handler builds a WIS_processfile record from the form
 * fields plus audit data and adds it through bllProcessFile. On success it moves the attachments
 * to an id that includes the record's prof_id and closes the hosting window.
 */
namespace ALSAREL.Site.WIS
{
    using ALSAREL.Core.Bussiness;
    using ALSAREL.Core.Bussiness.DMS;
    using ALSAREL.Core.Model;
    using ALSAREL.Site.UserControls;
    using Ext.Net;
    using System;
    using System.Web.UI.HtmlControls;

    public class ProcessUploadFile : PageBase
    {
        protected HtmlForm form1;
        protected wucAttachmentUploaderExtend wucAttachmentUploaderExtend;
        protected Panel Panel;
        protected ComboBox DocType;
        protected TextField Version;
        protected ComboBox IsDefault;
        protected Button SaveInfo;

        private bllProcessFile _bllProcessFile = new bllProcessFile();

        protected void EditUserInfo_Click(object sender, EventArgs e)
        {
            // All three fields are compared with the empty string; if any is empty the user gets
            // the alert in the else branch.
            if ((((Request.Form["Version"] != "") && (Request.Form["IsDefault"] != "")) && (Request.Form["DocType"] != "")))
            {
                WIS_processfile item = new WIS_processfile();
                item.material_id = Request.QueryString["materialID"].ToString();
                // int.Parse throws if probillID is not an integer.
                item.probill_id = new int?(int.Parse(Request.QueryString["probillID"].ToString()));
                item.version = Request.Form["Version"];
                // Only the exact yes label gives 1; any other value, including an unknown one,
                // gives 0.
                item.isdefault = new int?((Request.Form["IsDefault"].ToString() == "是") ? 1 : 0);
                // The three labels map to typeid 1, 2 and 3; any other label leaves typeid unset.
                switch (Request.Form["DocType"].ToString())
                {
                    case "工艺图档":
                        item.typeid = new int?(1);
                        break;

                    case "操作说明":
                        item.typeid = new int?(2);
                        break;

                    case "检验说明":
                        item.typeid = new int?(3);
                        break;
                }
                WIS_processfile userIdTarget = item;
                // The aliases all refer to item, so create and update user, name and time are set
                // here. The update fields are set again below with a later DateTime.Now.
                item.create_userid = userIdTarget.update_userid = new PageBase.LoginUserInfo().UserID;
                WIS_processfile userNameTarget = item;
                item.create_username = userNameTarget.update_username = new PageBase.LoginUserInfo().UserName;
                WIS_processfile timeTarget = item;
                WIS_processfile timeTargetCopy = item;
                DateTime? nullable = new DateTime?(DateTime.Now);
                timeTargetCopy.update_time = nullable;
                timeTarget.create_time = nullable;
                timeTarget = item;
                item.update_userid = timeTarget.update_userid = new PageBase.LoginUserInfo().UserID;
                timeTarget = item;
                item.update_username = timeTarget.update_username = new PageBase.LoginUserInfo().UserName;
                timeTarget = item;
                WIS_processfile updateTarget = item;
                nullable = new DateTime?(DateTime.Now);
                updateTarget.update_time = nullable;
                timeTarget.update_time = nullable;
                // When Add returns false nothing further happens and no message is shown.
                if (this._bllProcessFile.Add(item))
                {
                    // prof_id is read after Add. For materialID M1, probillID 5 and prof_id 7 the
                    // target is "M1_probill5_profid7".
                    new bllAttachment().MoveToObject(this.wucAttachmentUploaderExtend.ObjectID, item.material_id + "_probill" + item.probill_id + "_profid" + item.prof_id);
                    X.Js.AddScript("window.parent.window.App.topWindow.close();");
                }
            }
            else
            {
                X.Msg.Alert("提示", "必填项不能为空！").Show();
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Keyed to this page until the save moves the attachments to the record's id
            if (!X.IsAjaxRequest)
                this.wucAttachmentUploaderExtend.ObjectID = Request.QueryString["materialID"].ToString() + "_probill" + Request.QueryString["probillID"].ToString() + "_profid" + Guid.NewGuid().ToString("N");
        }
    }
}
