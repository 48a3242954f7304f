/*
 * Backs a measuring-instrument ledger page with two filter trees, a ledger grid and a tabbed
 * detail area. On the first non-Ajax load it fills the classification and department trees. After
 * that, hidden fields carry the client's choices to the server: the tree selections filter the
 * ledger, hdnPID and hdnSortID pick the instrument shown in the tabs, and hdnJson holds the rows
 * to delete. Each detail tab (parameters, inspection records, measurement plans) is rebuilt from
 * the database every time it is activated. Because of that, the fields and columns always match
 * the data just read.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ext.Net;
using System.Data;
using ALSAREL.Core.Model;
using ALSAREL.Core.Bussiness.EAMS;
using ALSAREL.Core.Bussiness.WELVALIA;
using ALSAREL.Core.Bussiness;
using ALSAREL.Component.Tools.DotNetUI;

namespace ALSAREL.Site.EAMS.Archives
{
    public partial class InstrumentLedger : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Ext.Net marks DirectEvent and DirectMethod calls as Ajax requests. The trees are
            // therefore built only on the first page load and are not rebuilt on every round trip.
            if (!X.IsAjaxRequest)
            {
                InitInstrumentClassification();
                InitDepartment();
            }
        }

        private void InitDepartment()
        {
            // The department tree is filled by bllDeviceClassification rather than a
            // department-specific class, and it is written straight into the root node of the
            // institution tree panel.
            bllDeviceClassification bll = new bllDeviceClassification();
            bll.InitDepartmentTree(this.tpnlInstitution.Root);
        }

        private void InitInstrumentClassification()
        {
            bllInstrumentClassification bll = new bllInstrumentClassification();
            bll.InitInstrumentClassificationTree(this.tpnlInstrumentClassification.Root);
        }

        protected void LoadInstrumentLedger(object sender, StoreReadDataEventArgs e)
        {
            // The two filters are taken as raw hidden-field text. Whatever the client last wrote
            // into them, including an empty string when nothing is selected, is passed to
            // GetInstrumentLedger unchanged.
            bllInstrument bll = new bllInstrument();

            List<EAM_MEASURE> list = bll.GetInstrumentLedger(this.hdnInstrumentClassification.Text, this.hdnDepartment.Text);
            // The returned list becomes the grid store's data in full. The store is bound on the
            // server, so each read replaces the previous rows rather than appending to them.
            this.gpnlInstrumentLedger.GetStore().DataSource = list;
            this.gpnlInstrumentLedger.GetStore().DataBind();
        }
        protected void pnlInstrumentPara_Activate(object sender, DirectEventArgs e)
        {
            bllInstrumentClassification bll = new bllInstrumentClassification();
            // The parameter list is keyed by both the classification (hdnSortID) and the
            // instrument (hdnPID). The client must set both hidden fields before this tab is
            // activated.
            DataTable dt = bll.GetInstrumentParaAndValue(hdnSortID.Text, hdnPID.Text);

            // Old fields are cleared first, so activating the tab again for another instrument
            // does not stack a second set of fields under the first.
            this.pnlInstrumentPara.Items.Clear();
            if (dt != null)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    // DATA_TYPE picks the editor for each parameter. For example, a row with
                    // DATA_TYPE "0", PARA_ID "P7" and PARA_VALUE "12.5" becomes a NumberField
                    // named P7 showing 12.5. Rows with any value other than "0" or "1" get no
                    // field at all.
                    switch (dr["DATA_TYPE"].ToString())
                    {
                        case "0":
                            this.pnlInstrumentPara.Items.Add(new NumberField()
                            {
                                FieldLabel = dr["PARA_NAME"].ToString(),
                                Name = dr["PARA_ID"].ToString(),
                                Text = dr["PARA_VALUE"].ToString(),
                                Margin = 5,
                                ColumnWidth = .25,
                            });
                            break;
                        case "1":
                            this.pnlInstrumentPara.Items.Add(new TextField()
                            {
                                FieldLabel = dr["PARA_NAME"].ToString(),
                                Name = dr["PARA_ID"].ToString(),
                                Text = dr["PARA_VALUE"].ToString(),
                                Margin = 5,
                                ColumnWidth = .25,
                            });
                            break;
                    }
                }
            }
            // The items were changed during a DirectEvent, so the panel has to be re-rendered on
            // the client for the new fields to appear.
            this.pnlInstrumentPara.UpdateContent();

        }
        [Ext.Net.DirectMethod]
        public void DeleteInstrument()
        {
            bllInstrument bll = new bllInstrument();
            // The client is expected to have serialized the selected ledger rows into hdnJson as a
            // JSON array before calling this method. Each element is deserialized into an
            // EAM_MEASURE.
            string strJson = this.hdnJson.Value.ToString();
            List<EAM_MEASURE> list = JSON.Deserialize<List<EAM_MEASURE>>(strJson);
            // The outcome depends only on the boolean returned by DelInstrument. On success the
            // ledger store is reloaded so the deleted rows disappear. On failure the grid is left
            // as it was.
            if (bll.DelInstrument(list))
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='green'>删除成功！</font>");
                gpnlInstrumentLedger.GetStore().Reload();
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>删除失败！</font>");
            }
        }

        protected void pnlInspect_Activate(object sender, DirectEventArgs e)
        {
            bllInspect bll = new bllInspect();
            DataTable dtResult = new DataTable();

            // Inspection records are fetched for the single instrument in hdnPID.
            dtResult = bll.GetInspectRecordByDevice(hdnPID.Text);

            // When the query returns null, the whole rebuild is skipped and the grid keeps
            // whatever layout and rows it showed before.
            if (dtResult != null)
            {
                // Reader, selection model, columns and model are all cleared before rebuilding.
                // Otherwise each activation would add a second copy of every column and field.
                this.gpnlInspect.GetStore().Reader.Clear();
                this.gpnlInspect.SelectionModel.Clear();
                this.gpnlInspect.ColumnModel.Columns.Clear();
                this.gpnlInspect.GetStore().Model.Clear();

                Model m = new Model();
                List<ColumnBase> listColumn = new List<ColumnBase>();

                // Each known column is renamed in the DataTable itself to its display label. The
                // same label is then used as the model field name, the grid column ID and the
                // DataIndex, so DataBind matches the data to columns by that name. A column not
                // listed in the switch keeps its name but gets no model field or grid column, so
                // it is not shown.
                foreach (DataColumn dc in dtResult.Columns)
                {
                    switch (dc.ColumnName)
                    {
                        case "DEVICE_ID":
                            dc.ColumnName = "设备编号";
                            m.Fields.Add(new ModelField(dc.ColumnName, ModelFieldType.String));

                            listColumn.Add(new Column()
                            {
                                ID = dc.ColumnName,
                                Text = dc.ColumnName,
                                Width = 200,
                                DataIndex = dc.ColumnName
                            });
                            break;
                        case "DEVICE_NAME":
                            dc.ColumnName = "设备名";
                            m.Fields.Add(new ModelField(dc.ColumnName, ModelFieldType.String));

                            listColumn.Add(new Column()
                            {
                                ID = dc.ColumnName,
                                Text = dc.ColumnName,
                                Width = 200,
                                DataIndex = dc.ColumnName
                            });
                            break;
                        case "INSPECT_DATE":
                            dc.ColumnName = "检验日期";
                            // The inspection date is declared as a Date field so the DateColumn
                            // can apply its yyyy-MM-dd format. The other columns are bound as
                            // plain strings.
                            m.Fields.Add(new ModelField(dc.ColumnName, ModelFieldType.Date));

                            listColumn.Add(new DateColumn()
                            {
                                ID = dc.ColumnName,
                                Text = dc.ColumnName,
                                Width = 200,
                                Format = "yyyy-MM-dd",
                                DataIndex = dc.ColumnName
                            });
                            break;
                        case "INSPECT_PERSON":
                            dc.ColumnName = "检验人";
                            m.Fields.Add(new ModelField(dc.ColumnName, ModelFieldType.String));

                            listColumn.Add(new Column()
                            {
                                ID = dc.ColumnName,
                                Text = dc.ColumnName,
                                Width = 200,
                                DataIndex = dc.ColumnName
                            });
                            break;
                        case "INVENTORY":
                            dc.ColumnName = "当前库存";
                            // INVENTORY is bound as a string like the text columns, so the grid
                            // shows its value without numeric formatting.
                            m.Fields.Add(new ModelField(dc.ColumnName, ModelFieldType.String));

                            listColumn.Add(new Column()
                            {
                                ID = dc.ColumnName,
                                Text = dc.ColumnName,
                                Width = 200,
                                DataIndex = dc.ColumnName
                            });
                            break;
                        case "INSPECT_TYPE":
                            dc.ColumnName = "检验类型";
                            m.Fields.Add(new ModelField(dc.ColumnName, ModelFieldType.String));

                            listColumn.Add(new Column()
                            {
                                ID = dc.ColumnName,
                                Text = dc.ColumnName,
                                Width = 200,
                                DataIndex = dc.ColumnName
                            });
                            break;
                        case "CERTIFICATE_CODING":
                            dc.ColumnName = "证书编号";
                            m.Fields.Add(new ModelField(dc.ColumnName, ModelFieldType.String));

                            listColumn.Add(new Column()
                            {
                                ID = dc.ColumnName,
                                Text = dc.ColumnName,
                                Width = 200,
                                DataIndex = dc.ColumnName
                            });
                            break;
                    }
                }
                // The model and columns are attached only after the loop, once every recognized
                // column has been collected. Update then pushes the new grid configuration to the
                // client.
                this.gpnlInspect.GetStore().Model.Add(m);
                this.gpnlInspect.ColumnModel.Columns.AddRange(listColumn);
                this.gpnlInspect.GetStore().DataSource = dtResult;
                this.gpnlInspect.GetStore().DataBind();
                this.gpnlInspect.Update();
            }
        }

        protected void pnlPlan_Activate(object sender, DirectEventArgs e)
        {
            bllInspect bll = new bllInspect();
            DataTable dtResult = new DataTable();

            // Plan rows are read for the same instrument in hdnPID. They are then put through the
            // same clear, rename, bind and update sequence as the inspection grid.
            dtResult = bll.GetMeasurePlanDataByDevice(hdnPID.Text);

            if (dtResult != null)
            {
                this.gpnlPlan.GetStore().Reader.Clear();
                this.gpnlPlan.SelectionModel.Clear();
                this.gpnlPlan.ColumnModel.Columns.Clear();
                this.gpnlPlan.GetStore().Model.Clear();

                Model m = new Model();
                List<ColumnBase> listColumn = new List<ColumnBase>();

                foreach (DataColumn dc in dtResult.Columns)
                {
                    switch (dc.ColumnName)
                    {
                        case "PLAN_NAME":
                            // The renaming works the same way as in the inspection tab. The
                            // DataTable column takes its display label, so the model field and
                            // DataIndex below point to the renamed column.
                            dc.ColumnName = "计划名";
                            m.Fields.Add(new ModelField(dc.ColumnName, ModelFieldType.String));

                            listColumn.Add(new Column()
                            {
                                ID = dc.ColumnName,
                                Text = dc.ColumnName,
                                Width = 200,
                                DataIndex = dc.ColumnName
                            });
                            break;
                        case "PLAN_DATE":
                            dc.ColumnName = "计划日期";
                            // PLAN_DATE is the only Date field in this grid. It is what lets the
                            // DateColumn format it as yyyy-MM-dd.
                            m.Fields.Add(new ModelField(dc.ColumnName, ModelFieldType.Date));

                            listColumn.Add(new DateColumn()
                            {
                                ID = dc.ColumnName,
                                Text = dc.ColumnName,
                                Format = "yyyy-MM-dd",
                                Width = 200,
                                DataIndex = dc.ColumnName
                            });
                            break;
                        case "INSPECT_PERSON":
                            dc.ColumnName = "检验人";
                            m.Fields.Add(new ModelField(dc.ColumnName, ModelFieldType.String));

                            listColumn.Add(new Column()
                            {
                                ID = dc.ColumnName,
                                Text = dc.ColumnName,
                                Width = 200,
                                DataIndex = dc.ColumnName
                            });
                            break;
                        case "INSPECT_DEPT_NAME":
                            dc.ColumnName = "检验机构";
                            m.Fields.Add(new ModelField(dc.ColumnName, ModelFieldType.String));

                            listColumn.Add(new Column()
                            {
                                ID = dc.ColumnName,
                                Text = dc.ColumnName,
                                Width = 200,
                                DataIndex = dc.ColumnName
                            });
                            break;
                        case "INSPECT_DETAILS":
                            dc.ColumnName = "检验内容";
                            m.Fields.Add(new ModelField(dc.ColumnName, ModelFieldType.String));

                            listColumn.Add(new Column()
                            {
                                ID = dc.ColumnName,
                                Text = dc.ColumnName,
                                Width = 200,
                                DataIndex = dc.ColumnName
                            });
                            break;
                    }
                }
                // Attaching the model before binding the data matters: the store needs the field
                // definitions in place to read the renamed DataTable columns.
                this.gpnlPlan.GetStore().Model.Add(m);
                this.gpnlPlan.ColumnModel.Columns.AddRange(listColumn);
                this.gpnlPlan.GetStore().DataSource = dtResult;
                this.gpnlPlan.GetStore().DataBind();
                this.gpnlPlan.Update();
            }
        }

        protected void sreInspectType_ReadData(object sender, StoreReadDataEventArgs e)
        {
            bllDictionary bll = new bllDictionary();
            // The inspect-type options come from the shared dictionary, looked up by table name
            // EAM_INSPECT and field INSPECT_TYPE. The list is re-read on every read of the store.
            this.sreInspectType.DataSource = bll.GetDictionary("EAM_INSPECT", "INSPECT_TYPE");
            this.sreInspectType.DataBind();
        }
    }
}
