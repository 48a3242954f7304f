/*
 * Lists special-maintenance unit records and shows one in detail. The record store is rebound on
 * every request, Delete removes the selected records by P_ID, and Show opens the detail panel and
 * fills it through ShowUnit_Record. That method turns stored codes into readable text: it looks up
 * the unit name, the creator's and modifier's user names and the label for the record class. It
 * reveals the optional handling, result and modification fields only when they hold values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ext.Net;
using ALSAREL.Core.Model;
using ALSAREL.Core.Bussiness.EAMS;
using ALSAREL.Site.UserControls;
using ALSAREL.Core.Bussiness;
using System.Data;

namespace ALSAREL.Site.EAMS.Maintenance
{
    public partial class SpecialMaintenanceRecord : System.Web.UI.Page
    {
        bllUnit _bllUnit = new bllUnit();
        bllUserManage _bllUserManage = new bllUserManage();

        protected void Page_Load(object sender, EventArgs e)
        {
            // There is no postback or Ajax check, so every request, direct method calls included,
            // queries all records again.
            loadRecord();
        }

        /// <summary>
        /// 读取保养记录信息
        /// </summary>
        protected void storeLoadRecord_ReadData(object sender, StoreReadDataEventArgs e)
        {
            loadRecord();
        }

        /// <summary>
        /// 读取保养记录数据信息
        /// </summary>
        public void loadRecord()
        {
            this.storeLoadRecord.DataSource = this._bllUnit.getAllEAM_UNIT_RECORD();
            this.storeLoadRecord.DataBind();
        }

        //保养记录删除按钮事件
        [Ext.Net.DirectMethod]//直接方法后，方法不需要Page.IsPostBack判断，且前台可以访问  
        public void Delete(string value)
        {
            Dictionary<string, string>[] dic = JSON.Deserialize<Dictionary<string, string>[]>(value);
            if (dic.Count() == 0)
            {
                return;
            }
            else
            {
                List<string> listID = new List<string>();
                foreach (Dictionary<string, string> item in dic)
                {
                    // Every selected row must carry P_ID; a missing key throws before the delete
                    // call.
                    listID.Add(item["P_ID"].ToString());
                }
                 // Success needs more than zero affected rows; exceptions from the delete are not
                 // caught here.
                 if(_bllUnit.delEAM_UNIT_RECORDByID(listID)>0)
                 {
                     X.Msg.Alert("提示", "删除成功！").Show();
                 }
                 else
                 {
                     X.Msg.Alert("提示", "删除失败！").Show();
                 }
            }
        }

        /// <summary>
        /// 显示保养记录详细信息
        /// </summary>
        [Ext.Net.DirectMethod]//直接方法后，方法不需要Page.IsPostBack判断，且前台可以访问  
        public void Show(string value)
        {
            // The panel is unhidden before the selection is checked, so an empty selection still
            // shows it.
            this.Panel1.Hidden = false;
            Dictionary<string, string>[] dic = JSON.Deserialize<Dictionary<string, string>[]>(value);
            if (dic.Count() == 0)
            {
                return;
            }
            else
            {
                string p_id="";
                // Only the last selected row's P_ID is kept.
                foreach (Dictionary<string, string> item in dic)
                {
                    p_id = item["P_ID"].ToString();//获取表的主键
                }
                if (p_id == "")//判断表的主键是否存在
                {
                    X.Msg.Alert("提示", "无法显示该项！").Show();
                }
                else
	            {
                    ShowUnit_Record(p_id);
                }                
            }
        }

        //显示对应的保养记录详细信息
        public void ShowUnit_Record(string p_id)
        {
            ALSAREL.Core.Model.EAM_UNIT_RECORD record = _bllUnit.getEAM_UNIT_RECORDBYID(p_id);
            this.txtUNIT_ID.Text = getUnitName(record.UNIT_ID);//根据获取的ID，获取机群名称
            this.txtRECORD_CLASS.Text = breakClassMess(Convert.ToInt32(record.RECORD_CLASS));//获取记录级别
            this.txtRECORD_CONTENT.Text = record.RECORD_CONTENT;
            if (record.RECORD_ISHANDLE == 1)//根据是否处理判断主文本框的显示内容
            {
                this.txtRECORD_ISHANDLE.Text = "已处理";
            }
            else { this.txtRECORD_ISHANDLE.Text = "未处理"; }
            // This method only ever unhides boxes and never hides them, so a box shown for one
            // record stays visible when a later record lacks that value.
            if (record.RECORD_HANDLE != null)//判断是否有记录处理，有则显示记录处理文本框
            {
                this.txtRECORD_HANDLE.Hidden = false;
                this.txtRECORD_HANDLE.Text = record.RECORD_HANDLE;
            }
            if (record.RECORD_RESULT != null)//判断是否有处理效果，有则显示处理效果文本框
            {
                this.txtRECORD_RESULT.Hidden = false;
                this.txtRECORD_RESULT.Text = record.RECORD_RESULT;
            }
            this.txtCREATE_USER.Text =getUserName(record.CREATE_USER);
            this.txtCREATE_DATE.Text = Convert.ToString(record.CREATE_DATE);
            // MODIFY_DATE is nullable, so its box appears only when a date is stored.
            if (record.MODIFY_DATE.HasValue)//判断修改时间是否存在
            {
                this.txtMODIFY_DATE.Hidden = false;
                this.txtMODIFY_DATE.Text = Convert.ToString(record.MODIFY_DATE);
            }
            if (record.MODIFY_USER !=null)//判断修改人是否存在
            {
                this.txtMODIFY_USER.Hidden = false;
                this.txtMODIFY_USER.Text = getUserName(record.MODIFY_USER);
            }
            this.txtREMARK.Text = record.REMARK;
        }

        //根据userID获取人员姓名
        public string getUserName(string USERID)
        {
            // The admin ID is returned as it is, without a lookup.
            if (USERID == "admin")
            {
                return USERID;
            }
            else
            {
                DataTable dt = _bllUserManage.GetUserByUID(USERID);
                // This takes the first row's USER_NAME; an ID with no user row throws because
                // Rows[0] does not exist.
                return dt.Rows[0]["USER_NAME"].ToString();
            }            
        }

        //根据UnitID获取机群名称
        public string getUnitName(string UNITID)
        {
            // With no matching unit the name is empty; with several matches, the last one's name
            // is returned.
            List<EAM_UNIT> lisUnit = _bllUnit.getEAM_UNITByID(UNITID);
            string unitName = "";
            foreach (EAM_UNIT item in lisUnit)
            {
                unitName = item.UNIT_NAME.ToString();
            }
            return unitName;
        }

        //根据记录级别的值，返回对应记录级别
        public string breakClassMess(int value)
        {
            string returnClassMess = "";
            // Maps the stored class code to its label; for example, 2 gives 维修记录. Any value
            // outside 0 to 4 gives an empty string.
            switch (value)
            {
                case 0:
                    returnClassMess = "日常记录";
                    break;
                case 1:
                    returnClassMess = "维护记录";
                    break;
                case 2:
                    returnClassMess = "维修记录";
                    break;
                case 3:
                    returnClassMess = "更换设备";
                    break;
                case 4:
                    returnClassMess = "其他";
                    break;
                default:
                    break;
            }
            return returnClassMess;
        }
    }
}
