/*
 * Page class whose load handler is empty, so it adds nothing beyond PageBase.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;



namespace ALSAREL.Site.WIS
{
    public partial class pdffile :PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
