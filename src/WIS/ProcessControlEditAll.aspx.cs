/*
 * Grid page for adding several processes from the process catalogue to one BOM version, named by
 * the request values bomverID and MeterialID. The grid and the department combo are bound on full
 * loads and on store reads. RowSelect turns each posted grid row into a new process bill, copying
 * only the fields present and deriving the department ID, the flags and the standard seconds. Save
 * adds a single process from explicit arguments, and Delete removes bills by process_id.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Model;
using Ext.Net;
using ALSAREL.Component.Tools.DotNetUI;

namespace ALSAREL.Site.WIS
{
    public partial class ProcessControlEditAll : PageBase
    {
        bllMaterialProcess _bllMaterialProcess = new bllMaterialProcess();
        bllOrganization _bllorganization = new bllOrganization();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                BindData();
            }
        }

        private void BindData()
        {
            this.gpnl.GetStore().DataSource = _bllMaterialProcess.GetProcessList();
            this.gpnl.GetStore().DataBind();
            System.Data.DataTable dt = _bllorganization.GetOrganizition_1();
            this.cbxdeptname.GetStore().DataSource = dt;
            this.cbxdeptname.GetStore().DataBind();
        }

        protected void InitStore(object sender, StoreReadDataEventArgs e)
        {
            BindData();
        }


        /// <summary>
        /// Builds one bill from the catalogue entry for process_id plus the posted values. bomverID
        /// must be in the query string and parse as an integer, while MeterialID is read through
        /// Request's combined collections.
        /// </summary>
        public string Save(string process_id, string hour, string hourunit, string ischeck, string isprepare, string process_code)
        {
            ALSAREL.Core.Bussiness.bllProcessBill _bllprocesscontrol = new ALSAREL.Core.Bussiness.bllProcessBill();
            AbstractSelectionModel sm = this.gpnl.GetSelectionModel();
           
            ALSAREL.Core.Model.BOM_PROCESS aBOM_PROCESS = _bllMaterialProcess.GetMaterialProcess(process_id);
            ALSAREL.Core.Model.WIS_processbill _WIS_processbill = new ALSAREL.Core.Model.WIS_processbill();
      
            _WIS_processbill.process_id = process_id;
            _WIS_processbill.process_name = aBOM_PROCESS.PROCESS_NAME;
            _WIS_processbill.process_dscr = aBOM_PROCESS.PROCESS_DSCR;
            _WIS_processbill.bomver_id = int.Parse(Request.QueryString["bomverID"]);
            _WIS_processbill.material_id = Request["MeterialID"];
            _WIS_processbill.ischeck = int.Parse(ischeck);
            _WIS_processbill.hour = hour;
            _WIS_processbill.hourunit = hourunit;
            _WIS_processbill.isprepare = int.Parse(isprepare);
            _WIS_processbill.process_code = process_code;

            string strResult = "";
            return strResult = _bllprocesscontrol.SaveProcessBill(_WIS_processbill);
        }

        /// <summary>
        /// Deletes bills by each row's process_id, then shows the message and reloads the grid; an
        /// empty array returns early.
        /// </summary>
        public void Delete(string Values)
        {
            //解析json
            ALSAREL.Core.Bussiness.bllProcessBill _bllCost = new ALSAREL.Core.Bussiness.bllProcessBill();
            Dictionary<string, string>[] dic = Ext.Net.JSON.Deserialize<Dictionary<string, string>[]>(Values);
            if (dic.Count()==0)
            {
                return;
            }
            foreach (Dictionary<string, string> item in dic)
            {
                    _bllCost.DeleteProcessBill(item["process_id"]);
            }
            ShowMsgHelper.ShowMessageBoxAlertNoResult("恭喜你", "保存成功");
            this.gpnl.GetStore().Reload();
        }

        /// <summary>
        /// DirectEvent handler whose Values JSON holds the selected grid rows. Each row must carry
        /// PROCESS_ID, PROCESS_NAME and PROCESS_DSCR, and each becomes one saved bill for the
        /// request's BOM version.
        /// </summary>
        protected void RowSelect(object sender, DirectEventArgs e)
        {
            ALSAREL.Core.Bussiness.bllProcessBill _bll = new ALSAREL.Core.Bussiness.bllProcessBill();
            // A new model instance is created for each row, so a field that a row lacks stays
            // at its default value.
            ALSAREL.Core.Model.WIS_processbill _m = new ALSAREL.Core.Model.WIS_processbill();
            string Values = e.ExtraParams["Values"];
            //解析json
            Dictionary<string, string>[] dic = Ext.Net.JSON.Deserialize<Dictionary<string, string>[]>(Values);
            // An empty selection returns before the success message is shown.
            if (dic.Count() == 0)
            {
                return;
            }
            foreach (Dictionary<string, string> d in dic)
            {
                _m = new ALSAREL.Core.Model.WIS_processbill();
                _m.process_id = d["PROCESS_ID"];
                _m.process_name = d["PROCESS_NAME"];
                _m.process_dscr = d["PROCESS_DSCR"];
                _m.bomver_id =int.Parse(Request.QueryString["bomverID"]);
                _m.material_id = Request["MeterialID"];
                int ischeck, isprepare;
                bool is_ischeck, is_hour, is_hourunit, is_isprepare,is_process_code,is_depname;
                is_ischeck = d.ContainsKey("ischeck");
                is_hour = d.ContainsKey("hour");
                is_hourunit = d.ContainsKey("hourunit");
                is_isprepare = d.ContainsKey("isprepare");
                is_process_code = d.ContainsKey("process_code");
                is_depname = d.ContainsKey("dept_name");
                // dept_id is set only when dept_name is present and not null; a name with no match
                // in GetByName throws on Rows[0].
                if(is_depname)
                {
                    if (d["dept_name"] != null)
                    {
                        _m.dept_name = d["dept_name"];
                        DataTable dt = new bllOrganization().GetByName(_m.dept_name);
                        _m.dept_id = dt.Rows[0]["ORGANIZATION_ID"].ToString();
                    }
                }              
                if (is_ischeck)
                {
                    // Empty text or 否 (no) gives 0, and any other value, such as 是 (yes), gives 1.
                    // A missing key leaves the model's default.
                    if (d["ischeck"]==""||d["ischeck"]=="否")
                        ischeck = 0;
                    else
                        ischeck = 1;
                    _m.ischeck = ischeck;
                }
                if (is_isprepare)
                {
                    if (d["isprepare"] == "" || d["isprepare"] == "否")
                        isprepare = 0;
                    else
                        isprepare = 1;
                    _m.isprepare = isprepare;
                }
                if (is_hour)
                    _m.hour = d["hour"];
                // standhour needs both hour and unit: "30" with 分钟 (minutes) gives 30 × 60 = 1800
                // seconds, and 小时 (hours) multiplies by 3600. An unknown unit or a missing field
                // leaves standhour unset.
                if (is_hourunit&&is_hour)
                {
                    switch (d["hourunit"])
                    {
                        case "小时":
                            _m.standhour = double.Parse(d["hour"])*3600;
                            break;
                        case "分钟":
                            _m.standhour = double.Parse(d["hour"]) * 60;
                            break;
                        case "秒":
                            _m.standhour = double.Parse(d["hour"]);
                            break;
                        default:
                            break;
                    }
                }
                if (is_hourunit)
                    _m.hourunit = d["hourunit"];
                if (is_process_code)
                    _m.process_code = d["process_code"];
                
                    // Each row is saved as soon as it is built, so a failure on a later row leaves
                    // the earlier rows stored; the success message appears only after every row is
                    // saved.
                    _bll.SaveProcessBill(_m);
            }
            ShowMsgHelper.ShowMessageBoxAlertNoResult("恭喜你", "添加成功");
        }
    }
}
