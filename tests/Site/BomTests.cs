using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using ALSAREL.Component.Data;
using ALSAREL.Core.Bussiness;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ALSAREL.Tests.Site
{
    /// <summary>Materials, categories, BOM structure, sections and processes (BOM-1..18, FS-35).</summary>
    public class BomTests
    {
        private const string Bom = "BOM/";

        private static string NewId(string prefix)
        {
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
        }

        private static int Count(string sql, object param = null)
        {
            return Convert.ToInt32(DbHelper.Scalar(sql, param));
        }

        /// <summary>The 27 values MaterialEdit.Save takes, for a material of category 100101 in warehouse 1.</summary>
        private static object[] MaterialForm(string id, string name)
        {
            return new object[] { "", id, name, "", "Q235B", "8mm", "1", "1", "1", "100101", "1", "张", "", "", "", "", "", "", "", "采购", "原材料", "钢板", "启用", "", "1", "0", "10" };
        }

        [Fact]
        public void MaterialEdit_SavesMaterialAndPushesItsSkuToTheWms()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string id = NewId("T-");
            try
            {
                JObject answer = admin.DirectMethod(Bom + "MaterialEdit.aspx?sortid=100101", "Save", MaterialForm(id, "测试钢板"));

                Assert.Equal(id, (string)answer["result"]);
                Assert.Contains("保存成功", SiteClient.Messages(answer));
                Assert.Equal("2", (string)DbHelper.Scalar("select SYNC_STATUS from BOM_MATERIAL where MATERIAL_ID=@id", new { id }));
                JObject sku = JObject.Parse(new WebClient { Encoding = System.Text.Encoding.UTF8 }.DownloadString("http://127.0.0.1:8076/wms/api/sku/get?skuCode=" + id));
                Assert.Equal("测试钢板", (string)sku["data"]["skuName"]);

                JObject again = admin.DirectMethod(Bom + "MaterialEdit.aspx", "Save", MaterialForm(id, "改名"));
                Assert.Contains("该物料ID已经存在", SiteClient.Messages(again));
                admin.DirectMethod(Bom + "MaterialEdit.aspx?Flag=2&MaterialID=" + id, "Save", MaterialForm(id, "改名"), new { FLAG = "2" });
                Assert.Equal("改名", (string)DbHelper.Scalar("select MATERIAL_NAME from BOM_MATERIAL where MATERIAL_ID=@id", new { id }));
            }
            finally
            {
                DbHelper.Execute("delete from BOM_MATERIAL where MATERIAL_ID=@id", new { id });
            }
        }

        [Fact]
        public void MaterialList_PagesACategoryWithItsSubcategoriesExportsAndDeletes()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string id = NewId("T-");
            admin.DirectMethod(Bom + "MaterialEdit.aspx", "Save", MaterialForm(id, "列表钢板"));

            JObject read = admin.DirectEvent(Bom + "MaterialList.aspx?ID=BOM_MATERIAL", "Store.Read", new { currentSort = "100100", tfp1 = id, tfp2 = "列表", start = 0, limit = 20 });
            Assert.Equal(new[] { id }, read["data"].Select(r => (string)r["MATERIAL_ID"]));
            JObject root = admin.DirectEvent(Bom + "MaterialList.aspx", "Store.Read", new { currentSort = "100000", tfp1 = id });
            Assert.Empty(root["data"]);

            HttpResponseMessage xls = admin.Raw(Bom + "MaterialList.aspx", new { __DirectEvent = "Store.Submit", currentSort = "100100" });
            Assert.Equal("application/vnd.ms-excel", xls.Content.Headers.ContentType.MediaType);
            Assert.Contains(id, xls.Content.ReadAsStringAsync().Result);

            JObject deleted = admin.DirectMethod(Bom + "MaterialList.aspx", "Delete", new object[] { "[{\"MATERIAL_ID\":\"" + id + "\"}]" });
            Assert.Contains("删除成功", SiteClient.Messages(deleted));
            Assert.Equal(0, Count("select count(*) from BOM_MATERIAL where MATERIAL_ID=@id", new { id }));
        }

        [Fact]
        public void MaterialSort_SavesACategoryAndRefusesToDeleteOneWithChildren()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string parent = NewId("S"), child = NewId("S");
            try
            {
                JObject saved = admin.DirectMethod(Bom + "MaterialSortEdit.aspx", "Save", new object[] { "1", "", "", "", "", "", "" },
                    new { tfdSortID = parent, tfdSortName = "测试分类", tfdSortDscr = "测试", tfdSortCode = "CS", cbxMaterialSort = "" });
                Assert.True((bool)saved["result"]);
                Assert.Equal("100000", (string)DbHelper.Scalar("select PARENT_ID from BOM_MATERIAL_SORT where SORT_ID=@parent", new { parent }));
                admin.DirectMethod(Bom + "MaterialSortEdit.aspx", "Save", new object[] { "1", "", "", "", "", "", "" },
                    new { tfdSortID = child, tfdSortName = "子分类", cbxMaterialSort = parent });

                JObject refused = admin.DirectMethod(Bom + "MaterialSort.aspx", "deleteSort", new object[] { parent });
                Assert.Contains("请先删除子分类", SiteClient.Messages(refused));
                Assert.Equal(1, Count("select count(*) from BOM_MATERIAL_SORT where SORT_ID=@parent", new { parent }));

                admin.DirectMethod(Bom + "MaterialSort.aspx", "deleteSort", new object[] { child });
                Assert.Equal(0, Count("select count(*) from BOM_MATERIAL_SORT where SORT_ID=@child", new { child }));
                string values = (string)admin.DirectMethod(Bom + "MaterialSort.aspx", "GetGrid", new object[] { new { id = "SPEC1" } }, new { hdSortID = "100101" })["result"];
                Assert.Contains("6mm", values);
                Assert.DoesNotContain("PN16", values);
            }
            finally
            {
                DbHelper.Execute("delete from BOM_MATERIAL_SORT where SORT_ID in (@parent, @child)", new { parent, child });
            }
        }

        [Fact]
        public void MaterialSelectSort_SearchKeepsMatchingCategoriesAndTheirParents()
        {
            string tree = (string)SiteClient.SignedIn("admin", "admin123").DirectMethod(Bom + "MaterialSelectSort.aspx", "RefreshProduce", null, new { tfdDEVName = "钢板" })["result"];
            JToken top = JArray.Parse(tree)[0];
            Assert.Equal("100000", (string)top["id"]);
            Assert.Equal(new[] { "100100" }, top["children"].Select(c => (string)c["id"]));
            Assert.Equal(new[] { "100101" }, top["children"][0]["children"].Select(c => (string)c["id"]));
        }
    }
}
