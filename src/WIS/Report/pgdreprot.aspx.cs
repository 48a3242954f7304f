/*
 * Builds a printable dispatch-order report. On the first GET the pipe-separated pg_code query
 * value is split, and each code's rows are fetched from the task dispatching logic. Every row is
 * copied into a fixed-schema table together with a Code39 barcode image of its pg_code. That table
 * is bound to the page's ReportViewer as the DataSet1 source of its local report. A missing or
 * empty pg_code leaves the viewer without data.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ALSAREL.Site.WIS.Report
{
    public partial class pgdreprot : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Holds one or more codes separated by |, for example A|B.
                string ppcdoe = Request.QueryString["pg_code"];
                System.Text.StringBuilder WarehouseType = new System.Text.StringBuilder();
                if (!string.IsNullOrEmpty(ppcdoe))
                {
                    System.Data.DataTable dt = GetData(ppcdoe);
                    // The name DataSet1 must match the dataset name in the local report
                    // definition, or the report finds no data for it.
                    Microsoft.Reporting.WebForms.ReportDataSource localReport = new Microsoft.Reporting.WebForms.ReportDataSource("DataSet1", dt);
                    // Clearing first leaves exactly this one source on the local report before it
                    // is refreshed.
                    this.ReportViewer1.LocalReport.DataSources.Clear();
                    this.ReportViewer1.LocalReport.DataSources.Add(localReport);
                    this.ReportViewer1.LocalReport.Refresh();
                   
                }
            }
        }

        //获取数据
        private System.Data.DataTable GetData(string ppcdoe)
        {
            // One encoder is configured once and reused for every row's barcode.
            ALSAREL.Component.Tools.DotNetCode.Code39 code = new ALSAREL.Component.Tools.DotNetCode.Code39();
            #region 条码字体设置
            code.Height = 120;//设置生成的条码的高度
            code.Magnify = 3;//设置生成的条码的放大倍率
            code.ViewFont = new System.Drawing.Font("宋体", 20);//设置条码的字体
            #endregion
            ALSAREL.Core.Bussiness.bllTaskDispatching bll = new ALSAREL.Core.Bussiness.bllTaskDispatching();
            System.Data.DataTable dataTable = GetPrintTable();
            System.Data.DataRow drow = dataTable.NewRow();
            // Splitting A|B| gives A, B and an empty entry, which the check below skips; a code
            // listed twice is fetched and printed twice.
            string[] pcode = ppcdoe.Split('|');
            foreach (var item in pcode)
            {
                if (!string.IsNullOrEmpty(item.ToString()))
                {
                    // A code may return several rows, and each becomes its own report row; a code
                    // with no rows adds nothing.
                    System.Data.DataTable dt = bll.GetTaskPPlanInfo_2(item.ToString());
                    if (dt.Rows.Count > 0)
                    {
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            drow = dataTable.NewRow();
                            string code_str = dt.Rows[i]["pg_code"].ToString();
                            // The barcode encodes the row's own pg_code value, not the split item.
                            System.Drawing.Bitmap bitmap = code.GetCodeImage(code_str, ALSAREL.Component.Tools.DotNetCode.Code39.Code39Model.Code39Normal, true);
                            // Stored as encoded image bytes because the tm column is typed byte[]
                            // for the report image.
                            drow["tm"] = ImageToBytes(bitmap);
                            // Each source column is copied as text, so DBNull becomes an empty
                            // string; every named column must exist in both the query result and
                            // GetPrintTable, or the row indexer throws.
                            drow["pg_code"] = dt.Rows[i]["pg_code"].ToString();
                            drow["pplan_code"] = dt.Rows[i]["pplan_code"].ToString();
                            drow["pg_material_id"] = dt.Rows[i]["pg_material_id"].ToString();
                            drow["pg_material_name"] = dt.Rows[i]["pg_material_name"].ToString();
                            drow["pplan_num1"] = dt.Rows[i]["pplan_num1"].ToString();
                            drow["pg_num"] = dt.Rows[i]["pg_num"].ToString();
                            drow["version"] = dt.Rows[i]["version"].ToString();
                            drow["UNIT"] = dt.Rows[i]["UNIT"].ToString();
                            drow["process_code"] = dt.Rows[i]["process_code"].ToString();
                            drow["process_name"] = dt.Rows[i]["process_name"].ToString();
                            drow["process_dscr"] = dt.Rows[i]["process_dscr"].ToString();
                            drow["hour"] = dt.Rows[i]["hour"].ToString();
                            drow["hourunit"] = dt.Rows[i]["hourunit"].ToString();
                            drow["ischeck"] = dt.Rows[i]["ischeck"].ToString();
                            drow["isprepare"] = dt.Rows[i]["isprepare"].ToString();
                            drow["pg_username"] = dt.Rows[i]["pg_username"].ToString();
                            drow["pg_time"] = dt.Rows[i]["pg_time"].ToString();
                            drow["bg_username"] = dt.Rows[i]["bg_username"].ToString();
                            drow["pg_device_name"] = dt.Rows[i]["pg_device_name"].ToString();
                            drow["pg_typeid"] = dt.Rows[i]["pg_typeid"].ToString();
                            dataTable.Rows.Add(drow);
                        }
                    }
                }
            }

            return dataTable;
        }

        /// <summary>
        /// 定义表的结构
        /// </summary>
        /// <returns>System.Data.DataTable</returns>
        public System.Data.DataTable GetPrintTable()
        {
            // Builds the empty report table: tm holds the barcode bytes and the other columns are
            // strings whose names GetData writes to one by one, so renaming a column here requires
            // the same change there.
            System.Data.DataTable dataTable = new System.Data.DataTable("dataname");
            dataTable.Columns.Add(new System.Data.DataColumn("tm", typeof(byte[])));
            dataTable.Columns.Add(new System.Data.DataColumn("pg_code", typeof(string)));
            dataTable.Columns.Add(new System.Data.DataColumn("pplan_code", typeof(string)));
            dataTable.Columns.Add(new System.Data.DataColumn("pg_material_id", typeof(string)));
            dataTable.Columns.Add(new System.Data.DataColumn("pg_material_name", typeof(string)));
            dataTable.Columns.Add(new System.Data.DataColumn("pplan_num1", typeof(string)));
            dataTable.Columns.Add(new System.Data.DataColumn("pg_num", typeof(string)));
            dataTable.Columns.Add(new System.Data.DataColumn("version", typeof(string)));
            dataTable.Columns.Add(new System.Data.DataColumn("UNIT", typeof(string)));
            dataTable.Columns.Add(new System.Data.DataColumn("process_code", typeof(string)));
            dataTable.Columns.Add(new System.Data.DataColumn("process_name", typeof(string)));
            dataTable.Columns.Add(new System.Data.DataColumn("process_dscr", typeof(string)));
            dataTable.Columns.Add(new System.Data.DataColumn("hour", typeof(string)));
            dataTable.Columns.Add(new System.Data.DataColumn("hourunit", typeof(string)));
            dataTable.Columns.Add(new System.Data.DataColumn("ischeck", typeof(string)));
            dataTable.Columns.Add(new System.Data.DataColumn("isprepare", typeof(string)));
            dataTable.Columns.Add(new System.Data.DataColumn("pg_username", typeof(string)));
            dataTable.Columns.Add(new System.Data.DataColumn("pg_time", typeof(string)));
            dataTable.Columns.Add(new System.Data.DataColumn("bg_username", typeof(string)));
            dataTable.Columns.Add(new System.Data.DataColumn("pg_device_name", typeof(string)));
            dataTable.Columns.Add(new System.Data.DataColumn("pg_typeid", typeof(string)));
            return dataTable;
        }


        #region 图片转换为bytes数据,即数据库的数据类型
        /// <summary>
        /// Uses ImageConverter to serialize the image into a byte array; it reads no page state.
        /// </summary>
        public static byte[] ImageToBytes(System.Drawing.Image img)
        {
            System.Drawing.ImageConverter converter = new System.Drawing.ImageConverter();
            byte[] bytes = (byte[])converter.ConvertTo(img, typeof(byte[]));
            return bytes;

        }
        #endregion

    }
}
