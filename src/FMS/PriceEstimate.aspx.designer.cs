namespace ALSAREL.Site.FMS {
    
    
    public partial class PriceEstimate {
        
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
        /// buttonTools 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 如果进行了更改，请将该声明移到设计器文件中。
        /// </remarks>
        protected global::ALSAREL.Site.UserControls.wucButtonTools buttonTools;
        
        /// <summary>
        /// sbxTerminalBlockSpec 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 如果进行了更改，请将该声明移到设计器文件中。
        /// </remarks>
        protected global::Ext.Net.SelectBox sbxTerminalBlockSpec;
        
        /// <summary>
        /// sreTerminalBlockSpec 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 如果进行了更改，请将该声明移到设计器文件中。
        /// </remarks>
        protected global::Ext.Net.Store sreTerminalBlockSpec;
        
        /// <summary>
        /// mdlTerminalBlockSpec 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 如果进行了更改，请将该声明移到设计器文件中。
        /// </remarks>
        protected global::Ext.Net.Model mdlTerminalBlockSpec;
        
        /// <summary>
        /// sbxTerminalBlockTexture 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 如果进行了更改，请将该声明移到设计器文件中。
        /// </remarks>
        protected global::Ext.Net.SelectBox sbxTerminalBlockTexture;
        
        /// <summary>
        /// sreTerminalBlockTexture 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 如果进行了更改，请将该声明移到设计器文件中。
        /// </remarks>
        protected global::Ext.Net.Store sreTerminalBlockTexture;
        
        /// <summary>
        /// mdlTerminalBlockTexture 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 如果进行了更改，请将该声明移到设计器文件中。
        /// </remarks>
        protected global::Ext.Net.Model mdlTerminalBlockTexture;
        
        /// <summary>
        /// sbxFlangeTexture 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 如果进行了更改，请将该声明移到设计器文件中。
        /// </remarks>
        protected global::Ext.Net.SelectBox sbxFlangeTexture;
        
        /// <summary>
        /// sreFlangeTexture 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 如果进行了更改，请将该声明移到设计器文件中。
        /// </remarks>
        protected global::Ext.Net.Store sreFlangeTexture;
        
        /// <summary>
        /// mdlFlangeTexture 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 如果进行了更改，请将该声明移到设计器文件中。
        /// </remarks>
        protected global::Ext.Net.Model mdlFlangeTexture;
        
        /// <summary>
        /// sreHeaterTexture 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 如果进行了更改，请将该声明移到设计器文件中。
        /// </remarks>
        protected global::Ext.Net.Store sreHeaterTexture;
        
        /// <summary>
        /// mdlHeaterTexture 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 如果进行了更改，请将该声明移到设计器文件中。
        /// </remarks>
        protected global::Ext.Net.Model mdlHeaterTexture;
        
        /// <summary>
        /// sreHeaterSpec 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 如果进行了更改，请将该声明移到设计器文件中。
        /// </remarks>
        protected global::Ext.Net.Store sreHeaterSpec;
        
        /// <summary>
        /// mdlHeaterSpec 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 如果进行了更改，请将该声明移到设计器文件中。
        /// </remarks>
        protected global::Ext.Net.Model mdlHeaterSpec;
        
        /// <summary>
        /// sreProtectSleevePipeTexture 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 如果进行了更改，请将该声明移到设计器文件中。
        /// </remarks>
        protected global::Ext.Net.Store sreProtectSleevePipeTexture;
        
        /// <summary>
        /// mdlProtectSleevePipeTexture 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 如果进行了更改，请将该声明移到设计器文件中。
        /// </remarks>
        protected global::Ext.Net.Model mdlProtectSleevePipeTexture;
        
        /// <summary>
        /// sreProtectSleevePipeSpec 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 如果进行了更改，请将该声明移到设计器文件中。
        /// </remarks>
        protected global::Ext.Net.Store sreProtectSleevePipeSpec;
        
        /// <summary>
        /// mdlProtectSleevePipeSpec 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 如果进行了更改，请将该声明移到设计器文件中。
        /// </remarks>
        protected global::Ext.Net.Model mdlProtectSleevePipeSpec;
        
        /// <summary>
        /// sreTemperatureTubeTexture 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 如果进行了更改，请将该声明移到设计器文件中。
        /// </remarks>
        protected global::Ext.Net.Store sreTemperatureTubeTexture;
        
        /// <summary>
        /// Model1 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 如果进行了更改，请将该声明移到设计器文件中。
        /// </remarks>
        protected global::Ext.Net.Model Model1;
        
        /// <summary>
        /// sreSpacerPipeTexture 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 如果进行了更改，请将该声明移到设计器文件中。
        /// </remarks>
        protected global::Ext.Net.Store sreSpacerPipeTexture;
        
        /// <summary>
        /// mdlSpacerPipeTexture 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 如果进行了更改，请将该声明移到设计器文件中。
        /// </remarks>
        protected global::Ext.Net.Model mdlSpacerPipeTexture;
        
        /// <summary>
        /// sreSpacerPipeSpec 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 如果进行了更改，请将该声明移到设计器文件中。
        /// </remarks>
        protected global::Ext.Net.Store sreSpacerPipeSpec;
        
        /// <summary>
        /// mdlSpacerPipeSpec 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 如果进行了更改，请将该声明移到设计器文件中。
        /// </remarks>
        protected global::Ext.Net.Model mdlSpacerPipeSpec;
    }
}
