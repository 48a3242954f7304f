/*
 * Provides the server class for the analysis add page; Page_Load is empty, so loading the page
 * runs no server-side logic in this class.
 */
using ALSAREL.Core.Bussiness.QMS;
using ALSAREL.Core.Model;
using System;
using Ext.Net;

using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness;
using ALSAREL.Component.Configuration;
using ALSAREL.Site;


namespace ALSAREL.Site.QMS
{
    public class AnalysisAdd : PageBase
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        private bllAnalysis _bllAnalysis = new bllAnalysis();

        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
