/*
 * Provides the edit page for an existing notice, identified by the NOTICE_ID request parameter. On
 * the first, non-Ajax load, it builds a user tree for picking recipients and fills the form from
 * the stored notice, but only when the current user created that notice. Saving repeats that
 * ownership check, updates the notice, replaces every recipient row with the current selection,
 * writes a log entry and closes the hosting window. Recipient selection travels as a
 * comma-separated string of user IDs held in ddfManagePerson.UnderlyingValue.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ext.Net;
using System.Collections.Generic;
using ALSAREL.Component.Tools.DotNetCode;

namespace ALSAREL.Site.SiteManagement.NoticeManagement
{
    public partial class NoticeEdit : PageBase
    {
        /// <summary>
        /// One business object per page instance, shared by BindData and btnSave_DirectClick.
        /// </summary>
        Core.Bussiness.bllNotice _bllNotice = new Core.Bussiness.bllNotice();
        protected void Page_Load(object sender, EventArgs e)
        {
            // The tree and form are filled only on a full page load, so a DirectEvent postback
            // keeps the user's edits.
            if (!X.IsAjaxRequest)
            {
                this.InitUserTree();
                this.BindData();
            }
            // The attachment uploader's ObjectID is set on every request, including Ajax ones, so
            // attachments always bind to this notice.
            wucAttachmentUploaderExtend.ObjectID = Request["NOTICE_ID"].ToString();
        }


        protected void BindData()
        {
            string strId = Request["NOTICE_ID"].ToString();
            var item = _bllNotice.GetNoitceById(strId);
            // On mismatch the form stays empty and no message is shown; the save handler enforces
            // the same rule on its own.
            if (item.CREATE_USERID != new LoginUserInfo().UserID) return;//只能修改自己发布的通知
            txtTitle.Text = item.NOTICE_TITLE;
            cbType.Value = item.NOTICE_TYPE;
            cbDegree.Value = item.NOTICE_DEGREE;
            htmlText.Text = item.NOTICE_CONTENT;
            List<Core.Model.WELVALIA_NOTICE_USER_CUSTOM> li = _bllNotice.GetNoticeUserByNoticeId(strId);
            string strValue = "";
            string strText = "";
            // With recipients u1 and u2 this gives value "u1,u2" and text "u1name,u2name" after
            // trimming the trailing comma.
            foreach (var pm in li)
            {
                strValue += pm.USER_ID+",";
                strText += pm.USER_NAME + ",";
            }
            strValue = strValue.TrimEnd(',');
            strText= strText.TrimEnd(',');
            ddfManagePerson.UnderlyingValue = strValue;
            // No recipients leaves the text empty; otherwise the names are wrapped in brackets,
            // such as "[u1name,u2name]".
            ddfManagePerson.Text = string.IsNullOrEmpty(strText)?"":"["+strText+"]";
        }

        #region 员工事件
        protected void btnSave_DirectClick(object sender, DirectEventArgs e)
        {
            string strId = Request["NOTICE_ID"].ToString();
            // The ownership check runs again on the server at save time, because the form alone
            // does not block editing.
            if (_bllNotice.GetNoitceById(strId).CREATE_USERID != new LoginUserInfo().UserID)
            {
                X.Msg.Alert("提示", "只能修改自己发布的通知！").Show();
                return;
            }
            Core.Model.WELVALIA_NOTICE item = new Core.Model.WELVALIA_NOTICE();
            item.NOTICE_ID = strId;
            item.NOTICE_TITLE = txtTitle.Text;
            item.NOTICE_TYPE = cbType.Value.ToString();
            item.NOTICE_DEGREE = cbDegree.Value.ToString();
            item.NOTICE_CONTENT = htmlText.Text;
            item.MODIFY_DATE = System.DateTime.Now; 
            item.MODIFY_USERID = new LoginUserInfo().UserID;
            // Recipients and the log are touched only when the update reports at least one
            // affected row; otherwise nothing more happens and no message appears.
            if (_bllNotice.UpdateNotice(item) > 0)
            {//先删除该条通知公告的接收人记录集
                // Old recipient rows are removed first, so re-adding every selected user resets
                // READ_FLAG to 0 for all of them.
                _bllNotice.DeleteNoticeUser(strId);
               string[] uservalue= ddfManagePerson.UnderlyingValue.Split(',');
                foreach (string user in uservalue)
                {
                    // Empty entries are skipped; an empty selection splits into a single empty
                    // string and adds no rows.
                    if (!string.IsNullOrEmpty(user))
                    {
                        Core.Model.WELVALIA_NOTICE_USER itemuser = new Core.Model.WELVALIA_NOTICE_USER();
                        itemuser.P_ID = CommonHelper.GetGuid;
                        itemuser.NOTICE_ID = strId;
                        itemuser.USER_ID = user;
                        itemuser.READ_FLAG = 0;
                        _bllNotice.AddNoticeUser(itemuser);
                    }
                }
                //引用这个类，实现写日志操作
                string strLogType = "WELVALIA";
                string strLogMark = "通知公告";
                int ModefunctionID = 102;//修改 
                string strNewDataInfo = "修改数据:" + item.NOTICE_ID;

                WriteLog(strLogType, strLogMark, ModefunctionID, strNewDataInfo);

                // Closes the window that hosts this page through the parent frame's App object.
                X.Js.AddScript("window.parent.window.App.topWindow.close();");
            }

        }
        #endregion

        #region 构造树事件
        /// <summary>
        /// 构造用户树
        /// </summary>
        private void InitUserTree()
        {
            var combo = new ALSAREL.Core.Bussiness.bllUserManage();

            // Rows come back for the logged-in user; tree building starts only when the table is
            // not null.
            DataTable dtRight = combo.GetAllUser(new LoginUserInfo().UserID);
            if (dtRight != null)
            {
                Node node = new Node();
                node.NodeID = "100000";
                node.Text = "公司";//获取公司名称，而非显示100000
                node.Expanded = true;
                this.tpnlUser.Root.Add(node);
                // Top-level rows are those whose PARENT_ID equals the fixed root ID "100000".
                this.CreateUserTree(dtRight, node, "100000", 0);
            }
        }

        /// <summary>
        /// 构造用户树
        /// </summary>
        /// <param name="dtNode">源数据</param>
        /// <param name="tnRoot">root 节点</param>
        /// <param name="strRootValue">父节点ID</param>
        /// <param name="intDepth">树的层级</param>
        private void CreateUserTree(DataTable dtNode, Node tnRoot, string strRootValue, int intDepth)
        {
            DataView dv = new DataView(dtNode);
            // The view keeps only the direct children of strRootValue, sorted by STATE descending.
            dv.RowFilter = "PARENT_ID= '" + strRootValue + "'";
            dv.Sort = "STATE DESC";
            intDepth += 1;//树的层级加1 
            if (dv.Count > 0)
            {
                foreach (DataRowView rowView in dv)
                {
                    if (rowView["TYP"].ToString() == "POSITION")
                    {
                        // POSITION rows get no node; their children are attached to the current
                        // parent, and the depth stays unchanged.
                        this.CreateUserTree(dtNode, tnRoot, rowView["USER_ID"].ToString(), intDepth - 1);
                    }
                    else
                    {
                        Node childnode = new Node();
                        string childnodevalue = rowView["USER_ID"].ToString();
                        string childnodetext = rowView["USER_NAME"].ToString();
                        childnode.Text = childnodetext;
                        childnode.NodeID = childnodevalue;
                        tnRoot.Children.Add(childnode);
                        dv.RowFilter = "PARENT_ID = '" + childnodevalue + "'";
                        childnode.CustomAttributes.Add(new ConfigItem("STATE", rowView["STATE"].ToString(), ParameterMode.Value));//用于校验另外不能选择状态为离职的记录
                        childnode.CustomAttributes.Add(new ConfigItem("TYP", rowView["TYP"].ToString(), ParameterMode.Value));
                        // Only USER rows get a check state and can be ticked; other rows get an
                        // icon instead.
                        if (rowView["TYP"].ToString() == "USER")
                        {
                            childnode.Checked = false;
                        }
                        else
                        {
                            childnode.Icon = Icon.StatusOnlineAway;
                        }

                        // The node becomes a leaf when no row lists it as parent; otherwise it is
                        // expanded and filled recursively.
                        if (dv.Count == 0)
                        {
                            childnode.Leaf = true;
                        }
                        else
                        {
                            childnode.Expanded = true;
                            this.CreateUserTree(dtNode, childnode, rowView["USER_ID"].ToString(), intDepth);
                        }
                    }
                }
            }
        }
        #endregion
    }
}
