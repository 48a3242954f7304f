namespace ALSAREL.Site.FMS {
    
    
    public partial class ReceiptManagement {
        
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
        /// hdnJson 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 如果进行了更改，请将该声明移到设计器文件中。
        /// </remarks>
        protected global::Ext.Net.Hidden hdnJson;
        
        /// <summary>
        /// hdnOrder 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 如果进行了更改，请将该声明移到设计器文件中。
        /// </remarks>
        protected global::Ext.Net.Hidden hdnOrder;
        
        /// <summary>
        /// hdnMoney 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 如果进行了更改，请将该声明移到设计器文件中。
        /// </remarks>
        protected global::Ext.Net.Hidden hdnMoney;
        
        /// <summary>
        /// buttonTools 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 如果进行了更改，请将该声明移到设计器文件中。
        /// </remarks>
        protected global::ALSAREL.Site.UserControls.wucButtonTools buttonTools;
        
        /// <summary>
        /// gpnlReceiptList 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 如果进行了更改，请将该声明移到设计器文件中。
        /// </remarks>
        protected global::Ext.Net.GridPanel gpnlReceiptList;
        
        /// <summary>
        /// sreReceiptList 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 如果进行了更改，请将该声明移到设计器文件中。
        /// </remarks>
        protected global::Ext.Net.Store sreReceiptList;
        
        /// <summary>
        /// mdlReceiptList 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 如果进行了更改，请将该声明移到设计器文件中。
        /// </remarks>
        protected global::Ext.Net.Model mdlReceiptList;
        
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
        /// winReceiveMoney 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 如果进行了更改，请将该声明移到设计器文件中。
        /// </remarks>
        protected global::Ext.Net.Window winReceiveMoney;
        
        /// <summary>
        /// gpnlMoney 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 如果进行了更改，请将该声明移到设计器文件中。
        /// </remarks>
        protected global::Ext.Net.GridPanel gpnlMoney;
        
        /// <summary>
        /// sreMoney 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 如果进行了更改，请将该声明移到设计器文件中。
        /// </remarks>
        protected global::Ext.Net.Store sreMoney;
        
        /// <summary>
        /// mdlMoney 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 如果进行了更改，请将该声明移到设计器文件中。
        /// </remarks>
        protected global::Ext.Net.Model mdlMoney;
        
        /// <summary>
        /// btnAdd 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 如果进行了更改，请将该声明移到设计器文件中。
        /// </remarks>
        protected global::Ext.Net.Button btnAdd;
        
        /// <summary>
        /// btnRemove 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 如果进行了更改，请将该声明移到设计器文件中。
        /// </remarks>
        protected global::Ext.Net.Button btnRemove;
        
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
