namespace ALSAREL.Site.BOM
{
    public partial class SectionProcessRelationEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::Ext.Net.ResourceManager MainResourceMgr;

        protected global::Ext.Net.FormPanel fpnl;

        protected global::Ext.Net.TextField tfdPID;

        protected global::Ext.Net.TextField tfdSectionID;

        protected global::Ext.Net.TextField tfdTempSectionName;

        protected global::Ext.Net.TextField tfdProcessID;

        protected global::Ext.Net.NumberField tfdHour;

        protected global::Ext.Net.NumberField tfdHourCost;

        protected global::Ext.Net.NumberField tfdSeqNO;

        protected global::Ext.Net.TextField tfdCreateUser;

        protected global::Ext.Net.TextField tfdCreateDate;

        protected global::Ext.Net.TextField tfdModifyUser;

        protected global::Ext.Net.TextField tfdModifyDate;

        protected global::Ext.Net.TextField tfdRemark;

        protected global::Ext.Net.Button btnSave;

        protected global::Ext.Net.Button btnCancle;
    }
}
