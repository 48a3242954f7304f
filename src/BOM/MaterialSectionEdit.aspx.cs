/*
 * Fills the material section edit form when the page is opened with a SectionID query value, and
 * saves the form values back through the Save direct method. On save, creator and creation date
 * fall back to the current user and time when blank, while modifier and modify date are always set
 * to them. A non-empty string returned by SaveMaterialSection counts as success and is written
 * into the ID field.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Ext.Net;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Model;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness.BOM;


namespace ALSAREL.Site.BOM
{
    public partial class MaterialSectionEdit : PageBase
    {
        private bllMaterialSection _bllMaterialSection = new bllMaterialSection();
        protected void Page_Load(object sender, EventArgs e)
        {            
            if (!X.IsAjaxRequest)
            {
                this.BindData();
            }        
        }

        private void BindData()
        {
            // Without SectionID the fields stay empty and the form describes a new section.
            if (!string.IsNullOrEmpty(Request.QueryString["SectionID"]))
            {
                var dataInfo = _bllMaterialSection.GetMaterialSection(Request.QueryString["SectionID"]);
                this.tfdSectionID.Text = dataInfo.SECTION_ID;
                this.tfdSectionName.Text = dataInfo.SECTION_NAME;
                this.tfdSectionDscr.Text = dataInfo.SECTION_DSCR;
                this.tfdCreateUser.Text = dataInfo.CREATE_USER;
                // The date is shown using the current culture, and Save reads it back with
                // DateTime.Parse under the same culture.
                this.tfdCreateDate.Text = dataInfo.CREATE_DATE.ToString();
                this.tfdModifyUser.Text = dataInfo.MODIFY_USER;
                this.tfdModifyDate.Text = dataInfo.MODIFY_DATE.ToString();
                this.tfdRemark.Text = dataInfo.REMARK;
            }
        }

        #region 保存
        [DirectMethod]
        public void Save(string SectionID, string SectionName, string SectionDscr, string CreateUser, string CreateDate, string ModifyUser, string ModifyDate, string Remark)
        {
            BOM_SECTION section = new Core.Model.BOM_SECTION();
            section.SECTION_ID = SectionID;
            section.SECTION_NAME = SectionName;
            section.SECTION_DSCR = SectionDscr;
            // A blank creator means the record is new, so the logged-in user becomes its creator.
            section.CREATE_USER = string.IsNullOrEmpty(CreateUser) ? new LoginUserInfo().UserID : CreateUser;
            section.CREATE_DATE = string.IsNullOrEmpty(CreateDate) ? DateTime.Now : DateTime.Parse(CreateDate); 
            section.MODIFY_USER = new LoginUserInfo().UserID;
            section.MODIFY_DATE = DateTime.Now;
            section.REMARK = Remark;
            string message = _bllMaterialSection.SaveMaterialSection(section);
            // An empty result is the only failure signal checked here.
            if (!string.IsNullOrEmpty(message))
            {
                this.tfdSectionID.Text = message;
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("对不起", "保存失败");
            }
        }
        #endregion
    }
}
