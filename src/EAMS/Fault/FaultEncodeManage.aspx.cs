/*
 * Lists fault codes by device classification. A full page request builds the classification tree.
 * Each store read queries faults by the SORT_ID attribute of the first selected tree node.
 * DeleteFaulty is called from the client with the selected grid rows as JSON. It collects their
 * P_IDs, deletes them in one bllFault call and reports success, blocked-by-links or failure.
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
using ALSAREL.Component.Tools.DotNetCode;

namespace ALSAREL.Site.EAMS.Fault
{
    public partial class FaultEncodeManagement : System.Web.UI.Page
    {
        private bllFault _bllFault = new bllFault();


        protected void Page_Load(object sender, EventArgs e)
        {
            // Store reads and direct method calls arrive as Ajax requests and skip the tree
            // rebuild; only a full page request builds it.
            if (!X.IsAjaxRequest)
            {
                InitDeviceType();
            }
        }

        protected void storeFaultEncode_ReadData(object sender, StoreReadDataEventArgs e)
        {
            LoadStoreFault();
        }

        #region Method
        /// <summary>
        /// 初始化设备分类
        /// </summary>
        public void InitDeviceType()
        {
            bllDeviceClassification bllDeviceClassification = new bllDeviceClassification();
            bllDeviceClassification.InitDeviceClassificationTree(tpnlDeviceType.Root);
        }

        /// <summary>
        /// 查询故障代码
        /// </summary>
        public void LoadStoreFault()
        {
            // With no selected node, an empty sort id is passed to the query.
            string strSortId = "";

            if (tpnlDeviceType.SelectedNodes != null)
            {
                if (tpnlDeviceType.SelectedNodes.Count > 0)
                {
                    // Only the first selected node is used, even if several are selected.
                    strSortId = tpnlDeviceType.SelectedNodes[0].Attributes["SORT_ID"].ToString();
                }
            }

            storeFaultEncode.DataSource = _bllFault.getEAM_FaultyBySort(strSortId);
            storeFaultEncode.DataBind();
        }

        /// <summary>
        /// 批量删除故障代码
        /// </summary>
        /// <param name="values"></param>
        [DirectMethod]
        public void DeleteFaulty(string values)
        {
            // Expects a JSON array of objects with a P_ID key; for example
            // [{"P_ID":"a"},{"P_ID":"b"}] gives the list ["a","b"]. A row without P_ID makes the
            // dictionary indexer throw KeyNotFoundException.
            Dictionary<string, string>[] keysToDelete = JSON.Deserialize<Dictionary<string, string>[]>(values);

            // An empty selection returns without a call and without any message.
            if (keysToDelete.Count() == 0)
            {
                return;
            }

            List<string> fid = new List<string>();

            foreach (Dictionary<string, string> key in keysToDelete)
            {
                string PID = key["P_ID"];

                fid.Add(PID);
            }
            // A result above 0 is success and -1 means linked data blocks the delete.
            int result = _bllFault.delEAM_FaultyByPID(fid);
            if (result > 0)
            {
                X.Msg.Alert("提示", "删除成功！").Show();
            }
            else if (result == -1)
            {
                X.Msg.Alert("提示", "该数据有关联项无法删除！").Show();
            }
            else
            {
                // Reached for 0 and for any negative result other than -1.
                X.Msg.Alert("提示", "删除失败！").Show();
            }

           
        }
        #endregion

     }
}
