/*
 * Shows one order reached from a workflow instance. Page_Load turns the ProcessInstanceID query
 * value into an order ID, fills the form, points the attachment uploader at that order and adds
 * one grid column per appended property. The detail and accessory stores later read the order ID
 * back from tfdOrderID, so SetForm must have run on the first load for them to find rows. Appended
 * property names serve as both column DataIndex values and model field names, which ties
 * AddAppendColumns to AddAppendModelFields.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using Ext.Net;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.MKM;
using ALSAREL.Core.Bussiness.WFS;
using ALSAREL.Core.Model;

using ALSAREL.Component.Tools;

namespace ALSAREL.Site.MKM.OrderReceive
{
    public partial class OrderView1 : PageBase
    {
        bllMarketOrder _bllMarketOrder = new bllMarketOrder();
        bllAppend _bllAppend = new bllAppend();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                string instanceID = Request.QueryString["ProcessInstanceID"];

                // With no instance ID in the query, the page loads with an empty form and no extra
                // columns.
                if (instanceID == null)
                {
                    return;
                }

                // int.Parse throws if the value is not a whole number.
                int processInstanceID = int.Parse(Request.QueryString["ProcessInstanceID"]);

                bllOrderDesignProcess bll = new bllOrderDesignProcess();

                string orderID = bll.GetProcess(processInstanceID).RECORDGUID;//工作流中有ID在里面，NET 工作流REFER_ID

                SetForm(orderID);//加载单据实体
                wucAttachmentUploaderExtend.ObjectID = orderID;//附件上传赋值
                AddAppendColumns();//添加附加属性
            }
        }

        //绑定订单明细
        protected void BindOrderDetail(object sender, StoreReadDataEventArgs e)
        {
            AddAppendModelFields();

            Store orderDetailStore = gpnlOrderDetail.GetStore();

            // Loads every detail instance together with its appended properties, then narrows the
            // set in memory by order ID.
            DataTable dt = _bllAppend.GetAllInstanceWithFullPropertis("MKM_ORDER_DETAIL", wucAppendProperty.PROPERTY_FUNCTION_ID, "P_ID", null);

            DataView Dv = new DataView(dt);
            // Single quotes are doubled so the ID stays inside the filter literal: O'1 becomes
            // ORDER_ID= 'O''1'. A null ID becomes an empty string.
            Dv.RowFilter = "ORDER_ID= '" + (tfdOrderID.Text ?? string.Empty).Replace("'", "''") + "'";//订单编号

            orderDetailStore.DataSource = Dv;
            orderDetailStore.DataBind();
        }

        //绑定订单备件
        protected void BindOrderAccessory(object sender, StoreReadDataEventArgs e)
        {
            gpnlAccessory.GetStore().DataSource = _bllMarketOrder.GetAccessories(tfdOrderID.Text);
            gpnlAccessory.GetStore().DataBind();
        }

        /// <summary>
        /// Copies the order fetched by orderID into the form fields; the tfdOrderID value set here
        /// is what both store read handlers use.
        /// </summary>
        private void SetForm(string orderID)
        {
            var m = _bllMarketOrder.GetOne(orderID);

            this.tfdOrderID.Text = m.ORDER_ID;  //订单编号
            this.tfdBatchCode.Text = m.BATCH_CODE;
            this.tfdProjectID.Text = m.PROJECT_ID;//项目编号
            this.tfdProjectName.Text = m.PROJECT_NAME;//项目名称
            this.dfdPlanDeliveryDate.Value = m.PLAN_DELIVERY_DATE;//计划发货日期
            this.cbxPackingType.SelectedItem.Value = m.PACKING_TYPE;//包装类型
            this.cbxTransportType.SelectedItem.Value = m.TRANSPORT_TYPE;//运输方式

            this.tfdCustomer.Text = m.CUSTOMER;//客户名称
            this.tfdContactor.Text = m.CONTACTOR;//联系人
            this.tfdTelephone.Text = m.TELPHONE;//客户电话
            this.tfdContractID.Text = m.CONTRACT_ID;//合同编号
            this.txaRemark.Text = m.REMARK;//备注

            this.cbxDesignType.SelectedItem.Value = m.DESIGN_TYPE.ToString(); //设计类型
            this.nfdOrderAmount.Value = m.ORDER_AMOUNT;//订单金额
        }

       //----------------------------------------动态添加Columns 和 ModelFields---------------------------------------------------

        private void AddAppendColumns()
        {
            Store orderDetailStore = gpnlOrderDetail.GetStore();

            //1、具体属性
            //获得属性信息根据该表操作的属性
            List<WELVALIA_APPEND_PROPERTY> properties = _bllAppend.GetPropertyByFunctionID(wucAppendProperty.PROPERTY_FUNCTION_ID);
            //循环添加属性列
            foreach (var eachProperty in properties)
            {
                //获取属性列添加位置
                int index = gpnlOrderDetail.ColumnModel.Columns.Count() - 1;
                // Each property is inserted before the last column: with columns A, B, C the first
                // goes to index 2 and the next to index 3, giving A, B, P1, P2, C, so properties
                // keep their order; an empty grid clamps -1 to 0.
                index = index > 0 ? index : 0;
                gpnlOrderDetail.ColumnModel.Columns.Insert(index, new Column
                {
                    Text = eachProperty.PROPERTY_NAME,
                    DataIndex = eachProperty.PROPERTY_NAME,
                    Flex = 1
                });
            }
        }

        private void AddAppendModelFields()
        {
            //当前表单对象
            Model orderDetailModel = gpnlOrderDetail.GetStore().ModelInstance;
            //表单明细属性集
            List<WELVALIA_APPEND_PROPERTY> properties = _bllAppend.GetPropertyByFunctionID(wucAppendProperty.PROPERTY_FUNCTION_ID);
            foreach (var eachProperty in properties)
            {
                // Each field is a string named after its property, matching the DataIndex given to
                // its column so the values appear in the grid.
                orderDetailModel.Fields.Add(new ModelField(eachProperty.PROPERTY_NAME, ModelFieldType.String));
            }
        }

        /// <summary>
        /// 刷新附件
        /// </summary>
        [DirectMethod]
        public void RefreshAttachment()
        {
            wucAttachmentUploaderExtend.RefreshAttachments();
        }
    }
}
