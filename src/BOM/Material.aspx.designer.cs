namespace ALSAREL.Site.BOM
{
    public partial class Material
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager MainResourceMgr;
        protected global::Ext.Net.Hidden AddType;
        protected global::Ext.Net.FormPanel fpnl;
        protected global::Ext.Net.TextField wucMaterial;
        protected global::Ext.Net.Button btnSaveAll;
        protected global::Ext.Net.Button btnAddMaterial;
        protected global::Ext.Net.Button btnDeleteMateril;
        protected global::Ext.Net.Button btnResetAll;
        protected global::Ext.Net.ComboBox FigureNumber;
        protected global::Ext.Net.Button btnAddFigure;
        protected global::Ext.Net.ComboBox Standard;
        protected global::Ext.Net.Button btnAddStandard;
        protected global::Ext.Net.ComboBox Spec1;
        protected global::Ext.Net.Button btnAdd1;
        protected global::Ext.Net.ComboBox Spec2;
        protected global::Ext.Net.Button btnAdd2;
        protected global::Ext.Net.ComboBox Spec3;
        protected global::Ext.Net.Button btnAdd3;
        protected global::Ext.Net.ComboBox Spec4;
        protected global::Ext.Net.Button btnAdd4;
        protected global::Ext.Net.ComboBox Spec5;
        protected global::Ext.Net.Button btnAdd5;
        protected global::Ext.Net.ComboBox Spec6;
        protected global::Ext.Net.Button btnAdd6;
        protected global::Ext.Net.ComboBox Spec7;
        protected global::Ext.Net.Button btnAdd7;
        protected global::Ext.Net.ComboBox Spec8;
        protected global::Ext.Net.Button btnAdd8;
        protected global::Ext.Net.ComboBox Spec9;
        protected global::Ext.Net.Button btnAdd9;
        protected global::Ext.Net.ComboBox Spec10;
        protected global::Ext.Net.Button btnAdd10;
        protected global::Ext.Net.ComboBox Texture1;
        protected global::Ext.Net.Button btnAddT1;
        protected global::Ext.Net.ComboBox Texture2;
        protected global::Ext.Net.Button btnAddT2;
        protected global::Ext.Net.ComboBox Texture3;
        protected global::Ext.Net.Button btnAddT3;
        protected global::Ext.Net.ComboBox Texture4;
        protected global::Ext.Net.Button btnAddT4;
        protected global::Ext.Net.ComboBox Texture5;
        protected global::Ext.Net.Button btnAddT5;
        protected global::Ext.Net.ComboBox Remark;
        protected global::Ext.Net.Button btnAddRemark;
        protected global::Ext.Net.ComboBox Unit;
        protected global::Ext.Net.Button btnAddUnit;
        protected global::Ext.Net.GridPanel gpnl;
        protected global::Ext.Net.Button btnDelete;
        protected global::Ext.Net.Store Store;
        protected global::Ext.Net.GridView GridView1;
        protected global::Ext.Net.Window Win;
        protected global::Ext.Net.NumberField tfdSeq;
        protected global::Ext.Net.TextField tfdName;
        protected global::Ext.Net.TextField tfdUnit;
        protected global::Ext.Net.Button btnConfirm;
        protected global::Ext.Net.Window WinList;
        protected global::Ext.Net.GridPanel gpnlAttri;
        protected global::Ext.Net.Button btnAddAttri;
        protected global::Ext.Net.Button btnDeleteAttri;
        protected global::Ext.Net.Store sreAttri;
        protected global::Ext.Net.GridView GridView;
    }
}
