/*
 * Edits a directory tree for the item whose ID arrives in the PID query parameter. The first full
 * load stores that ID in hidDirectoryId and fills the tree. SaveNode later saves the client's
 * comma-separated node IDs against that ID with the current user, and writes an operation log only
 * when the save succeeds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ALSAREL.Core.Bussiness.EAMS;

namespace ALSAREL.Site.EAMS.Archives
{
    public partial class DeviceSortFileDirectoryConfig : PageBase
    {
        private bllDevice _bllDevice = new bllDevice();
        string currentUserID = new PageBase.LoginUserInfo().UserID;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Ext.Net.X.IsAjaxRequest)
            {
                // SaveNode reads the ID from this hidden field instead of from the query string.
                hidDirectoryId.Text = Request["PID"].ToString();
                InitDeviceSortFileDirectoryTree();
            }
        }

        /// <summary>
        /// 查询设备分类文件管理目录树
        /// </summary>
        private void InitDeviceSortFileDirectoryTree()
        {
            _bllDevice.InitDeviceSortFileDirectoryTree(this.treeNodeConfigList.Root, hidDirectoryId.Text);
        }

        [Ext.Net.DirectMethod]
        public bool SaveNode(string strMsg)
        {
            // An empty or null message becomes an empty list rather than a list holding one empty
            // string; "a,b" becomes two IDs.
            List<string> listNodeIDs = string.IsNullOrEmpty(strMsg) ? new List<string>() : strMsg.Split(',').ToList();

            bool blnFlag = _bllDevice.SaveDeviceSortFileDirectory(listNodeIDs, hidDirectoryId.Text, currentUserID);

            if (blnFlag == true)
            {
                string operationType = "EAM";
                string operationName = "设备文档目录配置";
                int operationTypeID = 102;
                string operationContent = "修改数据:" + hidDirectoryId.Text;

                WriteLog(operationType, operationName, operationTypeID, operationContent);
            }

            return blnFlag;
        }
    }
}
