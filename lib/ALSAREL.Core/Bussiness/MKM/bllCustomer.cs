/*
 * Customer master data and each customer's delivery addresses, keyed by CUSTOM_ID and linked from
 * MKM_CUSTOMER_ADDRESS.CUSTOMER_ID. Each write returns true when at least one row is affected.
 * SetDefaultReceiveAddresse keeps the default address unique per customer.
 */
using System;
using System.Data;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness.MKM
{
    /// <summary>
    /// 客户（MKM_CUSTOMER）及其收货地址（MKM_CUSTOMER_ADDRESS）
    /// </summary>
    public class bllCustomer
    {
        /// <summary>
        /// 全部客户
        /// </summary>
        public DataTable GetTables()
        {
            return DbHelper.Query("select * from MKM_CUSTOMER order by CUSTOMER_CH_NAME");
        }

        /// <summary>
        /// 按编码取客户；没有时为 null
        /// </summary>
        public MKM_CUSTOMER GetOne(string customID)
        {
            return DbHelper.First<MKM_CUSTOMER>(DbHelper.Query("select * from MKM_CUSTOMER where CUSTOM_ID=@ID", new { ID = customID }));
        }

        public bool Add(MKM_CUSTOMER model)
        {
            return DbHelper.Insert("MKM_CUSTOMER", model) > 0;
        }

        public bool Update(MKM_CUSTOMER model)
        {
            return DbHelper.Update("MKM_CUSTOMER", model, "CUSTOM_ID") > 0;
        }

        /// <summary>
        /// 删除客户及其收货地址
        /// </summary>
        public bool Delete(MKM_CUSTOMER model)
        {
            // Addresses go first so none is left pointing at a deleted customer; success is judged
            // by the customer row alone.
            DbHelper.Execute("delete from MKM_CUSTOMER_ADDRESS where CUSTOMER_ID=@CUSTOM_ID", new { model.CUSTOM_ID });
            return DbHelper.Execute("delete from MKM_CUSTOMER where CUSTOM_ID=@CUSTOM_ID", new { model.CUSTOM_ID }) > 0;
        }

        #region 收货地址

        /// <summary>
        /// 客户的收货地址，默认地址在前
        /// </summary>
        public DataTable GetReceiveAddresses(string customerID)
        {
            // Sorting DEFAULT_FLAG descending puts the flagged row first, with the others
            // following by creation time.
            return DbHelper.Query("select * from MKM_CUSTOMER_ADDRESS where CUSTOMER_ID=@ID order by DEFAULT_FLAG desc, CREATE_DATE", new { ID = customerID });
        }

        public bool AddReceiveAddresse(MKM_CUSTOMER_ADDRESS model)
        {
            return DbHelper.Insert("MKM_CUSTOMER_ADDRESS", model) > 0;
        }

        /// <summary>
        /// 修改地址内容（默认标志只由 SetDefaultReceiveAddresse 改）
        /// </summary>
        public bool UpdateReceiveAddresse(MKM_CUSTOMER_ADDRESS model)
        {
            // DEFAULT_FLAG and CUSTOMER_ID are not in the SET list, so an edit never moves an
            // address to another customer or changes the default. CREATE_USER and CREATE_DATE are
            // overwritten with the model's values.
            return DbHelper.Execute("update MKM_CUSTOMER_ADDRESS set RECEIVE_ADDRESS=@RECEIVE_ADDRESS, RECEIVER=@RECEIVER, TELEPHONE=@TELEPHONE, ZIPCODE=@ZIPCODE, "
                + "CREATE_USER=@CREATE_USER, CREATE_DATE=@CREATE_DATE where P_ID=@P_ID",
                new { model.RECEIVE_ADDRESS, model.RECEIVER, model.TELEPHONE, model.ZIPCODE, model.CREATE_USER, model.CREATE_DATE, model.P_ID }) > 0;
        }

        public bool DeleteReceiveAddresse(MKM_CUSTOMER_ADDRESS model)
        {
            return DbHelper.Execute("delete from MKM_CUSTOMER_ADDRESS where P_ID=@P_ID", new { model.P_ID }) > 0;
        }

        /// <summary>
        /// 设为客户唯一的默认收货地址
        /// </summary>
        public bool SetDefaultReceiveAddresse(MKM_CUSTOMER_ADDRESS model)
        {
            // Because of the customer check, an address belonging to another customer changes
            // nothing and returns false, so the current default is kept.
            if (DbHelper.Execute("update MKM_CUSTOMER_ADDRESS set DEFAULT_FLAG=1 where P_ID=@P_ID and CUSTOMER_ID=@CUSTOMER_ID", new { model.P_ID, model.CUSTOMER_ID }) == 0)
            {
                return false;
            }
            // Clearing runs after the set so the customer is not left without a default: if A is
            // the default and B is chosen, B becomes 1 and then A becomes 0.
            DbHelper.Execute("update MKM_CUSTOMER_ADDRESS set DEFAULT_FLAG=0 where CUSTOMER_ID=@CUSTOMER_ID and P_ID<>@P_ID", new { model.P_ID, model.CUSTOMER_ID });
            return true;
        }

        #endregion
    }
}
