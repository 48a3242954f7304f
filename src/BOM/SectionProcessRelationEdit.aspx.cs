/*
 * Edits one section-process relation record (hours, hour cost, sequence number, audit fields and
 * remark). The first non-Ajax load fills the form from the PID query value, or only presets
 * SectionID for a new record. The client then calls the Save direct method with every field as a
 * string. Save converts the numeric text, keeps the stored creator and creation date, stamps the
 * current login and time as modifier, and writes the PID returned by SaveRelation into tfdPID.
 */
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Model;
using Ext.Net;
using System;

namespace ALSAREL.Site.BOM
{
    public partial class SectionProcessRelationEdit : PageBase
    {
        bllMaterialSection _bllMaterialSection = new bllMaterialSection();
        bllMaterialProcess _bllMaterialProcess = new bllMaterialProcess();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                BindData();
                BindSelect();
            }
        }

        private void BindData()
        {
            if (!string.IsNullOrEmpty(Request.QueryString["SectionID"]))
            {
                this.tfdSectionID.Text = Request.QueryString["SectionID"];
            }
            if (!string.IsNullOrEmpty(Request.QueryString["PID"]))
            {
                BOM_SECTION_PROCESS model = _bllMaterialSection.GetRelation(Request.QueryString["PID"]);
                this.tfdPID.Text = model.P_ID;
                this.tfdSectionID.Text = model.SECTION_ID;
                // HOUR, HOUR_COST and SEQ_NO can be null, since Save sets them to null, and a null
                // nullable value renders as an empty string here.
                this.tfdHour.Text = model.HOUR.ToString();
                this.tfdHourCost.Text = model.HOUR_COST.ToString();
                this.tfdSeqNO.Text = model.SEQ_NO.ToString();
                this.tfdCreateUser.Text = model.CREATE_USER;
                this.tfdCreateDate.Text = model.CREATE_DATE.ToString();
                this.tfdModifyUser.Text = model.MODIFY_USER;
                this.tfdModifyDate.Text = model.MODIFY_DATE.ToString();
                this.tfdRemark.Text = model.REMARK;
                this.tfdProcessID.Text = model.PROCESS_ID.ToString();

                var sectionModel = _bllMaterialSection.GetMaterialSection(model.SECTION_ID);
                // Shows the section as "NAME(DSCR)" in a read-only display field.
                this.tfdTempSectionName.Text = sectionModel.SECTION_NAME + "(" + sectionModel.SECTION_DSCR + ")";
            }
        }

        [DirectMethod]
        public void Save(string PID,
                         string SectionID,
                         string ProcessID,
                         string Hour,
                         string HourCost,
                         string SeqNO,
                         string CreateUser,
                         string CreateDate,
                         string ModifyUser,
                         string ModifyDate,
                         string Remark)
        {
            BOM_SECTION_PROCESS savEntity = new BOM_SECTION_PROCESS();
            savEntity.P_ID = PID;
            savEntity.SECTION_ID = SectionID;
            savEntity.PROCESS_ID = ProcessID;
            // Both empty text and the literal text "null" map to a database null. Any other text
            // goes to Convert.ToDecimal, which uses the current culture and throws on non-numeric
            // input; for example, "1.5" becomes 1.5.
            if (string.IsNullOrEmpty(Hour) || Hour == "null")
            {
                savEntity.HOUR = null;
            }
            else
            {
                savEntity.HOUR = Convert.ToDecimal(Hour);
            }
            if (string.IsNullOrEmpty(HourCost) || HourCost == "null")
            {
                savEntity.HOUR_COST = null;
            }
            else
            {
                savEntity.HOUR_COST = Convert.ToDecimal(HourCost);
            }
            if (string.IsNullOrEmpty(SeqNO) || SeqNO == "null")
            {
                savEntity.SEQ_NO = null;
            }
            else
            {
                savEntity.SEQ_NO = Convert.ToDecimal(SeqNO);
            }

            // Audit values come from the stored record and the current login, not from the
            // CreateUser, CreateDate, ModifyUser and ModifyDate arguments.
            BOM_SECTION_PROCESS existing = string.IsNullOrEmpty(PID) ? null : _bllMaterialSection.GetRelation(PID);
            // The creator is kept when the existing record has one; otherwise the current login
            // user becomes the creator.
            savEntity.CREATE_USER = (existing != null && !string.IsNullOrEmpty(existing.CREATE_USER)) ? existing.CREATE_USER : new PageBase.LoginUserInfo().UserID;
            savEntity.CREATE_DATE = existing != null ? existing.CREATE_DATE : DateTime.Now;
            savEntity.MODIFY_USER = new PageBase.LoginUserInfo().UserID;
            savEntity.MODIFY_DATE = DateTime.Now;
            savEntity.REMARK = Remark;
            // A null or empty PID from SaveRelation is treated as failure; on success the returned
            // key replaces the form's PID.
            string strPID = _bllMaterialSection.SaveRelation(savEntity);
            if (!string.IsNullOrEmpty(strPID))
            {
                this.tfdPID.Text = strPID;
            }
            else
            {
                Component.Tools.DotNetUI.ShowMsgHelper.ShowMessageBoxAlertNoResult("对不起", "保存失败");
            }
        }

        public void BindSelect()
        {
            var list = _bllMaterialProcess.GetMaterialProcessList();
            foreach (var item in list)
            {
                item.PROCESS_NAME = item.PROCESS_NAME+"("+item.PROCESS_DSCR+")";
            }
        }

    }
}
