/*
 * Maintains a tree of cost items for the material named by the ID request value. The first
 * non-Ajax load fills the root of PriceItemPara through bllInvoice.InitItemTree. PriceItem_Event
 * appends a new child under the root, and Edit stores each field change through
 * bllInvoice.SaveNode and refreshes the tree.
 */
using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness.FMS;
using ALSAREL.Core.Bussiness.WFS;
using Ext.Net;
using System;
using System.Linq;
using System.Web;

namespace ALSAREL.Site.FMS
{
    public partial class Item : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                // Request["ID"] searches the combined request collections, so the id may come from
                // the query string or a posted field; a missing value reaches InitItemTree as
                // null.
                string Id = Request["ID"];
                InitItemTree(Id);
            }

        }
        private void InitItemTree(string MaterialId)
        {
            bllInvoice bll = new bllInvoice();
            bll.InitItemTree(PriceItemPara.Root, MaterialId);
        }
        /// <summary>
        /// 添加子类
        /// </summary>
        protected void PriceItem_Event(object sender, DirectEventArgs e)
        {
            // Nothing is saved here; the node is only appended to the tree. Its NodeID and ITEM_ID
            // come from two separate GetGuid reads.
            Node node = new Node
            {
                NodeID = CommonHelper.GetGuid,
                Text = "新的成本项"
            };

            //新的成本项 ITEM_NAME
            node.CustomAttributes.Add(new ConfigItem("ITEM_NAME", "新的成本项", ParameterMode.Value));
            //成本项ID ITEM_ID
            node.CustomAttributes.Add(new ConfigItem("ITEM_ID", CommonHelper.GetGuid, ParameterMode.Value));
            // FLAG holds the literal text ITEM_ID, not the generated id.
            node.CustomAttributes.Add(new ConfigItem("FLAG", "ITEM_ID", ParameterMode.Value));


            //父级ID PARENT_ID
            node.CustomAttributes.Add(new ConfigItem("PARENT_ID", "", ParameterMode.Value));

            node.Icon = Icon.Add;
            // The node is marked as having no children to load and cannot be dragged elsewhere in
            // the tree.
            node.EmptyChildren = true;
            node.AllowDrag = false;
            Node NewNode = node;

            PriceItemPara.GetRootNode().AppendChild(NewNode);

            this.PriceItemPara.GetSelectionModel().Select(NewNode);
        }

        /// <summary>
        /// 编辑回调
        /// </summary>
        /// <param name="ParentId">父级ID</param>
        /// <param name="ItemId">数据ID值</param>
        /// <param name="field">字段名</param>
        /// <param name="oldValue">修改前值</param>
        /// <param name="newValue">修改后值</param>
        /// <param name="customer">自定义值</param>
        [DirectMethod]
        public void Edit(string ParentId, string ItemId, string field, string oldValue, string newValue, object customer)
        {

             bllInvoice bll = new bllInvoice();
          // Only the new value reaches SaveNode; oldValue and customer are not passed on.
          bool flag=  bll.SaveNode(ItemId, ParentId, field, newValue);

          if (flag)
          {
              // The format string has no placeholders, so the notification body is just the
              // success text and the extra arguments do not appear.
              X.Msg.Notify(new NotificationConfig
              {
                  Title = "添加" + ParentId.ToString(), // 修改执行标识
                  Html = string.Format("成功", ParentId, field, oldValue, newValue), Width = 250
              }).Show();
              PriceItemPara.Refresh();
           //添加新节点成功
          }
          else
          {
              ShowMsgHelper.ShowMessageBoxAlertNoResult("失败","<font color='red'>添加失败！</font>");
          }
        }

    }
}
