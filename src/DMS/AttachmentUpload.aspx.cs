/*
 * Copies the type and objectId request values into public fields on every load; either field is
 * null when its key is absent.
 */
using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Core.Bussiness.DMS;
using ALSAREL.Core.Model;
using ALSAREL.Site;
using Ext.Net;
using System;

namespace DMS
{
    public partial class AttachmentUpload :System.Web.UI.Page
    {
        public string type = "";
        public string objectId = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            type = Request["type"];
            objectId = Request["objectId"];
        }

    }
}
