/*
 * Edit form that adds one process to a BOM version. On a full page load it copies the material and
 * BOM-version IDs from the request into text fields and fills the process combo from the process
 * catalogue. Save then looks up the chosen process, combines its name and description with the
 * form's IDs and the posted hours, unit, flags and code, and returns the string that
 * SaveProcessBill gives back.
 */
using System;
using System.Web;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Model;
using Ext.Net;
using ALSAREL.Component.Tools.DotNetUI;

namespace ALSAREL.Site.WIS
{
    public partial class ProcessControlEdit : PageBase
    {
        bllMaterialProcess _bllMaterialProcess = new bllMaterialProcess();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                BindData();
                BindSelect();
            }
        }

        private void BindData() {
            ALSAREL.Core.Bussiness.bllProcessBill _bllprocesscontrol = new ALSAREL.Core.Bussiness.bllProcessBill();
           
            // These request values, MeterialID and bomverID, are what Save later reads back from
            // the text fields.
            this.tfdmaterialid.Text = Request["MeterialID"];
            this.tfdbomverid.Text =Request["bomverID"];
        }

        public void BindSelect()
        {
            DataTable dt = _bllMaterialProcess.GetProcessList();
            foreach (System.Data.DataRow item in dt.Rows)
                cbxProcesslist.Text = item["PROCESS_DSCR"].ToString() + "(" + item["PROCESS_NAME"].ToString() + ")";
            this.cbxProcesslist.GetStore().DataSource = dt;
            this.cbxProcesslist.GetStore().DataBind();


        }

        [Ext.Net.DirectMethod]
        public string Save(string process_id, string hour, string hourunit, string ischeck, string isprepare, string process_code)
        {
            string strResult = "";
            ALSAREL.Core.Bussiness.bllProcessBill _bllprocesscontrol = new ALSAREL.Core.Bussiness.bllProcessBill();
            // The literal text "null" counts as no process chosen; it shows a message and returns
            // an empty string without saving.
            if (process_id == "null")
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "工序不能为空");
                return strResult;
            }
            else
            {


                ALSAREL.Core.Model.BOM_PROCESS aBOM_PROCESS = _bllMaterialProcess.GetMaterialProcess(process_id);
                ALSAREL.Core.Model.WIS_processbill _WIS_processbill = new ALSAREL.Core.Model.WIS_processbill();
                _WIS_processbill.process_id = process_id;
                _WIS_processbill.process_name = aBOM_PROCESS.PROCESS_NAME;
                _WIS_processbill.process_dscr = aBOM_PROCESS.PROCESS_DSCR;
                _WIS_processbill.bomver_id = Convert.ToInt32(this.tfdbomverid.Text);
                _WIS_processbill.material_id = this.tfdmaterialid.Text;
                // ischeck and isprepare must be integer text such as "0" or "1", or int.Parse
                // throws.
                _WIS_processbill.ischeck = int.Parse(ischeck);
                _WIS_processbill.hour = hour;
                _WIS_processbill.hourunit = hourunit;
                _WIS_processbill.isprepare = int.Parse(isprepare);
                _WIS_processbill.process_code = process_code;

                return strResult = _bllprocesscontrol.SaveProcessBill(_WIS_processbill);
              
            }
        }
    }
}
