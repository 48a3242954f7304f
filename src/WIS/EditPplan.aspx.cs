/*
 * Edits one production plan. On the first non-Ajax load, the plan named by the ID query value is
 * read and copied into the form, and the material combo is filled. Choosing a material calls
 * loadBomInfomation from the client, which refills the descriptive fields from the material
 * record. SavePplan_Click reads the posted form back into a WIS_pplan, stamps the current user and
 * time, saves it, writes a log entry and closes the hosting window.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Security.Cryptography;
using Ext.Net;
using System.Web.Services;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Model;

namespace ALSAREL.Site.WIS
{
    public partial class EditPplan : PageBase
    {
        /// <summary>
        /// Material type code set during a save, only when the posted text matches one of the three
        /// labels.
        /// </summary>
        private string type;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Ajax direct events also run Page_Load, so loading happens only on the first request
            // and does not overwrite what the user has edited.
            if (!X.IsAjaxRequest)
            {
                // The ID query value is passed on as the plan code.
                string PPlanID = Request.QueryString["ID"].ToString() ;
                binddata(PPlanID);
                BindSelect();
                Databindcomb();
            }
        }
     
        private void Databindcomb()
        {
            bllPplan jdb = new bllPplan();
            DataTable dt = jdb.GetScDep();
            foreach (DataRow dr in dt.Rows)
            {
                Ext.Net.ListItem list = new Ext.Net.ListItem();
                list.Value = dr["ORGANIZATION_ID"].ToString();
                list.Text = dr["ORGANIZATION_NAME"].ToString();
            }
        }

        protected void binddata(string pplan_code)
        {
            bllPplan jdb = new bllPplan();
            WIS_pplan joborder = jdb.getPplanByPpCode(pplan_code);
            this.pplan_code.Text = joborder.pplan_code;
            this.pplan_num.Text = joborder.pplan_num.ToString();
            this.material_id.Text = joborder.jh_material_id;
            this.material_name.Text = joborder.jh_material_name;
            this.material_sort.Text = joborder.jh_material_sort;
            this.material_unit.Text = joborder.jh_material_unit;
            this.material_type.Text = joborder.jh_material_type;
            this.order_code.Text = joborder.xs_code;
            this.material_dscr.Text = joborder.jh_MATERIAL_DSCR;
            this.material_spec_dscr.Text = joborder.jh_material_SPEC_DSCR;
            this.pplan_start.Value = joborder.pp_begin;
            this.pplan_complete.Value = joborder.pp_complete;
            this.current_num.Text = joborder.INVENTORY_NUM.ToString();
            // A missing note shows as an empty box instead of null.
            this.txtnotes.Text = string.IsNullOrEmpty(joborder.notes) ? "" : joborder.notes;   
        }

        protected void SavePplan_Click(object sender, EventArgs e)
        {
            bllPplan bll = new bllPplan();
            WIS_pplan model = new WIS_pplan();

            // An empty plan code, start date or completion date stops the save with an alert, and
            // nothing is written.
            if (Request.Form["pplan_code"] == "" || Request.Form["pplan_start"] == "" || Request.Form["pplan_complete"] =="")
            {
                X.Msg.Alert("提示", "请输入计划号！").Show();
            }
            else
            {
                model.pplan_code= Request.Form["pplan_code"].ToString();
                int pplanNum;
                // A quantity that is not a whole number, such as 2.5 or blank, shows an alert and
                // returns before any other field is read.
                if (!int.TryParse(Request.Form["pplan_num"], out pplanNum))
                {
                    X.Msg.Alert("提示", "计划数量必须为整数！").Show();
                    return;
                }
                model.pplan_num = pplanNum;
                model.jh_material_id = Request.Form["material_id"];
                model.jh_material_name = Request.Form["material_name"];
                model.jh_material_sort = Request.Form["material_sort"];
                model.jh_material_unit = Request.Form["material_unit"];
                // Material type text is mapped to codes 3, 2 and 1; a code (as the plan stores it) is
                // kept as it is.
                switch (Request.Form["material_type"])
                {
                    case "成品":
                        type = "3";
                        break;
                    case "半成品":
                        type = "2";
                        break;
                    case "原材料":
                        type = "1";
                        break;
                }
                model.jh_material_type = type ?? Request.Form["material_type"];
                model.xs_code = Request.Form["order_code"];
                model.jh_MATERIAL_DSCR = Request.Form["material_dscr"];
                model.jh_material_SPEC_DSCR = Request.Form["material_spec_dscr"];
                // Both dates are converted from the posted text, and an unparsable value throws
                // from Convert.ToDateTime.
                model.pp_begin = Convert.ToDateTime(Request.Form["pplan_start"]);
                model.pp_complete = Convert.ToDateTime(Request.Form["pplan_complete"]);
                // An empty stock field is stored as 0; any other value must parse as an integer.
                model.INVENTORY_NUM= Request.Form["current_num"] == "" ? 0 : int.Parse(Request.Form["current_num"]);
                // The editor's name and ID and the current time are stamped on the plan as its
                // last update.
                LoginUserInfo userinfo = new LoginUserInfo();
                model.pp_update_username = userinfo.UserName;
                model.pp_update_userid = userinfo.UserID;
                model.pp_update_time = System.DateTime.Now;
                model.notes = Request.Form["txtnotes"].ToString();
                // Only a positive result from saveEditPplan logs the change and closes the parent
                // page's top window; otherwise the form stays open with no message.
                if (bll.saveEditPplan(model) > 0)
                {
                    PageBase.WriteLog("WIS", "生产计划管理", 102, "修改数据:" + model.pplan_code);
                    Ext.Net.X.Js.AddScript("window.parent.window.App.topWindow.close();");
                }
            }
        }


        public void BindSelect()
        {
            bllMaterial _bllMaterial = new bllMaterial();
            List<BOM_MATERIAL> ModelMt = _bllMaterial.GetSelfmadeMateID();
            // The combo's store is bound to the list from GetSelfmadeMateID, so a material ID can
            // be picked from it.
            this.material_id.GetStore().DataSource = ModelMt;
            this.material_id.GetStore().DataBind();
        }
	#region 根据物料ID获取物料信息
        [DirectMethod]
        public void loadBomInfomation()
        {
            bllMaterial bllMt = new bllMaterial();
            // The selected item's text serves as the material ID for the lookup and is written
            // back as the field text.
            string mtID = this.material_id.SelectedItem.Text;
            DataTable bomls = bllMt.GetMaterial1(mtID);
            this.material_id.Text = mtID;
            // Only the first returned row is read. The type field receives the descriptive label,
            // which SavePplan_Click later turns into its code.
            this.material_name.Text = bomls.Rows[0]["MATERIAL_NAME"].ToString();
            this.material_unit.Text = bomls.Rows[0]["UNIT"].ToString();
            this.material_type.Text = bomls.Rows[0]["MATERIAL_TYPE_DSCR"].ToString();
            this.material_sort.Text = bomls.Rows[0]["MATERIAL_SORT_DSCR"].ToString();
            this.material_dscr.Text = bomls.Rows[0]["TEXTURE_DSCR"].ToString();
            this.material_spec_dscr.Text = bomls.Rows[0]["SPEC_DSCR"].ToString();

            // A blank stock value is shown as 0.
            if (bomls.Rows[0]["INVENTORY_NUM"].ToString()=="" || bomls.Rows[0]["INVENTORY_NUM"].ToString() == null)
            { this.current_num.Text = "0"; }
            else
            {
                this.current_num.Text = bomls.Rows[0]["INVENTORY_NUM"].ToString();
            }
        }
        #endregion
    }





}
