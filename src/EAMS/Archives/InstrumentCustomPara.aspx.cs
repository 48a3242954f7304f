/*
 * Edits the parameter definitions attached to each instrument classification. The first full page
 * request fills the classification tree, and the grid's store reads the parameters of the
 * classification id that the client places in hdnInstrumentClassification. Save_Click stores the
 * detail form from hdnJson in the mode given by hdnFlag, then reloads the grid.
 */
using System;
using System.Data;
using Ext.Net;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Model;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Core.Bussiness.EAMS;

namespace ALSAREL.Site.EAMS.Archives
{
    public partial class InstrumentCustomPara :PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                InitInstrumentClassification();
            }
        }

        #region 加载分类
        /// <summary>
        /// 初始化分类树
        /// </summary>
        private void InitInstrumentClassification()
        {
            bllInstrumentClassification bll = new bllInstrumentClassification();
            bll.InitInstrumentClassificationTree(tpnlInstrumentClassification.Root);
        }
        #endregion

        #region 加载单位
        /// <summary>
        /// 加载单位
        /// </summary>
        protected void LoadUnit(object sender, StoreReadDataEventArgs e)
        {
            bllInstrumentClassification bll = new bllInstrumentClassification();
            var ds = bll.GetInstrumentParaUnit();
            // Binds the parameter units to the unit select box of the detail window.
            this.sbxUnit.GetStore().DataSource = ds;
            this.sbxUnit.GetStore().DataBind();
        }
        #endregion

        #region 加载分类参数
        /// <summary>
        /// 加载分类参数
        /// </summary>
        protected void LoadInstrumentPara(object sender, StoreReadDataEventArgs e)
        {
            bllInstrumentClassification bll = new bllInstrumentClassification();
            // An empty or stale hidden value makes the grid show whatever the business layer
            // returns for that id.
            DataTable dt = bll.GetInstrumentPara(hdnInstrumentClassification.Text);
            this.gpnlInstrumentPara.GetStore().DataSource = dt;
            this.gpnlInstrumentPara.GetStore().DataBind();
        }
        #endregion

        #region 保存参数
        /// <summary>
        /// 保存分类参数，0:新增；1:修改
        /// </summary>
        protected void Save_Click(object sender, DirectEventArgs e)
        {
            EAM_MEASURE_PARA ParaInfo = JSON.Deserialize<EAM_MEASURE_PARA>(hdnJson.Text);
            bllInstrumentClassification bll = new bllInstrumentClassification();

            // The hdnFlag text is passed through unchanged, and a result of -1 is treated as
            // failure.
            if (bll.SaveInstrumentPara(ParaInfo, hdnFlag.Text, new LoginUserInfo().UserID) != -1)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='green'>保存成功！</font>");
                // The reload fires LoadInstrumentPara again, so the grid shows the saved parameter
                // for the same classification.
                this.gpnlInstrumentPara.GetStore().Reload();
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>保存失败！</font>");
            }
        }
        #endregion
    }
}
