/*
 * Lets the user choose a menu style and a theme, both kept in cookies. The first load fills the
 * two select boxes from the cookies, and the direct method writes the current selections back.
 */
using ALSAREL.Component.Tools.DotNetBean;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ext.Net;

namespace ALSAREL.Site.SiteManagement.PersonalizedManagement {
    public partial class PersonalizedSetting : PageBase{
        protected void Page_Load(object sender, EventArgs e) {
            // Only on the first load, so a postback keeps what the user has selected.
            if (!this.Page.IsPostBack) {
                this.sbxMenuStyle.Value = CookieHelper.GetCookie("MenuType");
                this.sbxTheme.Value = CookieHelper.GetCookie("SystemTheme");
            }
        }
        [DirectMethod]
        public bool SavePersonalizedSetting() {
            try {
                // Both cookies get 30 as their lifetime argument. A null selection makes ToString
                // throw, and the catch turns that into false.
                CookieHelper.WriteCookie("MenuType", this.sbxMenuStyle.Value.ToString(), 30);
                CookieHelper.WriteCookie("SystemTheme", this.sbxTheme.Value.ToString(), 30);
                return true;
            }catch{
                return false;
            }

        }
    }
}
