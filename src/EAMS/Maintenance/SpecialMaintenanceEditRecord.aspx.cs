/*
 * Edits one special-maintenance unit record identified by the P_ID query parameter. The first load
 * stores the key in hidPid, binds the unit combo and copies the record into the form, hiding the
 * handling and result boxes according to the record's class and handled flag. Saving rebuilds the
 * whole record from the form, carrying the original creator and creation date through hidden
 * fields and stamping the current user and time as modifier. The two DirectChange handlers keep
 * the boxes' visibility in step with the combos.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ext.Net;
using ALSAREL.Core.Model;
using ALSAREL.Core.Bussiness.EAMS;
using ALSAREL.Site.UserControls;

namespace ALSAREL.Site.EAMS.Maintenance
{
    public partial class SpecialMaintenanceEditRecord : System.Web.UI.Page
    {
        bllUnit _bllUnit = new bllUnit();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // A request without P_ID makes QueryString return null and ToString throw, so the
                // page cannot open without the key.
                this.hidPid.Text = Request.QueryString["P_ID"].ToString();//获取表的主键
                LoadUNIT();
                // This runs only on the first request; later postbacks keep the values already in
                // the controls.
                EditUnit_Record(this.hidPid.Text);//根据表的主键获取记录
            }
        }
        //加载机群
        public void LoadUNIT()
        {
            this.StoreLoadUNIT.DataSource = _bllUnit.getAllEAM_UNIT();
            this.StoreLoadUNIT.DataBind();
        }
        //根据记录获取对应的数据
        public void EditUnit_Record(string p_id)
        {
            ALSAREL.Core.Model.EAM_UNIT_RECORD record = _bllUnit.getEAM_UNIT_RECORDBYID(p_id);
            // Class 0 hides both boxes, but the handled check below runs next and alone decides
            // the result box, so class 0 with RECORD_ISHANDLE 1 still shows it.
            if (record.RECORD_CLASS == 0)//根据记录级别判断记录处理及处理效果文本框是否隐藏
            {
                this.txtRecordHandle.Hidden = true;
                this.txtRecordResult.Hidden = true;
            }
            else
            {
                this.txtRecordHandle.Hidden = false;
            }
            if (record.RECORD_ISHANDLE == 0)//根据是否处理判断处理效果文本框是否隐藏
            {
                this.txtRecordResult.Hidden = true;
            }
            else
            {
                this.txtRecordResult.Hidden = false;
            }
            //加载记录的数据到编辑界面
            this.cbxUNIT_NAME.SelectedItem.Value = record.UNIT_ID;
            this.cbxRecordClass.SelectedItem.Value = Convert.ToString(record.RECORD_CLASS);
            this.cbxIsHandle.SelectedItem.Value = Convert.ToString(record.RECORD_ISHANDLE);
            this.txtRecordContent.Text = record.RECORD_CONTENT;
            this.txtRecordHandle.Text = record.RECORD_HANDLE;
            this.txtRecordResult.Text = record.RECORD_RESULT;
            this.txtRemark.Text = record.REMARK;
            // The creation date and user are kept in hidden fields so the save can write them back
            // unchanged.
            this.hidCreateDate.Text = Convert.ToString(record.CREATE_DATE);
            this.hidCreateUser.Text = record.CREATE_USER;
        }
        protected void btnRecordSave_Click(object sender, EventArgs e)
        {
            ALSAREL.Core.Model.EAM_UNIT_RECORD recordHandle = new EAM_UNIT_RECORD();
            // hidPid is set on first load, so an empty value means the page was opened without a
            // key.
            if (this.hidPid.Text == "")//判断保存时表的主键是否存在
            {
                X.Msg.Alert("提示", "保存失败！").Show();
            }
            else//编辑的数据赋值到recordHandle
            {
                recordHandle.P_ID = this.hidPid.Text;
                recordHandle.UNIT_ID = this.cbxUNIT_NAME.SelectedItem.Value;
                recordHandle.RECORD_CLASS = Convert.ToInt32(this.cbxRecordClass.SelectedItem.Value);
                recordHandle.RECORD_ISHANDLE = Convert.ToInt32(this.cbxIsHandle.SelectedItem.Value);
                recordHandle.RECORD_CONTENT = this.txtRecordContent.Text;
                recordHandle.RECORD_HANDLE = this.txtRecordHandle.Text;
                recordHandle.RECORD_RESULT = this.txtRecordResult.Text;
                recordHandle.REMARK = this.txtRemark.Text;
                // This parses the text written by Convert.ToString on load; text that isn't a date
                // throws.
                recordHandle.CREATE_DATE = Convert.ToDateTime(this.hidCreateDate.Text);//获取表的创建时间
                recordHandle.CREATE_USER = this.hidCreateUser.Text;//获取表的创建人
                recordHandle.MODIFY_DATE = DateTime.Now;//修改日期为当前日期
                recordHandle.MODIFY_USER = new PageBase.LoginUserInfo().UserID;//修改人为登录当前系统人员
                //保存编辑的数据,判断是否保存成功
                if (_bllUnit.updateEAM_UNIT_RECORD(recordHandle) > 0)
                {
                    X.Msg.Alert("提示", "保存成功！").Show();
                }
                else
                {
                    X.Msg.Alert("提示", "保存失败！").Show();
                }
            }
        }
        protected void cbxRecordClass_DirectChange(object sender, DirectEventArgs e)//记录级别选择更改时触发
        {
            if (this.cbxRecordClass.SelectedItem.Value == "0")//判断选择的值是不是‘日常’，如果是“日常”则隐藏记录处理及处理效果文本框
            {
                this.txtRecordHandle.Hidden = true;
                this.txtRecordResult.Hidden = true;
                // The text is cleared as well as hidden, so a later save writes empty handling and
                // result values.
                this.txtRecordHandle.Text = "";
                this.txtRecordResult.Text = "";
            }
            else//不隐藏
            {
                // Only the handling box is shown here; the result box stays as cbxIsHandle left
                // it.
                this.txtRecordHandle.Hidden = false;
            }
        }
        protected void cbxIsHandle_DirectChange(object sender, DirectEventArgs e)//是否处理选择更改时触发
        {
            if (this.cbxIsHandle.SelectedItem.Value == "0")//判断选择的值是不是‘是’，如果不是“是”则隐藏处理效果文本框
            {
                this.txtRecordResult.Hidden = true;
                // Clearing the text means a record marked unhandled is saved with an empty result.
                this.txtRecordResult.Text = "";
            }
            else//不隐藏
            {
                this.txtRecordResult.Hidden = false;
            }
        }
    }
}
