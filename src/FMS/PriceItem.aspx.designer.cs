namespace ALSAREL.Site.FMS {
    
    
    public partial class PriceItem {
        
        /// <summary>
        /// form1 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 如果进行了更改，请将该声明移到设计器文件中。
        /// </remarks>
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        
        /// <summary>
        /// MainResourceMgr 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 如果进行了更改，请将该声明移到设计器文件中。
        /// </remarks>
        protected global::Ext.Net.ResourceManager MainResourceMgr;
        
        /// <summary>
        /// hdnMaterialId 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 如果进行了更改，请将该声明移到设计器文件中。
        /// </remarks>
        protected global::Ext.Net.Hidden hdnMaterialId;
        
        /// <summary>
        /// hdnJson 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 如果进行了更改，请将该声明移到设计器文件中。
        /// </remarks>
        protected global::Ext.Net.Hidden hdnJson;
        
        /// <summary>
        /// gpnlMaterialItem 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 如果进行了更改，请将该声明移到设计器文件中。
        /// </remarks>
        protected global::Ext.Net.GridPanel gpnlMaterialItem;
        
        /// <summary>
        /// fplDetail 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 如果进行了更改，请将该声明移到设计器文件中。
        /// </remarks>
        protected global::Ext.Net.FormPanel fplDetail;
        
        /// <summary>
        /// hdnPID 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 如果进行了更改，请将该声明移到设计器文件中。
        /// </remarks>
        protected global::Ext.Net.Hidden hdnPID;
        
        /// <summary>
        /// btnSave 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 如果进行了更改，请将该声明移到设计器文件中。
        /// </remarks>
        protected global::Ext.Net.Button btnSave;
        
        /// <summary>
        /// winEditor 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 如果进行了更改，请将该声明移到设计器文件中。
        /// </remarks>
        protected global::Ext.Net.Window winEditor;
    }
}
