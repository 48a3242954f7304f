/*
 * Fetches a report's HTML from a report server and sends it to the browser in place of this page's
 * own markup. Render first calls SpecialDeal, which for some reportlets saves bill amounts for the
 * order's materials. It then builds the server URL from reportConfig.IPProt and the incoming query
 * string, proxies the request, and makes report resource paths absolute.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using System.IO;
using ALSAREL.Core.Model;

using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.MMS;

namespace ALSAREL.Site.Report
{
    public partial class Report : System.Web.UI.Page
    {
        ReportConfig reportConfig = new ReportConfig();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
               

            }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            SpecialDeal();
            // The whole query string, including reportlet, is forwarded unchanged.
            var url = "http://" + reportConfig.IPProt + "/WebReport/ReportServer?" + Request.QueryString?.ToString();

            //使用代理，将服务器的URL解析。
            Core.Bussiness.Report proxy = new Core.Bussiness.Report(url);
            var html = proxy.GetReportHtml();
            // Root-relative "/WebReport" paths would otherwise resolve against this site instead
            // of the report server.
            html = html.Replace("/WebReport", "http://" + reportConfig.IPProt + "/WebReport");


            // The writer starts with the report HTML, so base.Render appends the page's own output
            // after it.
            System.IO.StringWriter sw = new System.IO.StringWriter(new System.Text.StringBuilder(html));
            HtmlTextWriter hw = new HtmlTextWriter(sw);
            base.Render(hw);
            string htmlText = sw.ToString();
            writer.Write(htmlText);
        }


        public void SpecialDeal()
        {
            var reportlet = Request.QueryString["reportlet"];
            // Runs only when reportlet contains "LIAODAN". A missing reportlet skips the save.
            if (reportlet != null && !(reportlet.IndexOf("LIAODAN") == -1))
            {
                bllManufacture bllFinish = new bllManufacture();
                var OrderDetail = bllFinish.GetMkmOrderDetail(Request.QueryString["ORDER_ID"]);
                bllMaterialProduce bllMp = new bllMaterialProduce(OrderDetail.MATERIAL_ID, true, OrderDetail.P_ID, null);
                var list = bllMp.MaterialBillList.Where(x => (x.ACTIVE_FLAG == 1 || x.NEW_FLAG == 1) && x.INSTOCK_FLAG == 1).ToList();
                list.RemoveAll(x => string.IsNullOrEmpty(x.PARENT_MATERIAL_ID));

                // Scales the per-unit amount by the order quantity, e.g. 5 per unit × 2 ordered =
                // 10.
                list.ForEach(x => x.Amount = x.Amount * OrderDetail.MATERIAL_NUM.Value);

                MMS_ORDER_BILL_NUM model = null;
                List<MMS_ORDER_BILL_NUM> ModelList = new List<MMS_ORDER_BILL_NUM>();

                foreach (var dr in list)
                {
                    model = new MMS_ORDER_BILL_NUM();
                    model.P_ID = dr.P_ID;
                    model.AMOUNT = dr.Amount;
                    model.ORDER_ID = dr.ORDER_ID;
                    ModelList.Add(model);
                }
                int result = bllFinish.AddALLBill(OrderDetail.P_ID, ModelList);
            }
        }
    }
}
