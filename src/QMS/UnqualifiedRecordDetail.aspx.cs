/*
 * Code-behind for an unqualified-record detail page. Its load, bind, command, outbound and export
 * handlers have empty bodies. GetGrid returns the configuration of a default grid panel.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Newtonsoft.Json;
using Ext.Net;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness.QMS;

namespace ALSAREL.Site.QMS
{
    public partial class UnqualifiedRecordDetail : System.Web.UI.Page
    {
        private bool IsWaiXie = false;

        protected void Page_Load(object sender, EventArgs e)
        {
            
        }

 

  

        /// <summary>
        /// Static and client-callable. The parameters are ignored, and it returns a grid with no
        /// store and no columns.
        /// </summary>
        [DirectMethod]
        public static string GetGrid(Dictionary<String, String> parameters)
        {
            GridPanel outer = new GridPanel();
            return outer.ToConfig();
        }

        protected void InfoBind(object sender, StoreReadDataEventArgs e)
        {
          
        }

        protected void CompleteStorageInfoBind(object sender, StoreReadDataEventArgs e)
        {
          
        }
        /// <summary>
        /// The double-click, outbound and command handlers do no work, so these events change
        /// nothing on the server.
        /// </summary>
        protected void GridDBClick(object sender, DirectEventArgs e)
        {
          
        }
        //出库
        protected void btnOutbound_Event(object sender, DirectEventArgs e)
        {
          
        }



        //导出
        protected void SaveToExcel(object sender, EventArgs e)
        {
          
        }

        /// <summary>
        /// Both export handlers take plain EventArgs, which marks them as postback events rather
        /// than direct events. Neither writes any output.
        /// </summary>
        protected void SaveToExcel2(object sender, EventArgs e)
        {

        }


        protected void Command(object sender, DirectEventArgs e)
        {
          
        }
    }
}
