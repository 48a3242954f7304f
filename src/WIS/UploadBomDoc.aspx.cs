/*
 * Shows self-made finished and semi-finished materials in one grid. A second grid lists the
 * archived product files for the material whose id is in the hidden Materialid field. Both grids
 * are filled by rebinding their stores: BindData runs on the first full load and on each store
 * read, and InitDocList runs on each document-store read. DeleteArchives removes one archive
 * record together with its attachments. It finds them under the key material id + "_No" + pfid,
 * which is the same key UploadBomDocEdit moves uploads to after saving, and then rebinds the
 * document list.
 */
using System;
using ALSAREL.Site.UserControls;
using Ext.Net;
using System.Linq;
using ALSAREL.Component.Tools;
using System.Data;
using ALSAREL.Core.Model;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.DMS;

namespace ALSAREL.Site.WIS
{
    public class UploadBomDoc : PageBase
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager MainResourceMgr;
        protected global::Ext.Net.Hidden Materialid;
        protected global::Ext.Net.Panel pnl;
        protected global::Ext.Net.GridPanel gpnl;
        protected global::Ext.Net.Store Store2;
        protected global::Ext.Net.GridView GridView;
        protected global::Ext.Net.GridPanel gpnl2;
        protected global::Ext.Net.Store StoreDoc;
        protected global::Ext.Net.ImageCommandColumn colDelete;
        protected global::Ext.Net.Button uploaddoc;
        protected global::Ext.Net.Button editdoc;
        protected global::Ext.Net.Label tab;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Ajax requests skip this; their grid reads come through InitStore instead.
            if (!X.IsAjaxRequest)
            {
                BindData();
            }
            
        }
        private void BindData()
        {
            bllArchives bll = new bllArchives();
            this.gpnl.GetStore().DataSource = bll.GetMaterialList().Where(x=>x.MATERIAL_RESOURCE_DSCR=="自制"&(x.MATERIAL_TYPE_DSCR=="成品"||x.MATERIAL_TYPE_DSCR=="半成品"));//自制且物料类型为成品和半成品
            this.gpnl.GetStore().DataBind();
            
        }

        /// <summary>
        /// Rebinds the full filtered list; the paging or sort data in e is not used.
        /// </summary>
        protected void InitStore(object sender, StoreReadDataEventArgs e)
        {
            BindData();
        }
        
        #region 初始化文件列表
        protected void InitDocList(object sender, StoreReadDataEventArgs e)
        {

            string productId = Materialid.Text;
            this.gpnl2.GetStore().DataSource = FileHelper.GetArchives(productId);//用产品编号来做一个文件的区分
            this.gpnl2.GetStore().DataBind();
        }
        #endregion
        #region 删除文件
        [DirectMethod]
        protected void DeleteArchives(object sentder,DirectEventArgs e)
        {
            // For example, pfid "42" with material "M100" gives the attachment key "M100_No42".
            string pfid = e.ExtraParams["pfid"];
            string msteri1alid = Materialid.Text;
            string typeid = msteri1alid + "_No" + pfid;

            bllAttachment bll = new bllAttachment();
            try
            {
                #region 删除附件
                DataTable dt = bll.GetTables(typeid, 10);
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    string fileid = dt.Rows[i]["FILE_ID"].ToString();
                    UserControls.FileHelper.DeleteAttachment(fileid);
                }
                #endregion
                #region 删除电子档案库的内容
                bllArchives bllar = new bllArchives();
                WIS_productfile model_file = new WIS_productfile();
                // int.Parse throws on a non-numeric pfid, which lands in the catch below. The
                // attachments are deleted before this point, so a failure here leaves the archive
                // record without its files.
                model_file = bllar.GetOne(int.Parse(pfid));
                bllar.Delete(model_file);
                #endregion
                #region 重新加载文档
                X.Msg.Alert("提示", "删除成功！").Show();//重新加载数据
                this.InitDocList(null, null);
                //重新加载界面
                #endregion
            }
            catch (Exception ex)
            {
                X.Msg.Alert("提示", "删除出错！" + ex.Message).Show();
                // The list is reloaded on failure too, since some attachments or the record may
                // already be gone.
                this.InitDocList(null, null);
            }
        }
        #endregion
    }
}
