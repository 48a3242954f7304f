/*
 * Backs an order editing page: it loads or creates an order, saves its header fields, and keeps
 * its product detail lines and spare-part (accessory) lines through Ext.Net stores and direct
 * methods, all keyed by the order ID held in tfdOrderID. Detail lines carry extra properties from
 * wucAppendProperty, which appear as grid columns and model fields and are saved under each
 * detail's P_ID. Details, accessories and publishing all need the order header to exist first, so
 * each of them checks GetOne on the current order ID before doing anything. The publish and
 * delivery methods return "-1", "0" or "1" as strings for the client to act on.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using Ext.Net;

using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Model;
using ALSAREL.Component.Configuration;
using ALSAREL.Core.Bussiness;
using ALSAREL.Site.UserControls;
using ALSAREL.Core.Bussiness.MKM;
using ALSAREL.Core.Bussiness.WFS;

namespace ALSAREL.Site.MKM.OrderReceive
{
    public partial class OrderEdit : PageBase
    {
        /// <summary>
        /// Business objects are created fresh with each page instance, so no state carries between
        /// requests; every handler reads the order ID back from tfdOrderID instead.
        /// </summary>
        bllMarketOrder _bllMarketOrder = new bllMarketOrder();
        bllAppend _bllAppend = new bllAppend();
        bllOrderDesignProcess _bllOrderDesignProcess = new bllOrderDesignProcess();
        bllProduceNoticeProcess _bllProduceNoticeProcess = new bllProduceNoticeProcess();

        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs only on a full page load, not on Ext.Net direct events, so the form fields and
            // grid columns are set up once and Ajax handlers then read values posted back from the
            // client.
            if (!X.IsAjaxRequest)
            {
                // With an OrderID in the query string an existing order is loaded; without one a
                // new ID is reserved for an order that doesn't yet exist in the store until
                // SaveOrder runs.
                if (Request["OrderID"] != null)
                {
                    SetForm(Request["OrderID"].ToString());//查询
                }
                else
                {
                    tfdOrderID.Text = _bllMarketOrder.GetNewOrderID();
                }

                // Set after the ID is settled, so attachments are linked to the same ID for both
                // new and existing orders.
                wucAttachmentUploaderExtend.ObjectID = tfdOrderID.Text;
                AddAppendColumns();
            }
        }

        //客户选择绑定数据
        protected void BindCustomer(object sender, StoreReadDataEventArgs e)
        {
            bllCustomer _bllCustomer = new bllCustomer();
            gpnlCustomer.GetStore().DataSource = _bllCustomer.GetTables();
            gpnlCustomer.GetStore().DataBind();
        }

        //订单明细绑定
        protected void BindOrderDetail(object sender, StoreReadDataEventArgs e)
        {
            // Model fields for the extra properties are added before binding, so the columns
            // inserted by AddAppendColumns have matching fields in each record.
            AddAppendModelFields();
            Store storeDetail = gpnlOrderDetail.GetStore();

            DataTable details = _bllAppend.GetAllInstanceWithFullPropertis("MKM_ORDER_DETAIL", wucAppendProperty.PROPERTY_FUNCTION_ID, "P_ID");
            DataView dv = new DataView(details);
            // Single quotes in the ID are doubled so they stay inside the filter literal; for
            // example A'1 gives the filter ORDER_ID= 'A''1'.
            dv.RowFilter = "ORDER_ID= '" + (tfdOrderID.Text ?? "").Replace("'", "''") + "'"; ;
            storeDetail.DataSource = dv;
            storeDetail.DataBind();
        }

        //物料选择绑定数据
        protected void BindMaterial(object sender, StoreReadDataEventArgs e)
        {
            gpnlMaterial.GetStore().DataSource = _bllMarketOrder.GetAccessoriesForSelect();
            gpnlMaterial.GetStore().DataBind();
        }

        //绑定订单备件
        protected void BindOrderAccessory(object sender, StoreReadDataEventArgs e)
        {
            gpnlAccessory.GetStore().DataSource = _bllMarketOrder.GetAccessories(tfdOrderID.Text);
            gpnlAccessory.GetStore().DataBind();
        }

        //绑定产品选择列表
        protected void BindProduct(object sender, StoreReadDataEventArgs e)
        {
            gpnlProduct.GetStore().DataSource = _bllMarketOrder.GetProductsForSelect();
            gpnlProduct.GetStore().DataBind();
        }

        //订单备件保存设置
        protected void SaveAccessories(object sender, BeforeStoreChangedEventArgs e)
        {
            // All records in one request share a single e.Action, so the switch below treats every
            // record the same way.
            string sdata = e.DataHandler.JsonData;
            StoreDataHandler dhCurEditData = new StoreDataHandler(sdata);
            List<MKM_ORDER_ACCESSORY> myData = dhCurEditData.ObjectData<MKM_ORDER_ACCESSORY>();

            foreach (MKM_ORDER_ACCESSORY mod in myData)
            {
                switch (e.Action)
                {
                    case Ext.Net.StoreAction.Destroy:
                        _bllMarketOrder.DeleteAccessory(mod);
                        break;
                    case Ext.Net.StoreAction.Update:
                        // Created and updated rows are both tied to the current order, given
                        // status 0, and stamped with the current time and user.
                        mod.ORDER_ID = tfdOrderID.Text;
                        mod.STATUS = 0;
                        mod.CREATE_DATE = DateTime.Now;
                        mod.CREATE_USER = new LoginUserInfo().UserID;
                        _bllMarketOrder.UpdateAccessory(mod);
                        break;            //更新
                    case Ext.Net.StoreAction.Create:
                        mod.ORDER_ID = tfdOrderID.Text;
                        mod.STATUS = 0;
                        mod.CREATE_DATE = DateTime.Now;
                        mod.CREATE_USER = new LoginUserInfo().UserID;
                        _bllMarketOrder.AddAccessory(mod);
                        break; //添加
                }
            }

            //把数据包添加到返回包中
            if (e.Action != Ext.Net.StoreAction.Destroy)
            {
                foreach (MKM_ORDER_ACCESSORY res in myData)
                {
                    e.ResponseRecords.Add(res);
                }
            }

            // The records have already been written through bllMarketOrder above, so the event is
            // marked cancelled once they are handled.
            e.Cancel = true;

        }

        //保存订单明细
        protected void SaveDetail(object sender, DirectEventArgs e)
        {
            // The detail is built from the popup form fields; hidPID below decides between insert
            // and update.
            MKM_ORDER_DETAIL _detail = new MKM_ORDER_DETAIL();
            _detail.ORDER_ID = tfdOrderID.Text;
            _detail.MATERIAL_ID = tfdMaterialID.Text;
            _detail.MATERIAL_NAME = tfdMaterialName.Text;
            _detail.MATERIAL_DSCR = tfdMaterialDscr.Text;
            _detail.MATERIAL_NUM = Convert.ToDouble(nfdMaterialNum.Value);
            _detail.REMARK = tfdDetailRemark.Text;

            //父单据P_ID
            MKM_ORDER _order = _bllMarketOrder.GetOne(tfdOrderID.Text);
            // A detail can only be saved under an order that already exists in the store.
            if (_order != null)
            {
                bool success = false;
                // An empty hidPID, as ResetDetailForm leaves it, means a new line with a fresh
                // GUID and create stamps; otherwise the line SetDetailForm loaded is updated with
                // modify stamps.
                if (String.IsNullOrEmpty(hidPID.Text))
                {
                    _detail.P_ID = CommonHelper.GetGuid;
                    _detail.CREATE_DATE = DateTime.Now;
                    _detail.CREATE_USER = new LoginUserInfo().UserID;
                    success = _bllMarketOrder.AddDetail(_detail); //添加
                }
                else
                {
                    _detail.P_ID = hidPID.Text;
                    _detail.MODIFY_DATE = DateTime.Now;
                    _detail.MODIFY_USER = new LoginUserInfo().UserID;
                    success = _bllMarketOrder.UpdateDetail(_detail);  //更新
                }

                // The extra properties are saved under the P_ID only after the detail row is
                // saved, so they always refer to an existing line; the grid is then reloaded to
                // show both.
                if (success)
                {
                    //保存扩展属性
                    wucAppendProperty.SaveAppendProperty(_detail.P_ID);

                    winDetail.Hide();
                    gpnlOrderDetail.GetStore().Reload();
                }
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>订单尚未创建，请先保存订单信息！</font>");
                winDetail.Hide();
            }

        }

        //删除明细
        [DirectMethod]
        public void DeleteDetail(string pID)
        {
            // The detail row is deleted first, then its extra property values keyed by the same
            // P_ID, and the grid is reloaded.
            _bllMarketOrder.DeleteDetail(new MKM_ORDER_DETAIL() { P_ID = pID, MODIFY_DATE = DateTime.Now, MODIFY_USER = new LoginUserInfo().UserID });
            _bllAppend.DeletePropertyValueByKey(pID);
            gpnlOrderDetail.GetStore().Reload();
        }

        //保存订单
        [DirectMethod]
        public void SaveOrder()
        {
            // Whether this inserts or updates depends on whether GetOne finds the ID; the status
            // is always set to "1", and APPINSTANCE_ID and DESIGN_USER are set to empty strings.
            MKM_ORDER _order = new MKM_ORDER();
            _order.ORDER_ID = tfdOrderID.Text;
            _order.BATCH_CODE = tfdBatchCode.Text;//批次确认时系统自动生成
            _order.PROJECT_ID = tfdProjectID.Text;
            _order.PROJECT_NAME = tfdProjectName.Text;
            _order.ORDER_AMOUNT = null;

            // An empty date field stores null instead of being parsed.
            if (String.IsNullOrEmpty(dfdPlanDeliveryDate.Text))
            {
                _order.PLAN_DELIVERY_DATE = null;
            }
            else
            {
                _order.PLAN_DELIVERY_DATE = DateTime.Parse(dfdPlanDeliveryDate.Text);
            }
            _order.STATUS = "1";
            _order.PACKING_TYPE = cbxPackingType.SelectedItem.Value;
            _order.TRANSPORT_TYPE = cbxTransportType.SelectedItem.Value;
            _order.CUSTOMER = tfdCustomer.Text;
            _order.CONTACTOR = tfdContactor.Text;
            _order.TELPHONE = tfdTelephone.Text;
            _order.CONTRACT_ID = tfdContractID.Text;
            _order.CREATE_DATE = DateTime.Now;
            _order.CREATE_USER = new LoginUserInfo().UserID;
            _order.REMARK = txaRemark.Text;
            _order.PRODUCT_REMARK = txaProductRemark.Text;
            _order.APPINSTANCE_ID = "";
            _order.DESIGN_TYPE = Convert.ToDecimal(cbxDesignType.SelectedItem.Value);
            _order.DESIGN_USER = "";
            _order.ORDER_AMOUNT = Convert.ToDecimal(nfdOrderAmount.Value);
            // Looked up only to choose Add or Update; _order itself is saved in both cases.
            MKM_ORDER _order1 = _bllMarketOrder.GetOne(tfdOrderID.Text);
            bool tag = false;
            if (_order1 == null)
            {
                tag = _bllMarketOrder.Add(_order);//插入
            }
            else
            {
                tag = _bllMarketOrder.Update(_order);//对已存在记录进行更新
            }

            if (tag)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='green'>保存成功！</font>");
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>保存失败！</font>");
            }
        }

        //设置订单字段的值
        private void SetForm(string orderID)
        {
            // An unknown ID leaves the form as it is, so the page keeps showing the ID from the
            // query string in tfdOrderID.
            MKM_ORDER _order = _bllMarketOrder.GetOne(orderID);
            if (_order != null)
            {
                this.tfdOrderID.Text = _order.ORDER_ID;
                this.tfdBatchCode.Text = _order.BATCH_CODE;
                this.tfdProjectID.Text = _order.PROJECT_ID;
                this.tfdProjectName.Text = _order.PROJECT_NAME;
                this.dfdPlanDeliveryDate.Value = _order.PLAN_DELIVERY_DATE;
                this.cbxPackingType.SelectedItem.Value = _order.PACKING_TYPE;
                this.cbxTransportType.SelectedItem.Value = _order.TRANSPORT_TYPE;
                this.tfdCustomer.Text = _order.CUSTOMER;
                this.tfdContactor.Text = _order.CONTACTOR;
                this.tfdTelephone.Text = _order.TELPHONE;
                this.tfdContractID.Text = _order.CONTRACT_ID;
                this.txaRemark.Text = _order.REMARK;
                this.txaProductRemark.Text = _order.PRODUCT_REMARK;
                this.cbxDesignType.SelectedItem.Value = _order.DESIGN_TYPE.ToString();
                this.nfdOrderAmount.Value = _order.ORDER_AMOUNT;
            }
        }

        //选择明细设置Form
        protected void SetDetailForm(object sender, DirectEventArgs e)
        {
            // P_ID comes from the client's extra parameters for the chosen grid row.
            string pID = e.ExtraParams["P_ID"];
            MKM_ORDER_DETAIL _detail = _bllMarketOrder.GetDetail(pID);
            if (_detail != null)
            {
                this.hidPID.Text = _detail.P_ID;
                this.tfdMaterialID.Text = _detail.MATERIAL_ID;
                this.tfdMaterialName.Text = _detail.MATERIAL_NAME;
                this.tfdMaterialDscr.Text = _detail.MATERIAL_DSCR;
                this.nfdMaterialNum.Value = _detail.MATERIAL_NUM;
                this.tfdDetailRemark.Text = _detail.REMARK;

                //获取显示扩展属性
                wucAppendProperty.GetAppendProperty(pID);
                winDetail.UpdateContent();

                this.winDetail.Show();
            }
        }

        //操作明细重置Form
        protected void ResetDetailForm(object sender, DirectEventArgs e)
        {
            // Clearing hidPID puts SaveDetail into insert mode for the next save.
            this.hidPID.Text = "";
            this.tfdMaterialID.Text = "";
            this.tfdMaterialName.Text = "";
            this.tfdMaterialDscr.Text = "";
            this.nfdMaterialNum.Value = null;
            this.tfdDetailRemark.Text = "";

            //重置扩展属性
            wucAppendProperty.GetAppendProperty("");
            winDetail.UpdateContent();
            this.winDetail.Show();
        }


        //添加扩展属性的列
        private void AddAppendColumns()
        {
            Store _store = gpnlOrderDetail.GetStore();
            List<WELVALIA_APPEND_PROPERTY> properties = _bllAppend.GetPropertyByFunctionID(wucAppendProperty.PROPERTY_FUNCTION_ID);

            foreach (WELVALIA_APPEND_PROPERTY mod in properties)
            {
                // Each new column goes before the current last column, or at 0 when there are
                // none. With 3 columns the first property goes in at 2, the next at 3, so
                // properties keep their order and the last column stays last.
                int index = (gpnlOrderDetail.ColumnModel.Columns.Count() - 1);
                index = index > 0 ? index : 0;
                gpnlOrderDetail.ColumnModel.Columns.Insert(index, new Column { Text = mod.PROPERTY_NAME, DataIndex = mod.PROPERTY_NAME, Flex = 1 });
            }
        }

        //往前台的MODEL里面动态添加扩展属性字段
        private void AddAppendModelFields()
        {
            Model _model = gpnlOrderDetail.GetStore().ModelInstance;
            List<WELVALIA_APPEND_PROPERTY> properties = _bllAppend.GetPropertyByFunctionID(wucAppendProperty.PROPERTY_FUNCTION_ID);

            foreach (WELVALIA_APPEND_PROPERTY mod in properties)
            {
                // Every property becomes a string field named after PROPERTY_NAME, the same name
                // AddAppendColumns uses as DataIndex.
                _model.Fields.Add(new ModelField(mod.PROPERTY_NAME, ModelFieldType.String));
            }
        }

        #region 发行通知单

        //发行设计单 如果返回-1则代表发送失败 返回0则代表出现问题 返回1则代表发送成功
        [DirectMethod]
        public string PublishDesignNotice()
        {
            MKM_ORDER order = _bllMarketOrder.GetOne(tfdOrderID.Text);
            DataTable detailTable = _bllMarketOrder.GetDetails(tfdOrderID.Text);
            List<MKM_ORDER_ACCESSORY> list = _bllMarketOrder.GetAccessories(tfdOrderID.Text);

            if (order == null)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>订单尚未保存，不能发行设计通知单！</font>");
                return "-1";
            }
            else
            {
                // When the saved order has no design type (null or 0), the combo must hold one,
                // and the order is saved first so the type is stored before the process starts.
                if (order.DESIGN_TYPE == null || order.DESIGN_TYPE == 0)
                {
                    if (String.IsNullOrEmpty(cbxDesignType.Text))
                    {
                        ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>必须指定设计类型（方案/标书）！</font>");
                        return "-1";
                    }
                    else
                    {
                        SaveOrder();
                    }
                }
            }

            bool isAuthor = true;
            string userNum = new LoginUserInfo().UserNum;

            // An empty Message from the process start counts as success.
            var result = _bllOrderDesignProcess.StartOrderDesignProcess(tfdOrderID.Text);
            if (String.IsNullOrEmpty(result.Message))
            {
                return "1";
            }
            else
            {
                return "0";
            }
        }

        //发行生产通知单 如果返回-1则代表发送失败 返回0则代表出现问题 返回1则代表发送成功
        [DirectMethod]
        public string PublishProductNotice()
        {
            MKM_ORDER order = _bllMarketOrder.GetOne(tfdOrderID.Text);
            DataTable detailTable = _bllMarketOrder.GetDetails(tfdOrderID.Text);
            List<MKM_ORDER_ACCESSORY> list = _bllMarketOrder.GetAccessories(tfdOrderID.Text);

            if (order == null)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>订单尚未保存，不能发行生产通知单！</font>");
                return "-1";
            }
            else if (detailTable.Rows.Count > 0 || list.Count > 0)
            {
                string userNum = new LoginUserInfo().UserNum;

                // The batch code is added before the production process starts.
                _bllMarketOrder.AddBatchCode(tfdOrderID.Text);
                var result = _bllProduceNoticeProcess.StartJumpFirstStep(tfdOrderID.Text);
                if (String.IsNullOrEmpty(result.Message))
                {
                    return "1";
                }
                else
                {
                    return "0";
                }
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>请先添加产品或备件！</font>");
                return "-1";
            }
        }
        #endregion

        //检查订单是否已保存
        [DirectMethod]
        public string CheckOrder()
        {
            MKM_ORDER order = _bllMarketOrder.GetOne(tfdOrderID.Text);
            if (order == null)
            {
                return "0";
            }
            else
            {
                return "1";
            }
        }

        #region 备件相关

        //Grid双击修改
        [DirectMethod(Namespace = "CompanyX")]
        public void Edit(string id, string field, string oldValue, string newValue, object accessoryData)
        {
            // The whole row arrives as JSON and is written back with fresh create stamps, and the
            // client record is then committed so it no longer shows as edited. CompanyX is the
            // client-side namespace the call is made through.
            MKM_ORDER_ACCESSORY mod = JSON.Deserialize<MKM_ORDER_ACCESSORY>(accessoryData.ToString());
            mod.CREATE_DATE = DateTime.Now;
            mod.CREATE_USER = new LoginUserInfo().UserID;
            _bllMarketOrder.UpdateAccessory(mod);
            this.gpnlAccessory.GetStore().GetById(id).Commit();
        }

        //删除备件
        [DirectMethod]
        public void DeleteAccessory(string pid)
        {
            // Only the P_ID is needed to delete; the grid is reloaded afterwards.
            _bllMarketOrder.DeleteAccessory(new MKM_ORDER_ACCESSORY() { P_ID = pid });
            gpnlAccessory.GetStore().Reload();
        }

        #endregion

        //发货
        [DirectMethod]
        public string Delivery()
        {
            MKM_ORDER order = _bllMarketOrder.GetOne(tfdOrderID.Text);
            DataTable detailTable = _bllMarketOrder.GetDetails(tfdOrderID.Text);
            List<MKM_ORDER_ACCESSORY> list = _bllMarketOrder.GetAccessories(tfdOrderID.Text);

            if (order == null)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>订单尚未保存，不能发货！</font>");
                return "-1";
            }
            else if (detailTable.Rows.Count > 0)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "<font color='red'>有需要生产的产品，不能直接发货！</font>");
                return "-1";
            }
            else if (list.Count == 0)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "<font color='red'>没有任何物品，请先添加备件！</font>");
                return "-1";
            }
            else
            {
                // Passes 4 as the start flag for this order; a false result returns "0".
                if (_bllMarketOrder.UpdateStartFlag(tfdOrderID.Text, 4))
                {
                    return "1";
                }
                else
                {
                    return "0";
                }
            }

        }
    }
}
