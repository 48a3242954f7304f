/*
 * Lists every user in a grid and serves client-side direct calls that delete users, switch a
 * user's enabled state and reset passwords. BindData fills the grid store from bllUserManage. It
 * runs on every page load and on every store read, so actions that end with Reload show fresh
 * data. Row-based actions receive the selected grid rows as a JSON array of string dictionaries,
 * each keyed by USER_ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;



using ALSAREL.Core.Model;
using ALSAREL.Core.Bussiness;
using ALSAREL.Component.Tools.DotNetEncrypt;
using ALSAREL.Component.Tools.DotNetUI;


using Ext.Net;

namespace ALSAREL.Site.SiteManagement.UserManagement
{
    public partial class User : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            this.BindData();
        }

        protected void UserStoreHeadColumn_ReadData(object sender, StoreReadDataEventArgs e)
        {
            this.BindData();
        }

        /// <summary>
        /// A single business object that every handler uses during one request.
        /// </summary>
        bllUserManage _bllUserManage = new bllUserManage();

        private void BindData()
        {
            Store store = this.UserManageGrid.GetStore();

            store.DataSource = this._bllUserManage.GetAllUserManageofUser();

            store.DataBind();
        }

        [DirectMethod]
        public void DeleteUsers(string Values)
        {
            // Values is a JSON array of row objects; a row without USER_ID makes the lookup below
            // throw.
            var d = JSON.Deserialize<Dictionary<string, string>[]>(Values);

            if (d.Count() == 0)
            {
                return;
            }

            bllAppend _append = new bllAppend();

            foreach (Dictionary<string, string> d1 in d)
            {
                string strUserID = d1["USER_ID"];

                // The user's property values are removed only when the user delete reports at
                // least one affected row.
                if (this._bllUserManage.DelList_WELVALIA_USERINFO(strUserID) > 0)
                {
                    _append.DeletePropertyValueByKey(strUserID);
                }
            }

            this.UserManageGrid.GetStore().Reload();
        }



        [DirectMethod]
        public void EnableChange(string strUserId , bool Enable)
        {
           WELVALIA_USERINFO m = new WELVALIA_USERINFO ();
           // Only ENABLE and USER_ID are set; true is stored as 1 and false as 0.
           m.ENABLE = Enable ? 1 : 0;
           m.USER_ID = strUserId;
           this._bllUserManage.ChangeEnableStatus(m);
        }


        [DirectMethod]
        public void ReptPwsUser(string Values)
        {
            var d = JSON.Deserialize<Dictionary<string, string>[]>(Values);

            if (d.Count() == 0)
            {
                return;
            }
            string strUserID="";
            bool bSuccess = true;
            foreach (Dictionary<string, string> d1 in d)
            {
                // Every selected row is attempted even after a failure. A single failure is enough
                // to turn the final message into the failure text.
                if (!this._bllUserManage.UpdateUserPassword(d1["USER_ID"].ToString(), Md5Helper.MD5("123456", 32)))
                {
                    bSuccess = false;
                }
                strUserID = d1["USER_ID"].ToString();            
            }


            if (bSuccess)
            {
                X.Msg.Alert("提示", "重置密码成功！").Show();
            }
            else
            {
                X.Msg.Alert("提示", "重置密码失败！").Show();
            }
            
        }
    
    }
}
