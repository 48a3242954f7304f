/*
 * Supplies the contract report to the Crystal Reports cache through ICachedReport. CreateReport
 * builds a new PmsContract report that shares this component's Site. The fixed property values let
 * the cache store the report for the default timeout without sharing database logon details.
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
    public class CachedPmsContract : Component, CrystalDecisions.ReportSource.ICachedReport
    {
        public CachedPmsContract()
        {
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool IsCacheable
        {
            get { return true; }
            // The setter discards any value assigned to it, so the report stays cacheable whatever
            // a caller or designer sets. The two properties below follow the same rule with their
            // own fixed values.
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
            PmsContract rpt = new PmsContract();
            rpt.Site = this.Site;
            return rpt;
        }

        public virtual string GetCustomizedCacheKey(RequestContext request)
        {
            // The default cache key is produced by RequestContext:
            //   By Default, fields that are product version specific are ignored.
            //   Add any other App specific server state that makes this report unique.
            string key = null;

            // Always returns null, because no app-specific state is added to the key.
            return key;
        }
    }
}
