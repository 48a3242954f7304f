/*
 * Edits an existing process document record identified by the query string "profID". Page_Load
 * runs on every request. It points the upload control at an ObjectID of the same pattern the
 * upload page builds, then calls binddata to load the record into _WIS_processfile and fill the
 * three fields. The save handler then changes that loaded record from the posted values and stores
 * it with SaveEdit.
 */
namespace ALSAREL.Site.WIS
{
    using ALSAREL.Core.Bussiness;
    using ALSAREL.Core.Model;
    using ALSAREL.Site.UserControls;
    using Ext.Net;
    using System;
    using System.Web.UI.HtmlControls;

    public class ProcessUploadFileEdit : PageBase
    {
        protected HtmlForm form1;
        protected Hidden hdnJson;
        protected Hidden hdnPIDPram;
        protected wucAttachmentUploaderExtend wucAttachmentUploaderExtend;
        protected Panel Panel2;
        protected ComboBox DocType;
        protected TextField Version;
        protected ComboBox IsDefault;
        protected Button SaveInfo;

        private bllProcessFile _bllProcessFile = new bllProcessFile();
        /// <summary>
        /// Replaced by the record GetOne returns during Page_Load. The save handler therefore edits
        /// the stored record, and every field it does not set keeps its loaded value.
        /// </summary>
        private WIS_processfile _WIS_processfile = new WIS_processfile();

        protected void EditUserInfo_Click(object sender, EventArgs e)
        {
            if ((((Request.Form["Version"] != "") && (Request.Form["IsDefault"] != "")) && (Request.Form["DocType"] != "")))
            {
                // prof_id is set again from the same query-string key that binddata used to load
                // the record.
                this._WIS_processfile.prof_id = int.Parse(Request.QueryString["profID"].ToString());
                this._WIS_processfile.version = Request.Form["Version"];
                // Only the exact label "是" gives 1; anything else gives 0.
                this._WIS_processfile.isdefault = new int?((Request.Form["IsDefault"].ToString() == "是") ? 1 : 0);
                // An unlisted label leaves the loaded typeid unchanged.
                switch (Request.Form["DocType"].ToString())
                {
                    case "工艺图档":
                        this._WIS_processfile.typeid = new int?(1);
                        break;

                    case "操作说明":
                        this._WIS_processfile.typeid = new int?(2);
                        break;

                    case "检验说明":
                        this._WIS_processfile.typeid = new int?(3);
                        break;
                }
                // Both locals alias _WIS_processfile, so these lines just set the update user id,
                // user name and time once. The create fields stay as loaded.
                WIS_processfile userIdTarget = this._WIS_processfile;
                this._WIS_processfile.update_userid = userIdTarget.update_userid = new PageBase.LoginUserInfo().UserID;
                WIS_processfile userNameTarget = this._WIS_processfile;
                this._WIS_processfile.update_username = userNameTarget.update_username = new PageBase.LoginUserInfo().UserName;
                WIS_processfile timeTarget = this._WIS_processfile;
                WIS_processfile timeTargetCopy = this._WIS_processfile;
                DateTime? nullable = new DateTime?(DateTime.Now);
                timeTargetCopy.update_time = nullable;
                timeTarget.update_time = nullable;
                if (this._bllProcessFile.SaveEdit(this._WIS_processfile) > 0)
                {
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
            // Example: materialID M1, probillID 5 and profID 42 give "M1_probill5_profid42". Type
            // is set to 20 on every request.
            this.wucAttachmentUploaderExtend.ObjectID = Request.QueryString["materialID"].ToString() + "_probill" + Request.QueryString["probillID"].ToString() + "_profid" + Request.QueryString["profID"].ToString();
            this.wucAttachmentUploaderExtend.Type = 20;
            this.binddata();
        }

        protected void binddata()
        {
            this._WIS_processfile = this._bllProcessFile.GetOne(int.Parse(Request.QueryString["profID"].ToString()));
            this.Version.Text = this._WIS_processfile.version;
            // A stored 0 shows "否". Any other value, including a null isdefault, shows "是".
            this.IsDefault.Text = (this._WIS_processfile.isdefault == 0) ? "否" : "是";
            if (this._WIS_processfile.typeid != null)
            {
                switch (this._WIS_processfile.typeid.Value)
                {
                    case 1:
                        this.DocType.Text = "工艺图档";
                        break;

                    case 2:
                        this.DocType.Text = "操作说明";
                        break;

                    case 3:
                        this.DocType.Text = "检验说明";
                        break;
                }
            }
        }
    }
}
