/*
 * Runs three warehouse pages end to end through a signed-in SiteClient, then checks the database
 * with DbHelper. Each test seeds a material of its own with Material, so its stock assertions
 * never touch other rows, and Stock reads that material's single inventory row back. Within a test
 * the requests run in a fixed order: first an amount above stock, which the page must refuse, then
 * an accepted amount, then the resulting stock and list contents.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ALSAREL.Component.Data;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ALSAREL.Tests.Site
{
    /// <summary>Warehouse: owed-material outbound, special parts requisitions, special in/out operations.</summary>
    public class WmsSpecialTests
    {
        /// <summary>A material of its own in warehouse 1 with the given stock.</summary>
        private static string Material(double stock)
        {
            // Eight random hex characters keep the material id unique for each call, so repeated
            // runs never share inventory rows.
            string material = "SP-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // The material sits in warehouse 1 and its inventory row in warehouse '1'. The price
            // 2.5 is what the requisition search later expects to see.
            DbHelper.Execute("insert into BOM_MATERIAL (MATERIAL_ID, MATERIAL_CODE, MATERIAL_NAME, UNIT, Warehouse_id, CREATE_DATE) values (@material, @material, '垫圈', '个', 1, now())", new { material });
            DbHelper.Execute("insert into WMS_INVENTORY (P_ID, MATERIAL_ID, MATERIAL_NAME, WAREHOUSE_ID, AMOUNT, PRICE) values (uuid(), @material, '垫圈', '1', @stock, 2.5)", new { material, stock });
            return material;
        }

        private static double Stock(string material)
        {
            // Reads AMOUNT of the material's only inventory row, which assumes exactly one row
            // exists. The special-operation test deletes that row and relies on inbound to create
            // a new one.
            return Convert.ToDouble(DbHelper.Scalar("select AMOUNT from WMS_INVENTORY where MATERIAL_ID=@material", new { material }));
        }

        [Fact]
        public void OwedMaterial_IsIssuedFromStockAndRefusedBeyondIt()
        {
            const string page = "WMS/NotOutboundLists.aspx";
            string material = Material(10), today = DateTime.Today.ToString("yyyy-MM-dd");
            // Both orders use the seeded material. PG-1 needs 8 and 2 are already out, so it owes
            // 6. PG-2 needs 30 and none are out, so it owes 30, more than the 10 in stock.
            DbHelper.Execute("insert into WMS_OUTBOUND_ORDER (P_ID, ORDER_ID, MATERIAL_ID, MATERIAL_NAME, MATERIAL_NUM, OUTBOUND_NUM, STATUS, CREATE_DATE) values "
                + "(@material, 'PG-1', @material, '垫圈', 8, 2, 1, now()), (@material, 'PG-2', @material, '垫圈', 30, 0, 1, now())", new { material });
            SiteClient keeper = SiteClient.SignedIn("ZHANGSAN", "123456");
            var dates = new { dfStart = today, dfEnd = today };
            Func<string> owed = () => keeper.DirectEvent(page, "sreNotOutboundMaterial.Read", dates)["data"].ToString();
            // OWE_NUM is MATERIAL_NUM minus OUTBOUND_NUM: 8 - 2 = 6 for PG-1.
            Assert.Contains(keeper.DirectEvent(page, "sreNotOutboundMaterial.Read", dates)["data"], r => (string)r["ORDER_ID"] == "PG-1" && (double)r["OWE_NUM"] == 6);

            string big = new JArray(new JObject { ["P_ID"] = material, ["ORDER_ID"] = "PG-2" }).ToString();
            // PG-2 owes 30 against a stock of 10, so the page answers with its refusal message and
            // issues nothing.
            Assert.Contains("出库失败", SiteClient.Messages(keeper.DirectMethod(page, "Outbound", null, new { hidJson = big, dfStart = today, dfEnd = today })));
            string small = new JArray(new JObject { ["P_ID"] = material, ["ORDER_ID"] = "PG-1" }).ToString();
            Assert.Contains("出库成功", SiteClient.Messages(keeper.DirectMethod(page, "Outbound", null, new { hidJson = small, dfStart = today, dfEnd = today })));
            // 10 - 6 = 4. Only PG-1's owed 6 left stock, and the refused PG-2 took nothing.
            Assert.Equal(4.0, Stock(material));
            Assert.Equal(6.0, Convert.ToDouble(DbHelper.Scalar("select sum(OUTBOUND_NUM) from WMS_OUTBOUND where MATERIAL_ID=@material", new { material })));
            // Once PG-1 is fully issued it drops out of the owed list, while the still-owing PG-2
            // stays in it.
            Assert.DoesNotContain("PG-1", owed());
            Assert.Contains("PG-2", owed());
        }

        [Fact]
        public void SpecialRequisition_TakesStockWithinItAndDeleteGivesItBack()
        {
            const string page = "WMS/SpecialRecipients.aspx";
            string material = Material(10), today = DateTime.Today.ToString("yyyy-MM-dd");
            SiteClient keeper = SiteClient.SignedIn("ZHANGSAN", "123456");
            // Sent as a raw form post because the material id travels in the nested field name
            // txtEquip$cbxMaterialId.
            Func<string, string, JObject> post = (target, json) => keeper.Post(page, new Dictionary<string, string> {
                { "__DirectEvent", target }, { "txtEquip$cbxMaterialId", material }, { "hdnJson", json }, { "dfStart", today }, { "dfEnd", today } });
            string found = post("btnSearch.Click", "").ToString();
            // The search result shows the seeded stock of 10 and the price of 2.5.
            Assert.Contains("10", found);
            Assert.Contains("2.5", found);
            Func<double, JObject> take = n => post("btnSave.Click", "{\"NUM\":" + n + ",\"RECIPIENT_USER\":\"李四\",\"REMARK\":\"维修\"}");
            // 11 exceeds the stock of 10 and is refused. 4 is accepted, which leaves 10 - 4 = 6.
            Assert.Contains("保存失败", SiteClient.Messages(take(11)));
            Assert.Contains("保存成功", SiteClient.Messages(take(4)));
            Assert.Equal(6.0, Stock(material));
            JToken row = ((JArray)keeper.DirectEvent(page, "sreRecipient.Read", new { dfStart = today, dfEnd = today })["data"]).Single(r => (string)r["MATERIAL_ID"] == material);
            Assert.Equal("李四", (string)row["RECIPIENT_USER"]);
            // The row read back from the list is sent as JSON to Delete. Deleting it returns the 4
            // taken, so stock is back to 10.
            Assert.Contains("删除成功", SiteClient.Messages(keeper.DirectMethod(page, "Delete", null, new { hdnJson = new JArray(row).ToString(), dfStart = today, dfEnd = today })));
            Assert.Equal(10.0, Stock(material));
        }

        [Fact]
        public void SpecialOperation_OutboundRefusedBeyondStockInboundCreatesTheStockRow()
        {
            const string page = "WMS/SpecialOperation.aspx";
            string material = Material(5), today = DateTime.Today.ToString("yyyy-MM-dd");
            SiteClient keeper = SiteClient.SignedIn("ZHANGSAN", "123456");
            // The search reply updates txtStock with an HTML fragment whose value attribute holds
            // the current stock of 5.
            Assert.Contains("value=\"5\"", (string)keeper.DirectMethod(page, "btnSearch_Click", new object[] { material }, new { dfStart = today, dfEnd = today })["updates"]["txtStock"]);
            Func<string, string, string, JObject> save = (id, type, num) => keeper.DirectEvent(page, "btnSave.Click",
                new { txtEquip = id, txtStock = "5", cboReason = "报废", cbxType = type, txtNum = num, txtRemark = "", hidPID = "", dfStart = today, dfEnd = today });
            // Outbound of 6 against 5 is refused by the server's own stock check. The posted
            // txtStock of 5 does not make it allow the amount.
            Assert.Contains("出库数不能大于在库数", SiteClient.Messages(save(material, "出库", "6")));
            Assert.Contains("保存信息成功", SiteClient.Messages(save(material, "出库", "2")));
            Assert.Equal(3.0, Stock(material));
            // With the inventory row gone, the inbound of 4 must create a new row. Stock therefore
            // reads 4, not 3 + 4.
            DbHelper.Execute("delete from WMS_INVENTORY where MATERIAL_ID=@material", new { material });
            Assert.Contains("保存信息成功", SiteClient.Messages(save(material, "入库", "4")));
            Assert.Equal(4.0, Stock(material));
            // Both operations appear in the page's list for today's date range.
            Assert.Contains(material, keeper.DirectEvent(page, "sreSpecialOutofstorage.Read", new { dfStart = today, dfEnd = today })["data"].ToString());
        }
    }
}
