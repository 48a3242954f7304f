/*
 * Supplies the contract attachment report to the Crystal Reports cache through ICachedReport.
 * CreateReport builds a new PmsContractAttachment report that shares this component's Site. The
 * fixed property values mark it cacheable for the default timeout, with database logon details not
 * shared.
 */
using System;
using System.ComponentModel;
using CrystalDecisions.ReportSource;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using System.Xml.Serialization;
using System.Drawing;

namespace ALSAREL.Site.PMS.REPORT
{
    [ToolboxBitmap(typeof(ExportOptions), "report.bmp")]
    public class CachedPmsContractAttachment : Component, CrystalDecisions.ReportSource.ICachedReport
    {
        public CachedPmsContractAttachment()
        {
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool IsCacheable
        {
            get { return true; }
            // Any assigned value is dropped, so IsCacheable stays true. ShareDBLogonInfo and
            // CacheTimeOut below ignore writes the same way.
            set { }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool ShareDBLogonInfo
        {
            get { return false; }
            set { }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual TimeSpan CacheTimeOut
        {
            get { return CachedReportConstants.DEFAULT_TIMEOUT; }
            set { }
        }

        public virtual ReportDocument CreateReport()
        {
            PmsContractAttachment rpt = new PmsContractAttachment();
            // Each call returns a new report object. Copying Site ties that object to the same
            // site as this component, and GetCustomizedCacheKey below always returns null.
            rpt.Site = this.Site;
            return rpt;
        }

        public virtual string GetCustomizedCacheKey(RequestContext request)
        {
            // The default cache key is produced by RequestContext:
            //   By Default, fields that are product version specific are ignored.
            //   Add any other App specific server state that makes this report unique.
            string key = null;

            return key;
        }
    }
}
