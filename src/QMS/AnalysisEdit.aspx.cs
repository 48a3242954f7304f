/*
 * Edits one analysis record and the analysis items linked to it, using Ext.Net stores and direct
 * methods. The first full (non-AJAX) request fills the form from the AnalysisPID query value.
 * Later AJAX calls save the header, link items picked in the chooser grid, or remove links.
 * hidAnalysisPID carries the current analysis key between these calls: it is empty until the
 * analysis is saved, and the save, add-link and delete-link paths all read it. After each change
 * the item grid store is reloaded and its selection cleared.
 */
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness.QMS;
using ALSAREL.Core.Model;
using Ext.Net;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace ALSAREL.Site.QMS
{
    public partial class AnalysisEdit : PageBase
    {
        /// <summary>
        /// One business object per page instance serves every handler, and all reads and writes go
        /// through it.
        /// </summary>
        private bllAnalysis _bllAnalysis = new bllAnalysis();

        protected void Page_Load(object sender, EventArgs e)
        {
            // The form is filled only on the full page request, so AJAX requests (store reads and
            // direct methods) keep the values the user has typed instead of reloading them from
            // the database.
            if (!X.IsAjaxRequest)
            {
                // Without AnalysisPID the page opens blank and hidAnalysisPID stays empty, which
                // SaveAnalysisAndItem treats as a new analysis.
                if (Request["AnalysisPID"] != null)
                {
                    // SetForm runs first so hidAnalysisPID holds the key before the item grid is
                    // reloaded.
                    SetForm(Request["AnalysisPID"].ToString());
                    sreItemDetail.Reload();
                    gpnlItemDetail.GetSelectionModel().DeselectAll();
                }
            }
        }

        /// <summary>
        /// Copies the stored analysis into the form. The key goes both into the hidden field that
        /// later calls read and into the visible tfdAnalysisPId box.
        /// </summary>
        private void SetForm(string analysisPId)
        {
            // The result is dereferenced directly, so the key must name an existing analysis.
            QMS_ANALYSIS model = _bllAnalysis.GetAnalysisByAnalysisPId(analysisPId);
            hidAnalysisPID.Text = analysisPId;
            tfdAnalysisPId.Text = analysisPId;
            tfdAnalysisId.Text = model.ANALYSIS_ID;
            tfdAnalysisName.Text = model.ANALYSIS_NAME;
            cbxAnalysisType.Value = model.ANALYSIS_TYPE;
            txtAnalysisRemark.Text = model.REMARK;
        }

        /// <summary>
        /// 加载分析项详情
        /// </summary>
        protected void InitItemDetail(object sender, StoreReadDataEventArgs e)
        {
            // Binds the item list for whatever key hidAnalysisPID holds at the moment of the read.
            BindDataItemDetail(hidAnalysisPID.Text);
        }


        /// <summary>
        /// 加载分析项详情
        /// </summary>      
        /// <param name="analysisPId">分析编号</param>   
        public void BindDataItemDetail(string analysisPId)
        {
            Store sStore = gpnlItemDetail.GetStore();
            // Only items linked to this analysis are listed; the chooser grid filled by
            // InitChoseItem lists every item.
            sStore.DataSource = _bllAnalysis.GetAnalysisItemByAnalysisId(analysisPId);
            sStore.DataBind();
        }

        /// <summary>
        /// 加载分析项列表
        /// </summary>
        protected void InitChoseItem(object sender, StoreReadDataEventArgs e)
        {
            // Lists all analysis items, whether linked or not; AddRelationBetweenAnalysisAndItem
            // later skips the ones already linked.
            gpnlChoseItem.GetStore().DataSource = _bllAnalysis.GetAllAnalysisItem();
            gpnlChoseItem.GetStore().DataBind();
        }

        protected void SaveItemDetail(object sender, BeforeStoreChangedEventArgs e)
        {
        }

        /// <summary>
        /// Saves the header. It inserts when hidAnalysisPID is empty and otherwise updates that
        /// record. Both branches build the model from the same form fields and stamp CREATE_USER
        /// with the current user.
        /// </summary>
        [Ext.Net.DirectMethod]
        public void SaveAnalysisAndItem()
        {
            QMS_ANALYSIS model = new QMS_ANALYSIS();
            if (hidAnalysisPID.Text == "")
            {
                // A new key is a GUID in "N" format: 32 hex digits with no hyphens.
                model.P_ID = System.Guid.NewGuid().ToString("N");
                model.ANALYSIS_ID = tfdAnalysisId.Text;
                model.ANALYSIS_NAME = tfdAnalysisName.Text;
                model.ANALYSIS_TYPE = Convert.ToInt32(cbxAnalysisType.Value);
                model.REMARK = txtAnalysisRemark.Text;
                model.CREATE_USER = new LoginUserInfo().UserID;
                if (_bllAnalysis.AddAnalysis(model) > 0)
                {
                    // Storing the new key makes the next save an update and gives the link methods
                    // a key to use. If the insert reports no affected rows, the field stays empty
                    // and no message is shown.
                    hidAnalysisPID.Text = model.P_ID;
                    ShowMsgHelper.ShowMessageBoxAlert("提示", "保存成功！");
                }
            }
            else
            {
                model.P_ID = hidAnalysisPID.Text;
                model.ANALYSIS_ID = tfdAnalysisId.Text;
                model.ANALYSIS_NAME = tfdAnalysisName.Text;
                model.ANALYSIS_TYPE = Convert.ToInt32(cbxAnalysisType.Value);
                model.REMARK = txtAnalysisRemark.Text;
                model.CREATE_USER = new LoginUserInfo().UserID;
                if (_bllAnalysis.UpdateAnalysis(model) > 0)
                {
                    ShowMsgHelper.ShowMessageBoxAlert("提示", "保存成功！");
                }
            }
            // The item grid is refreshed on both paths, even when nothing was saved.
            sreItemDetail.Reload();
            gpnlItemDetail.GetSelectionModel().DeselectAll();
        }

        /// <summary>
        /// Links the selected chooser rows to the current analysis. values is a JSON array of row
        /// objects, and only each row's P_ID is read.
        /// </summary>
        [Ext.Net.DirectMethod]
        public void AddRelationBetweenAnalysisAndItem(string values)
        {
            Dictionary<string, string>[] dataArray = JSON.Deserialize<Dictionary<string, string>[]>(values);
            // An empty selection returns before anything is reloaded or the chooser window is
            // hidden.
            if (dataArray.Count() == 0)
            {
                return;
            }
            else
            {
                foreach (Dictionary<string, string> data in dataArray)
                {
                    string analysisPId = hidAnalysisPID.Text;
                    string itemPId = data["P_ID"];
                    // Pairs that already exist are skipped, so no duplicates are added. For
                    // example, choosing three items of which one is already linked adds two
                    // relations.
                    DataTable dt1 = _bllAnalysis.IsExistRelation(analysisPId, itemPId);
                    if (dt1.Rows.Count > 0)
                    {
                        continue;
                    }
                    string relationPId = System.Guid.NewGuid().ToString("N");
                    _bllAnalysis.AddRelationBetweenAnalysisAndItem(relationPId, analysisPId, itemPId);
                }
                sreItemDetail.Reload();
                gpnlItemDetail.GetSelectionModel().DeselectAll();
                gpnlChoseItem.GetSelectionModel().DeselectAll();
                // The chooser closes only after the whole batch has been processed.
                winChoseItem.Hide();

            }
        }

        /// <summary>
        /// Removes the links between the current analysis and the selected items. The items
        /// themselves remain and still appear in the chooser.
        /// </summary>
        [Ext.Net.DirectMethod]
        public void DeleteRelation(string values)
        {
            Dictionary<string, string>[] dataArray = JSON.Deserialize<Dictionary<string, string>[]>(values);
            if (dataArray.Count() == 0)
            {
                return;
            }
            else
            {
                foreach (Dictionary<string, string> data in dataArray)
                {
                    string analysisPId = hidAnalysisPID.Text;
                    string itemPId = data["P_ID"];
                    _bllAnalysis.DeleteRelation(analysisPId, itemPId);
                }
                sreItemDetail.Reload();
                gpnlItemDetail.GetSelectionModel().DeselectAll();
            }
        }
    }
}
