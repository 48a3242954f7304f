/*
 * Renders one contract as a Crystal report: Page_Load reads the contract id from the query string,
 * and show loads the .rpt template, binds the business object's data set to it, hands it to the
 * viewer and releases it when the page unloads.
 */
using ALSAREL.Core.Bussiness.PMS;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Web;
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace ALSAREL.Site.PMS
{
    public class PcureContractReport : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected ClientScriptManager ScriptManager1;
        protected CrystalReportViewer CrystalReportViewer1;

        /// <summary>
        /// 业务类实例化
        /// </summary>
        private bllPrcureOrderManage bll = new bllPrcureOrderManage();

        protected void Page_Load(object sender, EventArgs e)
        {
            // If CONTRACT_ID is absent the indexer returns null, so ToString throws before any
            // report work starts.
            String CONTRACT_ID = Request.QueryString["CONTRACT_ID"].ToString();

            show(CONTRACT_ID);
        }

        protected void show(String CONTRACT_ID)
        {

            CrystalDecisions.CrystalReports.Engine.ReportDocument cryRpt = new ReportDocument();

            string path = Server.MapPath("~/PMS/REPORT/PmsContract.rpt");
            cryRpt.Load(path);


            System.Data.DataSet receptionSet = new System.Data.DataSet();

            //具体查询
            receptionSet = bll.GetContractReportData(CONTRACT_ID);

            // Only the first table is renamed; SetDataSource matches data set tables to the
            // report's tables by name.
            receptionSet.Tables[0].TableName = "DataTable1";

            cryRpt.SetDataSource(receptionSet);

            //设置报表数据源

            this.CrystalReportViewer1.ReportSource = cryRpt;

            // The viewer renders the report before Unload, so the document is released there.
            this.Unload += (sender, args) =>
            {
                cryRpt.Close();
                cryRpt.Dispose();
            };

        }
    }
}
