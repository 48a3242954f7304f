// Ext.NET stand-in: a panel whose Html is set during a DirectEvent or DirectMethod (chat history
// bubbles, notice text...) is sent again in the answer, as Ext.NET updates the panel's body.
using System;

namespace Ext.Net
{
    public partial class Panel
    {
        private string loadedHtml;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            loadedHtml = Html;
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            if (Html != loadedHtml) Changed();
        }
    }
}
