namespace ALSAREL.Site.UserControls
{
    public partial class wucAttachmentUploaderExtend
    {
        protected global::Ext.Net.Hidden hidType;
        protected global::Ext.Net.Hidden hidObjectID;
        protected global::Ext.Net.Hidden hdnPackageName;
        protected global::Ext.Net.GridPanel gpnlAttachment;
        protected global::Ext.Net.Button btnFileUpload;
        protected global::Ext.Net.Button btnFileUpload2;
        protected global::Ext.Net.Button btnDownload;
        protected global::Ext.Net.DataSorter SEQ_NO;
        protected global::Ext.Net.ImageCommandColumn colDelete;
        protected global::Ext.Net.GridView GridView1;
        protected global::Ext.Net.PagingToolbar PagingToolBar1;
        protected global::Ext.Net.Window winFileUpload;
    }
}
