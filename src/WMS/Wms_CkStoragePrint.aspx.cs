/*
 * Renders a printable outbound slip with FastReport for the ck_id in the query string. On first
 * load it reads the slip header, resolves user names and collects the detail rows into a DataSet.
 * It then loads the report template, sets its parameters and prepares it for the WebReport1
 * control. Without a ck_id nothing is loaded.
 */
using ALSAREL.Core.Bussiness.WMS;
using ALSAREL.Core.Model;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using FastReport.Data;
using System.Data;

using System.Data.SqlClient;
using ALSAREL.Core.Bussiness;

namespace ALSAREL.Site.WMS
{
    public partial class Wms_CkStoragePrint : PageBase
    {
        /// <summary>
        /// Holds the detail table that is registered with the report under the name ds.
        /// </summary>
        DataSet ds = new DataSet();
        bllOutbound _blloutbound = new bllOutbound();
        bllStorage _bllStorage = new bllStorage();

        bllwms_ckstorage _bllwms_ckstorage = new bllwms_ckstorage();

        Core.Bussiness.bllUserInfo _bllUserInfo = new ALSAREL.Core.Bussiness.bllUserInfo();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                string ck_id = Request.QueryString["ck_id"];
                if (!string.IsNullOrEmpty(ck_id))
                {

                    wms_ckstorage _model = _bllwms_ckstorage.Find(Convert.ToInt32(ck_id));

                    string wlck = _model.ckcode.ToString().Trim();
                    string createdate = Convert.ToDateTime(_model.createtime.ToString()).ToString("yyyy-MM-dd");
                    // The creator and recipient ids are turned into display names through
                    // GetUserName.
                    string createuset = _bllUserInfo.GetUserName(_model.createuser.ToString()).USER_NAME.Trim();
                    // Casting note to object lets Convert.ToString turn a null note into an empty
                    // string before Trim.
                    string notes = Convert.ToString((object)_model.note).Trim();
                    string customer = _model.custmer.ToString().Trim();
                    // cgtime and create_date both come from createtime.
                    string cgtime = Convert.ToDateTime(_model.createtime.ToString()).ToString("yyyy-MM-dd");
                    string cg_user = _bllUserInfo.GetUserName(_model.ly_userid.ToString()).USER_NAME.Trim();

                    
                    string Printuser = new LoginUserInfo().UserName.Trim();
                    string company = new Companyingo().Companyname.Trim();

                    // Copy gives a table that no other DataSet owns, since a DataTable can belong
                    // to only one. It is then named CkDetail for the template.
                    DataTable dt = GetCkDetail(int.Parse(ck_id)).Copy();
                    dt.TableName = "CkDetail";
                    ds.Tables.Add(dt);

                    // Web mode is switched on before the template is loaded and prepared.
                    FastReport.Utils.Config.WebMode = true;
                    FastReport.Web.WebReport webReport = WebReport1;
                    {
                        string reportFilefrx = Server.MapPath("~/WIS/Report/Wms_CkStorage.frx");
                        webReport.Report.Load(reportFilefrx);
                        
                        webReport.Report.SetParameterValue("ck_code", wlck);
                        webReport.Report.SetParameterValue("createuset", createuset);
                        webReport.Report.SetParameterValue("create_date", createdate);
                        webReport.Report.SetParameterValue("customer", customer);
                        webReport.Report.SetParameterValue("cgtime", cgtime);
                        webReport.Report.SetParameterValue("cg_user", cg_user);
                        webReport.Report.SetParameterValue("notes", notes);
                        webReport.Report.SetParameterValue("Printuser", Printuser);
                        webReport.Report.SetParameterValue("company", company);

                        // Prepare runs after every parameter and the data source are set, so the
                        // built report uses them.
                        webReport.Report.RegisterData(ds, "ds");
                        webReport.Report.Prepare();
                    }
                }
            }
        }

        private DataTable GetCkDetail(int ck_id)
        {
            return _blloutbound.GetCkDetailData(ck_id);
        }
    }
}
