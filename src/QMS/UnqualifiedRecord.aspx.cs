/*
 * Code-behind for an unqualified-record page. It declares handlers for buttons, grids and direct
 * methods, and every body is empty. Page_Load's non-Ajax branch does nothing either, so no control
 * receives server data from this class.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Ext.Net;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness.QMS;
using ALSAREL.Core.Model;
using Newtonsoft.Json;

namespace ALSAREL.Site.QMS
{
    public partial class UnqualifiedRecord : System.Web.UI.Page
    {
       

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
            }
        }

        private void InitTestResultForm(int batchId, string mode)
        {

           
        }

        /// <summary>
        /// The three complete-all-test handlers have no statements. A click makes a server round
        /// trip with no effect.
        /// </summary>
        protected void btnCompleteAllTest_Click(object sender, DirectEventArgs e)
        {
         }


        protected void btnCompleteAllTest1_Click(object sender, DirectEventArgs e)
        {
        }

        protected void btnCompleteAllTest2_Click(object sender, DirectEventArgs e)
        {
        }

        //切换类型
        protected void ChangeType(object sender, DirectEventArgs e)
        {
        }

        /// <summary>
        /// The read handlers bind no data source, so these stores get no rows from the server.
        /// </summary>
        protected void BodyInfoBind(object sender, StoreReadDataEventArgs e)
        {
        }

        protected void BadInfoBind(object sender, StoreReadDataEventArgs e)
        {
        }

        protected void BadHINCDBind(object sender, StoreReadDataEventArgs e)
        {
        }

        protected void HincdBadItemBind(object sender, StoreReadDataEventArgs e)
        {
        }

        protected void TestBodyInfo(object sender, StoreReadDataEventArgs e)
        {
        }

        /// <summary>
        /// The client may call this method, but the values it sends are not used.
        /// </summary>
        [DirectMethod]
        public void InsertBadBody(string Values)
        {
        }

        //保存
        [DirectMethod]
        public void SaveBodyInfo(string value1, string value2)
        {

        }

        //删除
        protected void DeleteBadBody(object sender, DirectEventArgs e)
        {
        }

        //保存不良品次品信息
        protected void SaveBadHincd(object sender, DirectEventArgs e)
        {

        }

        /// <summary>
        /// Unlike the handlers above, this method takes no sender or event arguments.
        /// </summary>
        protected void Unnamed_Event()
        {
            
        }
    }
}
