/*
 * Ext.Net page that creates a production plan record from a form. On the first, non-Ajax load it
 * fills the material code combo's store and reads production department rows. When a material code
 * is picked, the client calls loadBomInfomation, which fills the name, type, sort, description,
 * unit, spec and stock fields. CreatePplan_Click then checks those fields, builds a WIS_pplan,
 * saves it, writes an operation log and closes the hosting window.
 */
using System;
using System.Data;
using Ext.Net;
using ALSAREL.Site.UserControls;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Model;

namespace ALSAREL.Site.WIS
{
    public partial class CreatePplan : PageBase
    {
        /// <summary>
        /// Material type code set only inside CreatePplan_Click. It keeps its previous value,
        /// starting at null, when the type text matches none of the three known descriptions.
        /// </summary>
        private string type;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Ajax callbacks such as the direct method below skip this, so the combo store is
            // bound only on the initial page request.
            if (!X.IsAjaxRequest)
            {
                BindSelect();
                Databindcomb();

            }

        }

        #region 内部方法
        /// <summary>
        /// Reads the department table and builds one ListItem per row from its id and name columns.
        /// </summary>
        private void Databindcomb()
        {
            bllPplan _bllpplan = new bllPplan();
            DataTable dt = _bllpplan.GetScDep();

            foreach (DataRow row in dt.Rows)
            {
                ListItem item = new ListItem();
                item.Value = row["ORGANIZATION_ID"].ToString();
                item.Text = row["ORGANIZATION_NAME"].ToString();
            }
        }
        #endregion

        #region 新建计划事件
        protected void CreatePplan_Click(object sender, EventArgs e)
        {
            bllPplan bllPplan = new bllPplan();
            if (this.pplan_num.Text == "" || Request.Form["pplan_start"] == "" || Request.Form["pplan_complete"] == "")
            {
                X.Msg.Alert("提示", "请输入计划数量、计划起止时间！").Show();
            }
            else if (bllPplan.getPplanByPpCode(this.pplan_code.Text) != null)
            {
                X.Msg.Alert("提示", "计划号已存在，请重新输入！").Show();
            }
            else
            {
                WIS_pplan plan = new WIS_pplan();

                plan.typeid = 1;
                plan.pplan_code = pplan_code.Text;
                int pplanNum;
                // Parsing happens after the duplicate check. Text such as "12.5" shows the alert
                // and returns before any save.
                if (!int.TryParse(this.pplan_num.Text.Trim(), out pplanNum))
                {
                    X.Msg.Alert("提示", "计划数量必须为整数！").Show();
                    return;
                }
                plan.pplan_num = pplanNum;
                plan.jh_material_id = material_id.Text;
                plan.jh_material_name = material_name.Text;
                plan.jh_material_sort = material_sort.Text;
                plan.jh_material_unit = material_unit.Text;
                // Maps the description loaded by loadBomInfomation to a code: finished product
                // "3", semi-finished "2", raw material "1".
                switch (material_type.Text)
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
                plan.jh_material_type = type;
                plan.xs_code = order_code.Text;
                plan.jh_MATERIAL_DSCR = material_dscr.Text;
                plan.jh_material_SPEC_DSCR = material_spec_dscr.Text;
                plan.pp_begin = Convert.ToDateTime(pplan_start.Value);
                plan.pp_complete = Convert.ToDateTime(pplan_complete.Value);
                // Blank stock text becomes 0. Any other text goes through int.Parse, which throws
                // on non-numeric input.
                plan.INVENTORY_NUM = current_num.Text.Trim() == "" ? 0 : int.Parse(current_num.Text.ToString().Trim());
                plan.pp_create_username = new LoginUserInfo().UserName;
                plan.pp_create_userid = new LoginUserInfo().UserID;
                plan.pp_create_time = DateTime.Now;
                plan.notes = string.IsNullOrEmpty(txtnotes.Text.ToString()) ? "" : txtnotes.Text.ToString().Trim();

                plan.pgtypeid = 0;//排产类型
                // Only a positive return from saveNewPplan counts as success. It leads to log
                // entry type 101 and a script that closes the parent's top window. Otherwise the
                // window stays open with no message.
                if (bllPplan.saveNewPplan(plan) > 0)
                {
                    String module = "WIS";
                    String apartment = "生产计划管理";
                    int opertype = 101;
                    string operdetail = "新增数据:"+plan.pplan_code;
                     WriteLog(module,apartment,opertype,operdetail);
                    X.Js.AddScript("window.parent.window.App.topWindow.close();");
                }
            }
        }


        #endregion

        #region 自动加载物料信息
        /// <summary>
        /// Client-callable direct method. The field controls it sets are sent back to the browser
        /// in the Ajax response.
        /// </summary>
        [DirectMethod]
        public void loadBomInfomation()
        {
            bllMaterial bllMaterial = new bllMaterial();
            // The literal text "null" is handled the same as an empty code, which leaves all
            // fields untouched.
            if (material_id.Text == "null")
                material_id.Text = "";
            if (!String.IsNullOrEmpty(material_id.Text))
            {
                //获取bom单信息		
                DataTable dt_bombill = bllMaterial.GetMaterial1(material_id.Text);

                // Only the first returned row is read. Each column goes into its matching display
                // field.
                this.material_name.Text = dt_bombill.Rows[0]["MATERIAL_NAME"].ToString();
                this.material_type.Text = dt_bombill.Rows[0]["MATERIAL_TYPE_DSCR"].ToString();
                this.material_sort.Text = dt_bombill.Rows[0]["MATERIAL_SORT_DSCR"].ToString();
                this.material_dscr.Text = dt_bombill.Rows[0]["TEXTURE_DSCR"].ToString();
                this.material_unit.Text = dt_bombill.Rows[0]["UNIT"].ToString();
                this.material_spec_dscr.Text = dt_bombill.Rows[0]["SPEC_DSCR"].ToString();
                // A blank inventory value is shown as "0", so CreatePplan_Click later parses a
                // number rather than blank text.
                if (dt_bombill.Rows[0]["INVENTORY_NUM"].ToString() == "" || dt_bombill.Rows[0]["INVENTORY_NUM"].ToString() == null)
                {
                    this.current_num.Text = "0";
                }
                else
                {
                    this.current_num.Text = dt_bombill.Rows[0]["INVENTORY_NUM"].ToString();
                }
            }
        }
        #endregion

        #region 物料下拉框绑定
        /// <summary>
        /// Binds the material code combo to the list from GetSelfmadeMateID. Page_Load runs this
        /// once per non-Ajax load.
        /// </summary>
        public void BindSelect()
        {
            bllMaterial bllMaterial = new bllMaterial();
            var listModel = bllMaterial.GetSelfmadeMateID();
            //材料代码绑定
            this.material_id.GetStore().DataSource = listModel;
            this.material_id.GetStore().DataBind();
        }
        #endregion

    }
}
