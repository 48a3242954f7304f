/*
 * Page code-behind whose load handler is empty, so the page does no server-side work of its own.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ALSAREL.Site.SiteManagement.PersonalizedManagement {
    public partial class PersonalLog : System.Web.UI.Page {
        protected void Page_Load(object sender, EventArgs e) {

        }
    }
}
