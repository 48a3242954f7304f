/*
 * Serves a device ledger page built with Ext.Net. The first full request fills the classification
 * and department trees, and the ledger grid's read handler lists devices filtered by the values in
 * hdnDeviceClassification and hdnDepartment. Each detail tab is filled on activation for the
 * device whose ID is in hdnPID, and rebuilds its panel or grid from a DataTable returned by the
 * business layer. The grid tabs keep only listed source columns and rename them in place, so the
 * store model, the column DataIndex and the bound rows share one key. DeleteDevice removes a
 * device and reloads the ledger store.
 */
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.EAMS;
using ALSAREL.Core.Bussiness.WELVALIA;
using ALSAREL.Core.Model;
using ALSAREL.Site.UserControls;
using Ext.Net;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using ALSAREL.Component.Tools.DotNetUI;

namespace ALSAREL.Site.EAMS.Archives
{
    public partial class DeviceLedger : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // DirectEvents, DirectMethods and store reads arrive as Ajax requests, so the trees
            // are built only on the initial full page load and not on every tab activation or grid
            // read.
            if (!X.IsAjaxRequest)
            {
                InitDeviceClassification();
                InitDepartment();
            }
        }

        /// <summary>
        /// 加载车间、工位
        /// </summary>
        private void InitDepartment()
        {
            bllDeviceClassification bllDC = new bllDeviceClassification();
            // The tree's existing root node is passed in, and the business layer adds its nodes
            // directly under it.
            bllDC.InitDepartmentTree(this.tpnlInstitution.Root);
        }

        /// <summary>
        /// 设备分类树
        /// </summary>
        private void InitDeviceClassification()
        {
            bllDeviceClassification bllDC = new bllDeviceClassification();
            // Same pattern as InitDepartment: nodes are attached under the existing root of
            // tpnlDeviceClassification.
            bllDC.InitDeviceClassificationTree(this.tpnlDeviceClassification.Root);
        }

        /// <summary>
        /// 设备台账
        /// </summary>
        protected void LoadDeviceLedger(object sender, StoreReadDataEventArgs e)
        {
            // Runs as the ledger store's read handler. Both filters are read from the hidden
            // fields at request time, so whatever they hold when the store reloads decides which
            // rows come back.
            bllDevice bllD = new bllDevice();
            List<EAM_DEVICE_INFO> DeviceLedgerModel = bllD.GetDeviceLedger(this.hdnDeviceClassification.Text, this.hdnDepartment.Text);
            Ext.Net.Store store = this.gpnlDeviceLedger.GetStore();
            store.DataSource = DeviceLedgerModel;
            // Binding inside the read handler returns the list to the client store as the response
            // to this read.
            store.DataBind();
        }

        [DirectMethod]
        public void DeleteDevice(string PID)
        {
            bllDevice dal = new bllDevice();
            // Only a return value of -1 counts as failure. Any other value, including 0, reports
            // success and reloads the ledger store, which runs LoadDeviceLedger again with the
            // current filters.
            if (dal.DeleteDevice(PID) != -1)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='green'>删除成功！</font>");
                this.gpnlDeviceLedger.GetStore().Reload();
            }
            else
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>删除失败！</font>");
        }

        [DirectMethod]
        public string SortItems(Dictionary<string, string> parameters)
        {
            Thread.Sleep(1500);

            bllDevice bllDevice = new bllDevice();

            List<CheckMenuItem> items = new List<CheckMenuItem>();
            return ComponentLoader.ToConfig(items);
        }

        [DirectMethod]
        public string MajorItems(Dictionary<string, string> parameters)
        {
            Thread.Sleep(1500);

            bllDictionary bllDictionary = new bllDictionary();

            List<CheckMenuItem> items = new List<CheckMenuItem>();
            return ComponentLoader.ToConfig(items);
        }

        /// <summary>
        /// Rebuilds the parameter form each time the tab is activated. It uses hdnSortID and hdnPID
        /// to fetch the parameter definitions together with this device's current values.
        /// </summary>
        protected void pnlDevicePara_Activate(object sender, DirectEventArgs e)
        {
            bllDeviceClassification dal = new bllDeviceClassification();
            //获取参数及参数值
            DataTable dtPara = dal.GetDeviceParaAndValue(this.hdnSortID.Text, this.hdnPID.Text);

            //参数值
            this.pnlDevicePara.Items.Clear();

            // The items were cleared above, so a null table leaves the panel empty. UpdateContent
            // still runs, so the client drops the previous device's fields.
            if (dtPara != null)
            {
                foreach (DataRow row in dtPara.Rows)
                {
                    // DATA_TYPE "0" yields a NumberField and "1" a TextField; any other value adds
                    // no field. Each field's Name is PARA_ID, so a submitted form keys its values
                    // by parameter ID. ColumnWidth 0.25 asks for a quarter of the row under a
                    // column layout.
                    switch (row["DATA_TYPE"].ToString())
                    {
                        case "0":
                            this.pnlDevicePara.Items.Add(new NumberField { FieldLabel = row["PARA_NAME"].ToString(), Name = row["PARA_ID"].ToString(), Text = row["PARA_VALUE"].ToString(), Margin = 5, ColumnWidth = 0.25 });
                            break;
                        case "1":
                            this.pnlDevicePara.Items.Add(new TextField { FieldLabel = row["PARA_NAME"].ToString(), Name = row["PARA_ID"].ToString(), Text = row["PARA_VALUE"].ToString(), Margin = 5, ColumnWidth = 0.25 });
                            break;
                    }
                }
            }

            // The items were changed on the server during a DirectEvent, and UpdateContent
            // re-renders them on the client.
            this.pnlDevicePara.UpdateContent();
        }

        /// <summary>
        /// Rebuilds the spare-part grid for the device in hdnPID each time the tab is activated.
        /// </summary>
        protected void pnlSparePart_Activate(object sender, DirectEventArgs e)
        {
            bllSparePart dalSparePart = new bllSparePart();
            DataTable dtSparePart = new DataTable();
            dtSparePart = dalSparePart.GetListByDeviceID(this.hdnPID.Text);

            // When the query returns null, the grid is left exactly as it was.
            if (dtSparePart != null)
            {
                //Reader
                gpnlSparePart.GetStore().Reader.Clear();
                //SelectionModel
                gpnlSparePart.SelectionModel.Clear();
                //Column
                gpnlSparePart.ColumnModel.Columns.Clear();
                //Model
                gpnlSparePart.GetStore().Model.Clear();

                //重建
                Model model = new Model();
                List<ColumnBase> columns = new List<ColumnBase>();

                //有效列
                foreach (DataColumn col in dtSparePart.Columns)
                {
                    // IsRow marks the seven listed columns. For example, SPEC is renamed and gets
                    // a field and a column. Any unlisted column keeps IsRow 0 and stays in the
                    // table without being shown.
                    int IsRow = 0;
                    switch (col.ColumnName)
                    {
                        case "ATTACHMENT_NO":
                            // Renaming the DataColumn itself changes the key written for each row
                            // when the table is bound. That is why the model field and DataIndex
                            // below use the new name.
                            col.ColumnName = "备件编号";
                            IsRow = 1;
                            break;
                        case "ATTACHMENT_NAME":
                            col.ColumnName = "备件名";
                            IsRow = 1;
                            break;
                        case "ATTACHMENT_TYPE":
                            col.ColumnName = "备件类型";
                            IsRow = 1;
                            break;
                        case "SPEC":
                            col.ColumnName = "规格";
                            IsRow = 1;
                            break;
                        case "INVENTORY":
                            col.ColumnName = "当前库存";
                            IsRow = 1;
                            break;
                        case "QUOTA":
                            col.ColumnName = "配额";
                            IsRow = 1;
                            break;
                        case "MIN_INVENTORY":
                            col.ColumnName = "最小库存";
                            IsRow = 1;
                            break;
                        default:
                            break;
                    }

                    if (IsRow == 1)
                    {
                        model.Fields.Add(new ModelField(col.ColumnName, ModelFieldType.String));
                        // The ID, header text and DataIndex all reuse the renamed column name.
                        columns.Add(new Column { ID = col.ColumnName, Text = col.ColumnName, Width = 200, DataIndex = col.ColumnName });
                    }
                }

                // The new model and columns are attached before DataBind, so the bound rows are
                // read against the rebuilt fields.
                this.gpnlSparePart.GetStore().Model.Add(model);
                this.gpnlSparePart.ColumnModel.Columns.AddRange(columns);
                Ext.Net.Store store = this.gpnlSparePart.GetStore();
                store.DataSource = dtSparePart;
                store.DataBind();

                // Update re-renders the whole grid on the client, so the rebuilt columns replace
                // the old ones.
                this.gpnlSparePart.Update();
            }
        }

        /// <summary>
        /// Follows the same rebuild pattern as pnlSparePart_Activate, here for the inspection
        /// records of the device in hdnPID. dtSparePart holds those records.
        /// </summary>
        protected void pnlInspect_Activate(object sender, DirectEventArgs e)
        {
            bllInspect dalInspect = new bllInspect();
            DataTable dtSparePart = new DataTable();
            dtSparePart = dalInspect.GetInspectRecordByDevice(this.hdnPID.Text);

            if (dtSparePart != null)
            {
                //Reader
                gpnlInspect.GetStore().Reader.Clear();
                //SelectionModel
                gpnlInspect.SelectionModel.Clear();
                //Column
                gpnlInspect.ColumnModel.Columns.Clear();
                //Model
                gpnlInspect.GetStore().Model.Clear();

                //重建
                Model model = new Model();
                List<ColumnBase> columns = new List<ColumnBase>();

                //有效列
                foreach (DataColumn col in dtSparePart.Columns)
                {
                    switch (col.ColumnName)
                    {
                        case "DEVICE_ID":
                            col.ColumnName = "设备编号";
                            model.Fields.Add(new ModelField(col.ColumnName, ModelFieldType.String));
                            columns.Add(new Column { ID = col.ColumnName, Text = col.ColumnName, Width = 200, DataIndex = col.ColumnName });
                            break;
                        case "DEVICE_NAME":
                            col.ColumnName = "设备名";
                            model.Fields.Add(new ModelField(col.ColumnName, ModelFieldType.String));
                            columns.Add(new Column { ID = col.ColumnName, Text = col.ColumnName, Width = 200, DataIndex = col.ColumnName });
                            break;
                        // INSPECT_DATE is the only Date-typed field here and is shown through a
                        // DateColumn as yyyy-MM-dd. The other six kept columns are plain strings.
                        case "INSPECT_DATE":
                            col.ColumnName = "检验日期";
                            model.Fields.Add(new ModelField(col.ColumnName, ModelFieldType.Date));
                            columns.Add(new DateColumn { ID = col.ColumnName, Text = col.ColumnName, Width = 200, Format = "yyyy-MM-dd", DataIndex = col.ColumnName });
                            break;
                        case "INSPECT_PERSON":
                            col.ColumnName = "检验人";
                            model.Fields.Add(new ModelField(col.ColumnName, ModelFieldType.String));
                            columns.Add(new Column { ID = col.ColumnName, Text = col.ColumnName, Width = 200, DataIndex = col.ColumnName });
                            break;
                        case "INSPECT_DEPT_NAME":
                            col.ColumnName = "检验机构";
                            model.Fields.Add(new ModelField(col.ColumnName, ModelFieldType.String));
                            columns.Add(new Column { ID = col.ColumnName, Text = col.ColumnName, Width = 200, DataIndex = col.ColumnName });
                            break;
                        case "INSPECT_TYPE":
                            col.ColumnName = "检验类型";
                            model.Fields.Add(new ModelField(col.ColumnName, ModelFieldType.String));
                            columns.Add(new Column { ID = col.ColumnName, Text = col.ColumnName, Width = 200, DataIndex = col.ColumnName });
                            break;
                        case "CERTIFICATE_CODING":
                            col.ColumnName = "证书编号";
                            model.Fields.Add(new ModelField(col.ColumnName, ModelFieldType.String));
                            columns.Add(new Column { ID = col.ColumnName, Text = col.ColumnName, Width = 200, DataIndex = col.ColumnName });
                            break;
                        // Unlisted columns stay in the table but get no model field or grid
                        // column.
                        default:
                            break;
                    }
                }

                this.gpnlInspect.GetStore().Model.Add(model);
                this.gpnlInspect.ColumnModel.Columns.AddRange(columns);
                Ext.Net.Store store = this.gpnlInspect.GetStore();
                store.DataSource = dtSparePart;
                store.DataBind();

                this.gpnlInspect.Update();
            }
        }

        /// <summary>
        /// Builds a fresh TreePanel on each activation and fills it with the archive directory of
        /// the device in hdnPID.
        /// </summary>
        protected void pnlDirectory_Activate(object sender, DirectEventArgs e)
        {
            bllDevice dalDevice = new bllDevice();

            //创建新树 
            TreePanel newPnl = new TreePanel();
            newPnl.MarginSpec = "5 5 5 5";
            newPnl.Frame = true;
            // With the root hidden, the first visible level is made up of the nodes that
            // InitDeviceDirectoryTree adds under it.
            newPnl.RootVisible = false;
            newPnl.ForceFit = true;
            newPnl.Cls = "x-grid-custom";
            newPnl.AutoScroll = true;
            newPnl.Region = Region.Center;

            // The two columns below read ITEM_NAME, FILE_NAME and FILE_ID from these model fields.
            newPnl.Store.Add(new TreeStore
            {
                Model =
                {
                    new Model
                    {
                        Fields = 
                        { 
                            new ModelField("ITEM_ID", ModelFieldType.String),
                            new ModelField("PARENT_ID", ModelFieldType.String),
                            new ModelField("ITEM_NAME", ModelFieldType.String),
                            new ModelField("FILE_NAME", ModelFieldType.String),
                            new ModelField("FILE_ID", ModelFieldType.String)
                        }
                    }
                }
            });

            newPnl.ColumnModel.Columns.Add(new TreeColumn
            {
                Text = "档案目录",
                DataIndex = "ITEM_NAME"
            });

            // The link text is FILE_NAME, and FILE_ID fills {href}. For FILE_ID "F01", the link is
            // Download.aspx?type=F01&flag=1.
            newPnl.ColumnModel.Columns.Add(new HyperlinkColumn
            {
                Text = "文件下载",
                DataIndex = "FILE_NAME",
                DataIndexHref = "FILE_ID",
                HrefPattern = "Download.aspx?type={href}&flag=1"
            });

            Ext.Net.TreePanel treeNodeConfigList = newPnl;
            // Nodes are attached under the new panel's root before the panel is added to
            // pnlDirectory and rendered.
            dalDevice.InitDeviceDirectoryTree(treeNodeConfigList.Root, this.hdnPID.Text);


            this.pnlDirectory.Items.Add(treeNodeConfigList);
            // UpdateContent sends the newly added tree to the client.
            this.pnlDirectory.UpdateContent();
        }

        /// <summary>
        /// Shows the working-state history for the device in hdnPID, taking the first table of the
        /// DataSet that InitEquipDetail returns.
        /// </summary>
        protected void pnlWorking_Activate(object sender, DirectEventArgs e)
        {
            bllWorking dal = new bllWorking();
            DataTable dt = new DataTable();
            dt = dal.InitEquipDetail(this.hdnPID.Text).Tables[0];

            if (dt != null)
            {
                //Reader
                gpnlWorking.GetStore().Reader.Clear();
                //SelectionModel
                gpnlWorking.SelectionModel.Clear();
                //Column
                gpnlWorking.ColumnModel.Columns.Clear();
                //Model
                gpnlWorking.GetStore().Model.Clear();

                //重建
                Model model = new Model();
                List<ColumnBase> columns = new List<ColumnBase>();

                //有效列
                foreach (DataColumn col in dt.Columns)
                {
                    switch (col.ColumnName)
                    {
                        case "TYPE":
                            col.ColumnName = "状态";
                            model.Fields.Add(new ModelField(col.ColumnName, ModelFieldType.String));
                            // The renderer reads record.data by the renamed field name, so it must
                            // change together with the rename above. A value of '0' shows one
                            // label, and any other value shows the other.
                            columns.Add(new Column 
                            { ID = col.ColumnName, Text = col.ColumnName, Width = 200, DataIndex = col.ColumnName,
                                Renderer =
                {
                    Fn="function (v, p, record, rowIndex) {if(record.data.状态=='0'){return '停工';}else{return '开工';}}"
                }});
                            break;
                        case "REASON":
                            col.ColumnName = "原因";
                            model.Fields.Add(new ModelField(col.ColumnName, ModelFieldType.String));
                            columns.Add(new Column { ID = col.ColumnName, Text = col.ColumnName, Width = 200, DataIndex = col.ColumnName });
                            break;
                        // START_DATE and END_DATE become Date fields shown as yyyy-MM-dd, while
                        // TYPE, REASON and REMARK stay strings.
                        case "START_DATE":
                            col.ColumnName = "开始日期";
                            model.Fields.Add(new ModelField(col.ColumnName, ModelFieldType.Date));
                            columns.Add(new DateColumn { ID = col.ColumnName, Text = col.ColumnName, Width = 200, Format = "yyyy-MM-dd", DataIndex = col.ColumnName });
                            break;
                        case "END_DATE":
                            col.ColumnName = "结束日期";
                            model.Fields.Add(new ModelField(col.ColumnName, ModelFieldType.Date));
                            columns.Add(new DateColumn { ID = col.ColumnName, Text = col.ColumnName, Width = 200, Format = "yyyy-MM-dd", DataIndex = col.ColumnName });
                            break;
                        case "REMARK":
                            col.ColumnName = "备注";
                            model.Fields.Add(new ModelField(col.ColumnName, ModelFieldType.String));
                            columns.Add(new Column { ID = col.ColumnName, Text = col.ColumnName, Width = 200, DataIndex = col.ColumnName });
                            break;
                        default:
                            break;
                    }
                }

                this.gpnlWorking.GetStore().Model.Add(model);
                this.gpnlWorking.ColumnModel.Columns.AddRange(columns);

                Ext.Net.Store store = this.gpnlWorking.GetStore();
                store.DataSource = dt;
                store.DataBind();

                // Re-renders the grid so the rebuilt columns and the renderer take effect on the
                // client.
                this.gpnlWorking.Update();
            }
        }
    }
}
