/*
 * Opens the attachment editor for one directory item of one device, keyed by the record that joins
 * the two. On the first non-Ajax request carrying both DeviceID and ItemID, it looks up that join
 * record and creates one if none exists. It then hands the record's key to the attachment uploader
 * as the object the files belong to.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.EAMS;
using ALSAREL.Core.Model;
using ALSAREL.Component.Tools.DotNetCode;
using Ext.Net;

namespace ALSAREL.Site.EAMS.Archives
{
    public class DeviceArchiveEdit : PageBase
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected ALSAREL.Site.UserControls.wucAttachmentUploaderExtend wucAttachmentUploaderExtend;

        bllDevice _bllDevice = new bllDevice();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                if (Request["DeviceID"] != null && Request["ItemID"] != null)
                {
                    string deviceID = Request["DeviceID"].ToString();
                    string itemID = Request["ItemID"].ToString();
                    string currentUser = new PageBase.LoginUserInfo().UserID;

                    string joinKey = _bllDevice.GetDeviceDirectoryItemJoinKey(deviceID, itemID);
                    //如果没有则自动增加一条记录
                    if (string.IsNullOrEmpty(joinKey))
                    {
                        EAM_DEVICE_DIRECTORYITEM item = new EAM_DEVICE_DIRECTORYITEM();
                        item.P_ID = CommonHelper.GetGuid;
                        item.DEVICE_ID = deviceID;
                        item.ITEM_ID = itemID;
                        item.CREATE_USER = currentUser;
                        item.CREATE_DATE = DateTime.Now;

                        // The new GUID becomes the key only when the insert succeeds. If it fails,
                        // the uploader receives whatever empty value the lookup returned.
                        if (_bllDevice.AddDeviceDirectoryItemJoinKey(item))
                        {
                            joinKey = item.P_ID;
                        }
                    }

                    wucAttachmentUploaderExtend.ObjectID = joinKey;
                }
            }
        }
    }
}
