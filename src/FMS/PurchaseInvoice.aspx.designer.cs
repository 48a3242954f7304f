namespace ALSAREL.Site.FMS {
    
    
    public partial class PurchaseInvoice {
        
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
        /// hdnOrder 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 如果进行了更改，请将该声明移到设计器文件中。
        /// </remarks>
        protected global::Ext.Net.Hidden hdnOrder;
        
        /// <summary>
        /// hdnInvoice 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 如果进行了更改，请将该声明移到设计器文件中。
        /// </remarks>
        protected global::Ext.Net.Hidden hdnInvoice;
        
        /// <summary>
        /// hdnOrderId 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 如果进行了更改，请将该声明移到设计器文件中。
        /// </remarks>
        protected global::Ext.Net.Hidden hdnOrderId;
        
        /// <summary>
        /// buttonTools 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 如果进行了更改，请将该声明移到设计器文件中。
        /// </remarks>
        protected global::ALSAREL.Site.UserControls.wucButtonTools buttonTools;
        
        /// <summary>
        /// gpnlNeedInvoiceList 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 如果进行了更改，请将该声明移到设计器文件中。
        /// </remarks>
        protected global::Ext.Net.GridPanel gpnlNeedInvoiceList;
        
        /// <summary>
        /// sreNeedInvoiceList 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 如果进行了更改，请将该声明移到设计器文件中。
        /// </remarks>
        protected global::Ext.Net.Store sreNeedInvoiceList;
        
        /// <summary>
        /// mdlNeedInvoiceList 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 如果进行了更改，请将该声明移到设计器文件中。
        /// </remarks>
        protected global::Ext.Net.Model mdlNeedInvoiceList;
        
        /// <summary>
        /// dfStart 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 如果进行了更改，请将该声明移到设计器文件中。
        /// </remarks>
        protected global::Ext.Net.DateField dfStart;
        
        /// <summary>
        /// dfEnd 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 如果进行了更改，请将该声明移到设计器文件中。
        /// </remarks>
        protected global::Ext.Net.DateField dfEnd;
        
        /// <summary>
        /// winDetail 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 如果进行了更改，请将该声明移到设计器文件中。
        /// </remarks>
        protected global::Ext.Net.Window winDetail;
        
        /// <summary>
        /// gpnlInvoiceList 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 如果进行了更改，请将该声明移到设计器文件中。
        /// </remarks>
        protected global::Ext.Net.GridPanel gpnlInvoiceList;
        
        /// <summary>
        /// sreInvoiceList 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 如果进行了更改，请将该声明移到设计器文件中。
        /// </remarks>
        protected global::Ext.Net.Store sreInvoiceList;
        
        /// <summary>
        /// mdlInvoiceList 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 如果进行了更改，请将该声明移到设计器文件中。
        /// </remarks>
        protected global::Ext.Net.Model mdlInvoiceList;
        
        /// <summary>
        /// btnSave 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 如果进行了更改，请将该声明移到设计器文件中。
        /// </remarks>
        protected global::Ext.Net.Button btnSave;
        
        /// <summary>
        /// btnClose 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 如果进行了更改，请将该声明移到设计器文件中。
        /// </remarks>
        protected global::Ext.Net.Button btnClose;
    }
}
