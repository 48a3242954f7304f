/*
 * Saves a new device care type submitted from the client. The form's values arrive as JSON in a
 * hidden field and are deserialized into an EAMS_DEVICE_CARE_TYPE. The record is checked against
 * every existing CARE_ID, stamped with the current time and login user, and passed to bllDevice
 * for insertion. Each outcome is reported in a message box.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Ext.Net;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness.FendeVelEAMS;
using ALSAREL.Core.Model;
using System.Data.SqlClient;
using System.Data.Common;
using ALSAREL.Site.UserControls;
using System.Xml.Linq;

namespace ALSAREL.Site.EAMS.FendeVelArchives
{
    public partial class DeviceCareClassifyAddForm : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        { 
            
            if (!X.IsAjaxRequest)
            { 
                
            }

        }

        //保存修改的数据
        protected void btnSave_Click(object sender, DirectEventArgs e)
        {
            //1、获取前台编辑的值
            bllDevice bllDevice = new bllDevice();
            // hdnJson must already hold the serialized record when the direct event fires; the
            // object deserialized here is the one that is checked and then saved.
            EAMS_DEVICE_CARE_TYPE newDeviceCareClassifyAddForm = Ext.Net.JSON.Deserialize<EAMS_DEVICE_CARE_TYPE>(hdnJson.Text);
            //验证输入的CARE_ID是否相同
          
                DataTable dtable = bllDevice.GetCareClassifyAddForm();
                if (dtable.Rows.Count > 0)
                {
                    foreach (DataRow mydr in dtable.Rows)
                    {

                        // Equals on the boxed cell value compares both type and value, and a match
                        // on any row ends the handler before any field is stamped or anything is
                        // written.
                        if (mydr["CARE_ID"].Equals(newDeviceCareClassifyAddForm.CARE_ID))
                        {
                            ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>保存失败,序号重复！</font>");
                            return;
                        }
                    }
                }
            // The two dates come from separate DateTime.Now calls, so they can differ by a few
            // ticks.
            newDeviceCareClassifyAddForm.CREATE_DATE = System.DateTime.Now;
            newDeviceCareClassifyAddForm.MODIFY_DATE = System.DateTime.Now;
            newDeviceCareClassifyAddForm.CREATE_USER = new LoginUserInfo().UserID;
            newDeviceCareClassifyAddForm.MODIFY_USER = new LoginUserInfo().UserID;

            // Only a return of -1 counts as failure; any other value, including 0, is reported as
            // success.
            if (!(bllDevice.AddDeviceCareClassifyType(newDeviceCareClassifyAddForm) == -1))
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='green'>保存成功！</font>");
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>保存失败！</font>");
            }
        }


    }

}
