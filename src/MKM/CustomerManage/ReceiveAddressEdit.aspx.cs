/*
 * Edits a customer's delivery addresses in a grid whose store this page loads and saves itself.
 * The CustomerID query value is kept in hidCustomerID so later store reads and Ajax calls can use
 * it. Store reads call GetReceiveAddresses. Saves go through sreReceiveAddress_BeforeChange, which
 * applies each record directly and cancels Ext.NET's own handling. SetDefault marks one saved
 * address as the default.
 */
using System;
using System.Collections.Generic;
using Ext.Net;
using ALSAREL.Core.Bussiness.MKM;
using ALSAREL.Core.Model;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Component.Tools.DotNetCode;

namespace ALSAREL.Site.MKM.CustomerManage
{
    public partial class ReceiveAddressEdit : PageBase
    {
        /// <summary>
        /// Created per page instance, so each request gets its own business object.
        /// </summary>
        ALSAREL.Core.Bussiness.MKM.bllCustomer _bllCustomer = new ALSAREL.Core.Bussiness.MKM.bllCustomer();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                // Copied only on the first load; Ajax requests read the id back from the posted
                // hidden field.
                if (Request["CustomerID"] != null)
                {
                    hidCustomerID.Text = Request["CustomerID"].ToString();
                }
            }
        }

        /// <summary>
        /// 绑定收货地址列表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void BindReceiveAddress(object sender, StoreReadDataEventArgs e)
        {
            this.sreReceiveAddress.DataSource = _bllCustomer.GetReceiveAddresses(hidCustomerID.Text);
            this.sreReceiveAddress.DataBind();
        }

        /// <summary>
        /// 新增、修改、删除收货地址
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void sreReceiveAddress_BeforeChange(object sender, BeforeStoreChangedEventArgs e)
        {
            // The changed records arrive as JSON and are turned into MKM_CUSTOMER_ADDRESS objects;
            // every record in one call shares the same e.Action.
            string jsonValues = e.DataHandler.JsonData;
            StoreDataHandler sdh = new StoreDataHandler(jsonValues);
            List<MKM_CUSTOMER_ADDRESS> lst = sdh.ObjectData<MKM_CUSTOMER_ADDRESS>();

            foreach (MKM_CUSTOMER_ADDRESS item in lst)
            {
                switch (e.Action)
                {
                    case StoreAction.Destroy:

                        _bllCustomer.DeleteReceiveAddresse(item);
                        break;
                    case StoreAction.Update:
                        // An update overwrites CREATE_DATE and CREATE_USER with the current time
                        // and user.
                        item.CREATE_DATE = DateTime.Now;
                        item.CREATE_USER = new LoginUserInfo().UserID;
                        _bllCustomer.UpdateReceiveAddresse(item);
                        break;
                    case StoreAction.Create:
                        // A new row gets a fresh key from CommonHelper.GetGuid. It is tied to the
                        // current customer and starts as non-default, with DEFAULT_FLAG 0.
                        item.P_ID = CommonHelper.GetGuid;
                        item.CUSTOMER_ID = hidCustomerID.Text;
                        item.DEFAULT_FLAG = 0;
                        item.CREATE_DATE = DateTime.Now;
                        item.CREATE_USER = new LoginUserInfo().UserID;
                        _bllCustomer.AddReceiveAddresse(item);
                        break;
                    default:
                        break;
                }
            }

            // After a create or update, the modified records are sent back so the client rows pick
            // up server-set values such as the new P_ID; deleted records are not returned.
            if (e.Action != StoreAction.Destroy)
            {
                foreach (MKM_CUSTOMER_ADDRESS item in lst)
                {
                    e.ResponseRecords.Add(item);
                }
            }

            //禁用Ext.NET的数据操作,一切自行处理
            e.Cancel = true;

        }

        /// <summary>
        /// 设置默认收货地址
        /// </summary>
        /// <param name="addressKey"></param>
        [DirectMethod]
        public void SetDefault(string addressKey)
        {           
            // Keys shorter than 30 characters are treated as rows not yet saved and are rejected
            // with a message instead of calling the business layer.
            if (addressKey.Length < 30)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>该地址尚未保存！</font>");            
            }
            else
            {
                // Only P_ID and CUSTOMER_ID are filled in; the returned flag chooses between the
                // success and failure message.
                bool result = _bllCustomer.SetDefaultReceiveAddresse(new MKM_CUSTOMER_ADDRESS 
                {
                    P_ID = addressKey,
                    CUSTOMER_ID = hidCustomerID.Text
                });
                if (result)
                {
                    ShowMsgHelper.ShowMessageBoxAlert("成功", "<font color='green'>设置成功！</font>");                                            
                }
                else
                {
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>设置失败！</font>");                
                }
            }
        }        
    }
}
