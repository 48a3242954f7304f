/*
 * Lists the appended properties of one function and handles deleting, enabling and drag reordering
 * through direct methods. The store read handler keeps the function ID in a hidden field, taking
 * it from the query string when present, so reads without FUNC_ID reuse the last value. ChangeSeq
 * gets the affected rows from the business layer. It then gives the dragged row its new slot and
 * shifts each other row by one, depending on drag direction and on whether the drop was before or
 * after the target.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data;

using Ext.Net;

using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Model;

using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Component.Tools.DotNetUI;

namespace ALSAREL.Site.SiteManagement.AppendProperty
{
    public partial class AppendPropertyList : PageBase
    {
        bllAppend _bllAppend = new bllAppend();
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void PropertyStoreHeadColumn_ReadData(object sender, StoreReadDataEventArgs e)
        {
            // When FUNC_ID is absent, the hidden field keeps its earlier value.
            if (Request["FUNC_ID"] != null)
            {
                this.hdFuncID.Value = Request["FUNC_ID"].ToString();
            }
            // Fills the grid store with every property of that function and binds it.
            this.PropertyStoreHeadColumn.DataSource = _bllAppend.GetPropertyByFunctionID(this.hdFuncID.Value.ToString());
            PropertyStoreHeadColumn.DataBind();
        }

        [DirectMethod]
        public void DeletePropertys(string Values)
        {
            // Values is a JSON array of selected grid rows, each a name-to-value map; only the
            // PROPERTY_ID entry is used.
            Dictionary<string, string>[] grid = JSON.Deserialize<Dictionary<string, string>[]>(Values);
            // An empty selection shows a prompt and deletes nothing.
            if (grid.Count() == 0)
            {
                ShowMsgHelper.ShowMessageBoxAlert("提示", "请至少选择一条需要删除的数据");
            }
            else
            {
                // Rows are deleted one by one; a row whose delete returns zero gets no log entry,
                // and the remaining rows are still processed.
                foreach (Dictionary<string, string> row in grid)
                {
                    string strPropertyId = row["PROPERTY_ID"];
                    if (_bllAppend.DeleteProperty(strPropertyId) > 0)
                    {
                        string appNo = "WELVALIA";
                        string funName = "附加属性";
                        int operateType = (int)LogHelper.OperateType.DeleteGroup;
                        string operateCont = "删除数据:" + strPropertyId;
                        WriteLog(appNo, funName, operateType, operateCont);
                    }
                }

                // Reloads the grid once after all deletes so it shows what remains.
                PropertyManageGrid.GetStore().Reload();
            }
        }

        [DirectMethod]
        public void EnableChange(string strPropertyId, bool Enable)
        {
            WELVALIA_APPEND_PROPERTY _propertyModel = new WELVALIA_APPEND_PROPERTY();
            // Only the key and the flag are set: 1 for enabled, 0 for disabled.
            _propertyModel.ENABLE = (Enable ? 1 : 0);
            _propertyModel.PROPERTY_ID = strPropertyId;
            _bllAppend.ChangePropertyStatus(_propertyModel);
        }


        /// <summary>
        /// 改变节点的顺序
        /// </summary>
        /// <param name="strFunctionId">功能菜单ID</param>
        /// <param name="strPosition">节点位置，before：将拖拽节点放在目标节点之前；after：将拖拽节点放在目标节点之后；</param>
        /// <param name="intOldSeq">拖拽节点原顺序</param>
        /// <param name="intNewSeq">拖拽节点新顺序</param>
        [DirectMethod]
        public int ChangeSeq(string strFunctionId, string strPosition, int intOldSeq, int intNewSeq)
        {
            //根据功能菜单ID取得该功能下所有的附加属性列表
            DataTable dt = _bllAppend.GetPropertyBySeq(strFunctionId, strPosition, intOldSeq, intNewSeq);
            // Each update overwrites this, so only the last row's result is returned; with no rows
            // it stays 0.
            int result = 0;
            // The dragged row is the one whose SEQ equals intOldSeq; every other returned row
            // shifts by one place.
            foreach (DataRow item in dt.Rows)
            {
                WELVALIA_APPEND_PROPERTY itemModel = new WELVALIA_APPEND_PROPERTY();
                string itemId = item["PROPERTY_ID"].ToString();
                int itemSeq = int.Parse(item["SEQ"].ToString());
                // Moving up, for example old 5 to new 2: with before, the dragged row takes 2 and
                // the other rows gain one, so 2, 3, 4 become 3, 4, 5; with after, the dragged row
                // takes 3, just behind the target.
                if (intOldSeq > intNewSeq)
                {
                    //在同一列表中原序号大于新序号
                    if (strPosition == "before")
                    {
                        if (itemSeq == intOldSeq)
                            result = _bllAppend.ChangePropertySeq(itemId, intNewSeq);
                        else
                            result = _bllAppend.ChangePropertySeq(itemId, itemSeq + 1);
                    }
                    else
                    {
                        if (itemSeq == intOldSeq)
                            result = _bllAppend.ChangePropertySeq(itemId, intNewSeq + 1);
                        else
                            result = _bllAppend.ChangePropertySeq(itemId, itemSeq + 1);
                    }
                }
                else
                {
                    //在同一列表中原序号小于新序号
                    if (strPosition == "before")
                    {
                        // Moving down, for example old 2 to new 5: with before, the dragged row
                        // takes 4, just ahead of the target, and the other rows lose one; with
                        // after, it takes 5.
                        if (itemSeq == intOldSeq)
                            result = _bllAppend.ChangePropertySeq(itemId, intNewSeq - 1);
                        else
                            result = _bllAppend.ChangePropertySeq(itemId, itemSeq - 1);
                    }
                    else
                    {
                        if (itemSeq == intOldSeq)
                            result = _bllAppend.ChangePropertySeq(itemId, intNewSeq);
                        else
                            result = _bllAppend.ChangePropertySeq(itemId, itemSeq - 1);
                    }
                }
            }
            return result;
        }
    }
}
