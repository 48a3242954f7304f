/*
 * Declares the DefaultSwitch class, which holds only a protected HtmlForm field and no methods, so
 * it defines no behavior of its own.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using ALSAREL.Core.Model;
using ALSAREL.Component.Tools.DotNetEncrypt;
using ALSAREL.Component.Tools.DotNetConfig;
using ALSAREL.Component.Tools.DotNetBean;

namespace PELTARO.WebSite.Frame
{
    public class DefaultSwitch
    { 
        protected System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
