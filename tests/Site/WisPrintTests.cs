/*
 * Exercises the work order, flow card and stock-in print pages against seeded rows. Batch inserts
 * two work orders of one plan, plus a stock-in note and a storage line for the second order, all
 * keyed by one random suffix. Each test signs in, puts that suffix into page query strings and
 * counts table rows in the returned HTML with Rows. Remove runs in a finally block, so the seeded
 * rows are deleted even when an assertion fails.
 */
using System;
using System.Text.RegularExpressions;
using ALSAREL.Component.Data;
using Xunit;

namespace ALSAREL.Tests.Site
{
    /// <summary>Work reporting prints and the terminal's report viewer shell.</summary>
    public class WisPrintTests
    {
        /// <summary>A batch of two work orders (processes 10 and 20) of one plan, and a production stock-in note of the second.</summary>
        private static string Batch()
        {
            // Eight hex characters of a new GUID. Every code seeded below is a prefix plus this
            // suffix, so Remove and the assertions can rebuild each code from it.
            string u = Guid.NewGuid().ToString("N").Substring(0, 8);
            // Both orders share batch PC+u and plan 9001/JH+u but differ in process code, 10 then
            // 20. The stock-in note (rktype 2) gets the pg_id of the second order through an
            // insert-select, and the storage line takes rk_id from that note, so each insert
            // depends on the one before it.
            DbHelper.Execute("insert into WIS_pg (pg_code, batch_code, pplan_id, pplan_code, pplan_num1, pg_material_id, pg_material_name, process_code, process_name, pg_num, pg_time, bg_username) values "
                + "(concat('PGA', @u), concat('PC', @u), 9001, concat('JH', @u), 10, 'GB_6_Q235', '钢板', '10', '下料', 10, now(), '张三'), "
                + "(concat('PGB', @u), concat('PC', @u), 9001, concat('JH', @u), 10, 'GB_6_Q235', '钢板', '20', '焊接', 10, now(), '李四'); "
                + "insert into wms_rkstorage (rkcode, rktype, status, pg_id, createuser_id, createtime) select concat('RK', @u), 2, 1, pg_id, 'admin', now() from WIS_pg where pg_code=concat('PGB', @u); "
                + "insert into WMS_STORAGE (P_ID, ORDER_ID, rk_id, MATERIAL_ID, MATERIAL_NAME, STORAGE_NUM, STORAGE_DATE) select concat('RK', @u), rkcode, rk_id, 'GB_6_Q235', '钢板', 6, now() from wms_rkstorage where rkcode=concat('RK', @u)", new { u });
            return u;
        }

        private static void Remove(string u)
        {
            // Deletes children before parents: the storage line, then the stock-in note, then both
            // work orders, found through their shared batch code.
            DbHelper.Execute("delete from WMS_STORAGE where P_ID=concat('RK', @u); delete from wms_rkstorage where rkcode=concat('RK', @u); delete from WIS_pg where batch_code=concat('PC', @u)", new { u });
        }

        private static int Rows(string html, string table)
        {
            // Takes the first table whose data-table attribute closes the tag, up to its first
            // closing table tag; Singleline lets the lazy match span lines. It then counts rows
            // that open with a td cell, so header rows built from th are not counted. With no
            // matching table the matched value is empty and the count is 0.
            return Regex.Matches(Regex.Match(html, "data-table=\"" + table + "\">.*?</table>", RegexOptions.Singleline).Value, "<tr><td").Count;
        }

        [Fact]
        public void WorkOrders_PrintedWithTheirBarcodes()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string u = Batch();
            try
            {
                // Codes are pipe-separated with a trailing pipe. Both orders must come back as two
                // rows, including the second order's welding process.
                string fast = admin.Get("WIS/FastPrint.aspx?pgcode=PGA" + u + "|PGB" + u + "|").Content.ReadAsStringAsync().Result;
                Assert.Equal(2, Rows(fast, "pgddata"));
                Assert.Contains("<td>焊接</td>", fast);
                // The viewer for a single code gives one row, with a barcode image embedded as a
                // PNG data URI.
                string viewer = admin.Get("WIS/Report/pgdreprot.aspx?pg_code=PGA" + u).Content.ReadAsStringAsync().Result;
                Assert.Equal(1, Rows(viewer, "DataSet1"));
                Assert.Contains("<td><img src=\"data:image/png;base64,iVBOR", viewer);
            }
            finally
            {
                Remove(u);
            }
        }

        [Fact]
        public void FlowCards_ListedByDispatchDateAndPrintedPerBatch()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string u = Batch();
            try
            {
                string today = DateTime.Today.ToString("yyyy-MM-dd");
                // A range of today must list the seeded batch and a range many years earlier must
                // not, so the list is filtered by dispatch time.
                Assert.Contains("PC" + u, admin.DirectEvent("WIS/printlzd.aspx", "store.Read", new { dfstart = today, dfend = today }).ToString());
                Assert.DoesNotContain("PC" + u, admin.DirectEvent("WIS/printlzd.aspx", "store.Read", new { dfstart = "2000-01-01", dfend = "2000-01-31" }).ToString());
                string card = admin.Get("WIS/printlzd1.aspx?pplan_id=9001&batch_code=PC" + u).Content.ReadAsStringAsync().Result;
                Assert.Contains("data-parameter=\"jh_code\">JH" + u + "<", card);
                // Eight data rows are expected for a batch of only two orders, and the cutting
                // step must print before the welding step, matching the order of process codes 10
                // and 20.
                Assert.Equal(8, Rows(card, "Lzd"));
                Assert.True(card.IndexOf("下料") < card.IndexOf("焊接"));
            }
            finally
            {
                Remove(u);
            }
        }

        [Fact]
        public void StockInNotes_ListedAndPrintedWithTheirWorkOrders()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string u = Batch();
            try
            {
                string today = DateTime.Today.ToString("yyyy-MM-dd");
                Assert.Contains("RK" + u, admin.DirectEvent("WIS/PrintRKD.aspx", "store.Read", new { dfstart = today, dfend = today }).ToString());
                string note = admin.Get("WIS/PrintRKD1.aspx?rkcode=RK" + u).Content.ReadAsStringAsync().Result;
                Assert.Contains("data-parameter=\"rkcode\">RK" + u + "<", note);
                Assert.Equal(8, Rows(note, "Lzd"));
                // The second pipe-separated code carries a quote character and matches no note.
                // The page must still answer with exactly the one order of the seeded note; type 2
                // matches the note's rktype.
                string production = admin.Get("WIS/ProductionRkPrint.aspx?type=2&rk_code=RK" + u + "|x'y").Content.ReadAsStringAsync().Result;
                Assert.Equal(1, Rows(production, "Pgddy"));
                Assert.Contains("<td>PGB" + u + "</td>", production);
            }
            finally
            {
                Remove(u);
            }
        }

        [Fact]
        public void TerminalReportViewer_ShowsTheDispatchReport()
        {
            // Uses a client that never signs in, so the terminal viewer must render without a
            // session.
            string page = new SiteClient().Get("WIS_WPC/PgdReport.aspx").Content.ReadAsStringAsync().Result;
            Assert.Contains("<div class=\"report-viewer\"><h2>派工单</h2>", page);
        }
    }
}
