using System;
using ALSAREL.Component.Data;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ALSAREL.Tests.Site
{
    /// <summary>After-sales: tickets, cost items, spare-part materials, audit (PTM-1..4).</summary>
    public class PtmTests
    {
        private readonly SiteClient admin = SiteClient.SignedIn("admin", "admin123");

        [Fact]
        public void CostItem_AddedEditedListedAndDeleted()
        {
            const string list = "PTM/CostItems/CostItemsManage.aspx";
            string code = Guid.NewGuid().ToString("N").Substring(0, 8);
            Assert.Contains("添加成功", SiteClient.Messages(admin.DirectEvent(list, "Save.Click", new { txtItemId = code, txtParentItemId = "0", txtItemName = "运费", txtSeq = "9" })));
            string id = (string)DbHelper.Scalar("select P_ID from PTM_COST_ITEM where ITEM_ID=@code", new { code });
            string edit = "PTM/CostItems/EditCostItems.aspx?P_ID=" + id;
            Assert.Contains(code, admin.Get(edit).Content.ReadAsStringAsync().Result);
            admin.DirectEvent(edit, "Save.Click", new { txtPID = id, txtParentItem = "0", txtItemID = code, txtItemName = "邮费", txtSEQ = "9" });
            Assert.Contains((JArray)admin.DirectEvent(list, "storeLoadCostItme.Read")["data"], c => (string)c["P_ID"] == id && (string)c["ITEM_NAME"] == "邮费");
            Assert.Contains("删除成功", SiteClient.Messages(admin.DirectMethod(list, "DelCostItem", new object[] { "\"" + id + "\"" })));
            Assert.Null(DbHelper.Scalar("select P_ID from PTM_COST_ITEM where P_ID=@id", new { id }));
        }
    }
}
