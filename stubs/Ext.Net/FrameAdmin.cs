// Ext.NET stand-in (frames and site administration A): a store given a DataSource while the page
// loads is bound when the page renders, as Ext.NET does (ButtonList's stores, the icon browser,
// the button-position list of ButtonForm set DataSource without calling DataBind).
using System;

namespace Ext.Net
{
    public partial class Store
    {
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            if (!X.IsAjaxRequest && DataSource != null && Records.Count == 0) DataBind();
        }
    }
}
