/*
 * Renders a printable stock-in document with FastReport. On the first load, both the "rk_code" and
 * "rk_id" query values must be present, or nothing is prepared. The header comes from the first
 * row found by code and the detail rows from the id, so the two values must name the same record.
 * Header values go into the report as named parameters, and the details go in as table "RkDetail"
 * in data source "ds", which are the names the template must use.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using FastReport;
using FastReport.Data;
using FastReport.Utils;
using FastReport.Web;
using System.Data;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.WMS;


namespace ALSAREL.Site.WMS
{
        public partial class Wms_RkStoragePrint : PageBase
        {
        DataSet ds = new DataSet();
        private bllStorage _bllStorage = new bllStorage();
        private bllwms_rkstorage _bllwms_rkstorage = new bllwms_rkstorage();
        protected void Page_Load(object sender, EventArgs e)
            {
                if (!IsPostBack)
                {
                    string rk_code = Request.QueryString["rk_code"];
                    string rk_id = Request.QueryString["rk_id"];
                    if (!string.IsNullOrEmpty(rk_code)&& !string.IsNullOrEmpty(rk_id))
                    {
                    DataTable dt = _bllwms_rkstorage.Findbyrkcode(rk_code);
                    // The created and purchase dates are cut to yyyy-MM-dd, which drops any time
                    // part before printing.
                    string create_date = Convert.ToDateTime(dt.Rows[0]["createtime"].ToString()).ToString("yyyy-MM-dd");
                    string createuset = dt.Rows[0]["create_name"].ToString();
                    string notes = dt.Rows[0]["note"].ToString();
                    string gys = dt.Rows[0]["custmer"].ToString();
                    string cgtime = Convert.ToDateTime(dt.Rows[0]["cgtime"].ToString()).ToString("yyyy-MM-dd");
                    string cg_user = dt.Rows[0]["cg_username"].ToString();
                    string Printuser = new LoginUserInfo().UserName.Trim();
                    string company = new ALSAREL.Site.PageBase.Companyingo().Companyname.Trim();

                        // The copy is detached from any other DataSet, which DataSet.Tables.Add
                        // requires. The table name set next is the one the report binds to.
                        DataTable tableDetail = GetRkDetail(int.Parse(rk_id)).Copy();
                        tableDetail.TableName = "RkDetail";
                        ds.Tables.Add(tableDetail);


                        // Web mode is switched on before the template is loaded.
                        Config.WebMode = true;
                        WebReport webReport = WebReport1;
                        {
                            string reportPathStr = Server.MapPath("~/WIS/Report/Wms_RkStorage.frx");

                            // Loading replaces the report's definition, so parameters and data
                            // have to be set after this call and not before it.
                            webReport.Report.Load(reportPathStr);
                            
                            webReport.Report.SetParameterValue("rk_code", rk_code);
                            webReport.Report.SetParameterValue("createuset", createuset);
                            webReport.Report.SetParameterValue("create_date", create_date);
                            webReport.Report.SetParameterValue("gys", gys);
                            webReport.Report.SetParameterValue("cgtime", cgtime);
                            webReport.Report.SetParameterValue("cg_user", cg_user);
                            webReport.Report.SetParameterValue("notes", notes);
                            
                            webReport.Report.SetParameterValue("Printuser", Printuser);
                            webReport.Report.SetParameterValue("company", company);

                            webReport.Report.RegisterData(ds, "ds");
                            // Prepare builds the pages only after every parameter and the data set
                            // are in place.
                            webReport.Report.Prepare();

                        }


                    }
                }
            }
        /// <summary>
        /// Returns the detail rows for one record id by passing it to GetRkDetailData.
        /// </summary>
        private DataTable GetRkDetail(int rk_id)
        {
            return _bllStorage.GetRkDetailData(rk_id);
        }
    }
}
