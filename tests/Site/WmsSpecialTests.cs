using System;
using ALSAREL.Component.Data;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ALSAREL.Tests.Site
{
    /// <summary>Warehouse B: owed-material outbound (WMS-16).</summary>
    public class WmsSpecialTests
    {
        [Fact]
        public void OwedMaterial_IsIssuedFromStockAndRefusedBeyondIt()
        {
            const string page = "WMS/NotOutboundLists.aspx";
            string material = "OWE-" + Guid.NewGuid().ToString("N").Substring(0, 8), today = DateTime.Today.ToString("yyyy-MM-dd");
            DbHelper.Execute("insert into BOM_MATERIAL (MATERIAL_ID, MATERIAL_CODE, MATERIAL_NAME, UNIT, Warehouse_id, CREATE_DATE) values (@material, @material, '垫圈', '个', 1, now())", new { material });
            DbHelper.Execute("insert into WMS_INVENTORY (P_ID, MATERIAL_ID, MATERIAL_NAME, WAREHOUSE_ID, AMOUNT) values (uuid(), @material, '垫圈', '1', 10)", new { material });
            DbHelper.Execute("insert into WMS_OUTBOUND_ORDER (P_ID, ORDER_ID, MATERIAL_ID, MATERIAL_NAME, MATERIAL_NUM, OUTBOUND_NUM, STATUS, CREATE_DATE) values "
                + "(@material, 'PG-1', @material, '垫圈', 8, 2, 1, now()), (@material, 'PG-2', @material, '垫圈', 30, 0, 1, now())", new { material });
            SiteClient keeper = SiteClient.SignedIn("ZHANGSAN", "123456");
            var dates = new { dfStart = today, dfEnd = today };
            Func<string> owed = () => keeper.DirectEvent(page, "sreNotOutboundMaterial.Read", dates)["data"].ToString();
            Assert.Contains(keeper.DirectEvent(page, "sreNotOutboundMaterial.Read", dates)["data"], r => (string)r["ORDER_ID"] == "PG-1" && (double)r["OWE_NUM"] == 6);

            string big = new JArray(new JObject { ["P_ID"] = material, ["ORDER_ID"] = "PG-2" }).ToString();
            Assert.Contains("出库失败", SiteClient.Messages(keeper.DirectMethod(page, "Outbound", null, new { hidJson = big, dfStart = today, dfEnd = today })));
            string small = new JArray(new JObject { ["P_ID"] = material, ["ORDER_ID"] = "PG-1" }).ToString();
            Assert.Contains("出库成功", SiteClient.Messages(keeper.DirectMethod(page, "Outbound", null, new { hidJson = small, dfStart = today, dfEnd = today })));
            Assert.Equal(4.0, Convert.ToDouble(DbHelper.Scalar("select AMOUNT from WMS_INVENTORY where MATERIAL_ID=@material", new { material })));
            Assert.Equal(6.0, Convert.ToDouble(DbHelper.Scalar("select sum(OUTBOUND_NUM) from WMS_OUTBOUND where MATERIAL_ID=@material", new { material })));
            Assert.DoesNotContain("PG-1", owed());
            Assert.Contains("PG-2", owed());
        }
    }
}
