namespace ALSAREL.Site.WIS
{
    public partial class ProductWholeSetRatio
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager ResourceManager;
        protected global::Ext.Net.Hidden currentVerid;
        protected global::Ext.Net.Hidden currentBomLevel;
        protected global::Ext.Net.Hidden currentBomSeq;
        protected global::Ext.Net.Hidden jsonStrTmp2;
        protected global::Ext.Net.FormPanel fpnlBasicInfo;
        protected global::Ext.Net.TextField MATERIAL_ID;
        protected global::Ext.Net.Button selectButton;
        protected global::Ext.Net.TextField MATERIAL_NAME;
        protected global::Ext.Net.TextField SPEC_DSCR;
        protected global::Ext.Net.TextField MATERIAL_TYPE_DSCR;
        protected global::Ext.Net.TextField MATERIAL_SORT_DSCR;
        protected global::Ext.Net.TextField MATERIAL_RESOURCE_DSCR;
        protected global::Ext.Net.FormPanel FormPanel1;
        protected global::Ext.Net.TextField current_inventory;
        protected global::Ext.Net.NumberField PlanNum;
        protected global::Ext.Net.NumberField produceNum;
        protected global::Ext.Net.FormPanel FormPanel2;
        protected global::Ext.Net.Button btnStartCheck;
        protected global::Ext.Net.Panel timeBar;
        protected global::Ext.Net.DateField planStart;
        protected global::Ext.Net.DateField planEnd;
        protected global::Ext.Net.ComboBox productHouose;
        protected global::Ext.Net.Button createPlanButton;
        protected global::Ext.Net.Panel buttonBar;
        protected global::Ext.Net.Button Button1;
    }
}
