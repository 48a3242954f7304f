namespace ALSAREL.Site.BOM
{
    public partial class MaterialEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::Ext.Net.ResourceManager MainResourceMgr;

        protected global::Ext.Net.Hidden FLAG;

        protected global::Ext.Net.FormPanel fpnl;

        protected global::Ext.Net.Panel pnl1;

        protected global::Ext.Net.TextField tfdMaterialID;

        protected global::Ext.Net.TextField tfdMaterialName;

        protected global::Ext.Net.TextField tfdMaterialDscr;

        protected global::Ext.Net.TextField tfdMaterialTexture;

        protected global::Ext.Net.TextField tfdMaterialSpec;

        protected global::Ext.Net.ComboBox cbxInstockFlag;

        protected global::Ext.Net.ComboBox cbxMaterialRresource;

        protected global::Ext.Net.TextField txtInventory_min;

        protected global::Ext.Net.ComboBox cbxMaterialSort;

        protected global::Ext.Net.Panel pnl2;

        protected global::Ext.Net.ComboBox cbxMaterialStatus;

        protected global::Ext.Net.ComboBox cbxMaterialUnit;

        protected global::Ext.Net.NumberField tfdSeqNO;

        protected global::Ext.Net.NumberField tfdAbilityNum;

        protected global::Ext.Net.TextField tfdCreateUser;

        protected global::Ext.Net.TextField tfdCreateDate;

        protected global::Ext.Net.TextField tfdModifyUser;

        protected global::Ext.Net.TextField tfdModifyDate;

        protected global::Ext.Net.TextField tfdRemark;

        protected global::Ext.Net.ComboBox CombWarehouse;

        protected global::Ext.Net.ComboBox cbxMaterialType;

        protected global::Ext.Net.TextField txtInventory_max;

        protected global::Ext.Net.Button btnSave;

        protected global::Ext.Net.Button btnCancle;
    }
}
