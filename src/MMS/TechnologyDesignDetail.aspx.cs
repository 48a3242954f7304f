/*
 * Code-behind for an Ext.Net page that edits the bill of materials design of one production order
 * and sends it into a confirmation workflow. Ini fills the order header, product grid and section
 * list from the OrderId query string, and stores the order row's P_ID and root material id in
 * hidden fields that almost every later direct method reads back. The tree panel is built one
 * level at a time by InitTree, CreateTree and NodeLoad. The selection grid gpnlSelect shows bill
 * rows filtered by ACTIVE_FLAG and NEW_FLAG, and Active, NewCancel and NewCopy move rows between
 * those states. SEQ_NO is stored near the field min and shown shifted by it, so every path that
 * reads or writes it through the grid converts with min. Section windows, material search windows
 * and submit methods save through the bll classes and then ask the client to reload stores or the
 * tree.
 */
using System;
using System.Linq;
using Ext.Net;
using ALSAREL.Core.Bussiness;
using System.Collections.Generic;
using ALSAREL.Core.Model;
using ALSAREL.Core.Bussiness.WFS;
using ALSAREL.Core.Bussiness.MMS;
using System.Data;
using ALSAREL.Component.Tools.DotNetUI;
using PeltaroWf.Engine.Service;
using PeltaroWf.Engine.Core;
using PeltaroWf.Engine.Core.Result;
using System.Threading;

namespace ALSAREL.Site.MMS
{
    public partial class TechnologyDesignDetail : System.Web.UI.Page
    {
        /// <summary>
        /// 该业务类用于查询物料信息
        /// </summary>
        private bllMaterial _bllMaterial = new bllMaterial();

        /// <summary>
        /// 该业务类用于获取排产需求
        /// </summary>
        private bllMaterialBill _bllMaterialBill = new bllMaterialBill();

        /// <summary>
        /// 该业务类用于获取订单信息
        /// </summary>
        private bllManufacture _bllManufacture = new bllManufacture();

        /// <summary>
        /// 该业务类用于处理设计树
        /// </summary>
        private bllMaterialBillDesign _bllMaterialBillDesign = new bllMaterialBillDesign();

        /// <summary>
        /// 该业务类用于处理清单确认流程
        /// </summary>
        private bllBillConfirmProcess _bllBillConfirmProcess = new bllBillConfirmProcess();

        /// <summary>
        /// 用于进行备选，负数越大次数越多，即左侧选择的物料根据编号会越大。
        /// </summary>
        private Int32 min = -1000;

        /// <summary>
        /// 所有物料信息
        /// </summary>
        List<BomMaterialBill> source;
        /// <summary>
        /// Runs the full initialisation only on the first, non-Ajax request. Ext.Net direct events
        /// and direct methods post back as Ajax, so they skip Ini and keep the values the client
        /// already holds in the hidden fields and grids.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                Ini();
            }
        }
        /// <summary>
        /// Reads the order by the OrderId query string and fills the header from the first returned
        /// row only; later rows still reach the product grid. The direct methods below rely on
        /// hdOrderId and RootMaterialID, which are set only here and only when at least one row
        /// exists.
        /// </summary>
        public void Ini()
        {
            DataTable dt = _bllManufacture.GetOrderInfoById(Request.QueryString["OrderId"]);

            // Adds an extra string column and fills it per row from GetProperty, keyed by the
            // row's P_ID. Rows with no stored property keep DBNull in that column.
            string prop1 = @"prod_PW";
            dt.Columns.Add(prop1, Type.GetType("System.String"));
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                WELVALIA_APPENDPROPERTY_INSTANCE m = _bllManufacture.GetProperty(dt.Rows[i]["P_ID"].ToString(), prop1);
                if (m != null) dt.Rows[i][prop1] = m.PROPERTYINSTANCE_VALUE;
            }

            // With an empty result the header fields, hidden ids and attachment list stay unset,
            // yet the product grid is still bound to the empty table.
            if (dt.Rows.Count > 0)
            {
                tfdBatchNo.Text = dt.Rows[0]["BATCH_CODE"].ToString(); ;
                tfdOrderId.Text = dt.Rows[0]["ORDER_ID"].ToString();
                tfdOrderName.Text = dt.Rows[0]["PROJECT_NAME"].ToString();
                dfdDeliveryDate.Text = dt.Rows[0]["PLAN_DELIVERY_DATE"].ToString();
                tfdCustomer.Text = dt.Rows[0]["CUSTOMER"].ToString();
                hdOrderId.Text = dt.Rows[0]["P_ID"].ToString();
                RootMaterialID.Text = dt.Rows[0]["MATERIAL_ID"].ToString();
                //附件
                this.wucAttachmentUploaderExtend.ObjectID = tfdOrderId.Text;
                // The attachment control is keyed by the displayed order id, so that id must be
                // assigned before RefreshAttachments reloads the list.
                wucAttachmentUploaderExtend.RefreshAttachments();
            }
            this.sreProduct.DataSource = dt;
            this.sreProduct.DataBind();

            //工段列表
            bllMaterialSection bllMaterialSection = new bllMaterialSection();
            // The section combo lists sections by name and posts SECTION_ID, which
            // btnAddSection_Event later reads from SectionSelect.Value.
            SectionSelect.DisplayField = "SECTION_NAME";
            SectionSelect.ValueField = "SECTION_ID";
            SectionSelect.EmptyText = "请选择...";
            SectionSelect.GetStore().DataSource = bllMaterialSection.GetMaterialSectionList();
            SectionSelect.GetStore().DataBind();

        }
        protected void sreProduct_ReadData(object sender, Ext.Net.StoreReadDataEventArgs e)
        {

        }
        /// <summary>
        /// Rebuilds the selection grid from the order-specific bill list whenever the client store
        /// reloads. NewCancel, NewCopy, RefreshBill, RefreshMenu and refreshSelect all trigger that
        /// reload.
        /// </summary>
        protected void gpnlSelect_ReadData(object sender, Ext.Net.StoreReadDataEventArgs e)
        {
            bllMaterialProduce bllMaterialProduce = new bllMaterialProduce(RootMaterialID.Value.ToString(), false, hdOrderId.Value.ToString(), "不计算");
            // Keeps active rows not flagged as cancelled (NEW_FLAG -1), plus any row flagged new
            // (NEW_FLAG 1). For example ACTIVE 1/NEW -1 is hidden, ACTIVE 0/NEW 1 is shown and
            // ACTIVE 0/NEW 0 is hidden.
            List<BomMaterialBill> sourceData = bllMaterialProduce.MaterialBillList.Where(x => (x.ACTIVE_FLAG == 1 && x.NEW_FLAG != -1) || x.NEW_FLAG == 1).ToList();
            // Shifts SEQ_NO for display by 1 - min, that is +1001, so a stored -1000 shows as 1
            // and -999 as 2. Edit and NewCopy subtract the same offset when values come back from
            // the grid.
            sourceData.ForEach(x => x.SEQ_NO = x.SEQ_NO - min + 1);
            Store store1 = this.gpnlSelect.GetStore();
            store1.DataSource = sourceData;
            store1.DataBind();
        }
        /// <summary>
        /// Copies the confirmation process id, and the id of that process's first workflow
        /// activity, into hidden fields for the client, then reloads the process grid. Guid.Parse
        /// throws if the process id is not a GUID string.
        /// </summary>
        [DirectMethod]
        public void refleshgpnlProcess()
        {
            hdProcessGUID.Value = _bllBillConfirmProcess.BillConfirmProcessId;
            WorkflowService service = new WorkflowService();
            PeltaroWf.Engine.Xpdl.ActivityEntity activity = service.GetFirstActivity(System.Guid.Parse(_bllBillConfirmProcess.BillConfirmProcessId));
            hdActivityGUID.Value = activity.ActivityGUID.ToString();
            gpnlProcess.GetStore().Reload();
        }
        /// <summary>
        /// Lists the confirmation status records whose record GUID is the order row's P_ID held in
        /// hdOrderId.
        /// </summary>
        protected void gpnlProcess_ReadData(object sender, Ext.Net.StoreReadDataEventArgs e)
        {
            DataTable dt = _bllBillConfirmProcess.GetAllBillConfimStatusByRecordGuid(hdOrderId.Value.ToString());
            Store gpnlProcessStore = this.gpnlProcess.GetStore();
            gpnlProcessStore.DataSource = dt;
            gpnlProcessStore.DataBind();
        }
        /// <summary>
        /// Brings bill row PID into the selection in one of three ways, chosen by its ACTIVE_FLAG
        /// and NEW_FLAG, and places it at a freshly computed SEQ_NO. The local min declared here
        /// hides the field of the same name.
        /// </summary>
        public void Active(string PID)
        {
            bllMaterialProduce bllMaterialProduce = new bllMaterialProduce(RootMaterialID.Value.ToString(), false, hdOrderId.Value.ToString(), "不计算");
            List<BomMaterialBill> senddata = bllMaterialProduce.MaterialBillList;
            // Picks the next free negative sequence number. If no row has a negative SEQ_NO it
            // starts at the field value -1000; otherwise it takes the largest negative one plus 1,
            // so rows at -1000 and -999 give -998. Rows with SEQ_NO 0 or above are ignored in the
            // second case.
            Decimal min = senddata.Min(x => x.SEQ_NO) >= 0 ? (Decimal)this.min : senddata.Where(x => x.SEQ_NO < 0).Max(x => x.SEQ_NO).Value + 1;
            MMS_ORDER_BILL mmsOrderBill = _bllMaterialBillDesign.GetMaterialBillDesign(PID);
            // Inactive rows already flagged new, and active rows not yet flagged, are duplicated
            // as a fresh inactive new row. Inactive unflagged rows are just flagged new, and
            // active rows flagged cancelled go back to NEW_FLAG 0. An active row already flagged
            // new matches no branch and is left as it is.
            if (
            (mmsOrderBill.ACTIVE_FLAG == 0 || mmsOrderBill.ACTIVE_FLAG == null) && mmsOrderBill.NEW_FLAG == 1
            || (mmsOrderBill.ACTIVE_FLAG == 1 && (mmsOrderBill.NEW_FLAG == 0 || mmsOrderBill.NEW_FLAG == null))
                )
            {
                mmsOrderBill.SEQ_NO = min;
                mmsOrderBill.PURCHASE_NUM = null;
                mmsOrderBill.INVENTORY_STATUS = null;
                mmsOrderBill.BILL_CONFIRM_FLAG = 0;
                mmsOrderBill.ACTIVE_FLAG = 0;
                mmsOrderBill.NEW_FLAG = 1;
                // Uses the object overload of AddMaterialBillDesign to insert a duplicate with
                // purchase, inventory and confirmation data cleared, the same way NewCopy does.
                _bllMaterialBillDesign.AddMaterialBillDesign(mmsOrderBill);
            }
            else if (mmsOrderBill.ACTIVE_FLAG == 0 || mmsOrderBill.ACTIVE_FLAG == null)
            {
                mmsOrderBill.SEQ_NO = min;
                mmsOrderBill.NEW_FLAG = 1;
                int OnlyUpdateBillI = _bllMaterialBillDesign.OnlyUpdateBill(mmsOrderBill);
            }
            else if (mmsOrderBill.ACTIVE_FLAG == 1 && mmsOrderBill.NEW_FLAG == -1)
            {
                mmsOrderBill.SEQ_NO = min;
                mmsOrderBill.NEW_FLAG = 0;
                int OnlyUpdateBillI = _bllMaterialBillDesign.OnlyUpdateBill(mmsOrderBill);
            }
        }
        /// <summary>
        /// Adds the current material under its parent for this order, sends the returned P_ID
        /// through Active so the row appears in the selection, then reloads the grid. The client
        /// must set the hidden CurrentMaterialID and ParentMaterialID before calling this.
        /// </summary>
        [DirectMethod]
        public void RefreshBill()
        {
            string PID = _bllMaterialBillDesign.AddMaterialBillDesign(RootMaterialID.Value.ToString(), ParentMaterialID.Value.ToString(), CurrentMaterialID.Value.ToString(), hdOrderId.Value.ToString());
            Active(PID);
            gpnlSelect.GetStore().Reload();
        }
        /// <summary>
        /// Takes the selected grid rows as JSON, each with at least a P_ID key, and takes them out
        /// of the selection without deleting any record.
        /// </summary>
        [DirectMethod]
        public void NewCancel(string Values)
        {
            int i = 1;
            Dictionary<string, string>[] listValues = JSON.Deserialize<Dictionary<string, string>[]>(Values);
            // An empty selection returns before the grid reload.
            if (listValues.Count() == 0) return;
            foreach (var records in listValues)
            {
                MMS_ORDER_BILL mmsOrderBill = _bllMaterialBillDesign.GetMaterialBillDesign(records["P_ID"]);
                //删除已选择的物料
                if (mmsOrderBill.ACTIVE_FLAG == i)
                {
                    // Active rows are flagged as cancelled, which the gpnlSelect_ReadData filter
                    // hides. SEQ_NO is reset to the field min, -1000, and not to a computed next
                    // value.
                    mmsOrderBill.NEW_FLAG = -1;
                    mmsOrderBill.SEQ_NO = min;
                    int OnlyUpdateBillI = _bllMaterialBillDesign.OnlyUpdateBill(mmsOrderBill);
                }
                //删除新添加的物料
                else if ((mmsOrderBill.ACTIVE_FLAG == 0 || mmsOrderBill.ACTIVE_FLAG == null) && mmsOrderBill.NEW_FLAG == 1)
                {
                    // Inactive new rows go back to NEW_FLAG 0, which the filter also hides. Rows
                    // in any other state are skipped without a message.
                    mmsOrderBill.NEW_FLAG = 0;
                    mmsOrderBill.SEQ_NO = min;
                    int OnlyUpdateBillI = _bllMaterialBillDesign.OnlyUpdateBill(mmsOrderBill);
                }

            }

            gpnlSelect.GetStore().Reload();
        }
        /// <summary>
        /// Inserts an inactive new duplicate of each selected row, numbered just after the highest
        /// selected sequence so the copies sort after the originals.
        /// </summary>
        [DirectMethod]
        public void NewCopy(string Values)
        {
            Dictionary<string, string>[] listValues = JSON.Deserialize<Dictionary<string, string>[]>(Values);
            if (listValues.Count() == 0) return;
            // Starts at min and raises it to the highest selected stored SEQ_NO. Grid values are
            // display values, so each one is converted back with + min - 1; for example, rows
            // shown as 3 and 5 give stored -998 and -996, so seqNo becomes -996.
            decimal seqNo = min;
            foreach (var item in listValues)
            {
                decimal temp = (decimal.Parse(item["SEQ_NO"]) + min - 1);
                if (temp > seqNo) seqNo = temp;
            }

            // Each copy gets a distinct SEQ_NO 0.001 above the previous one. Continuing the
            // example, the copies get -995.999 and -995.998, in the order the rows were sent.
            foreach (var item in listValues)
            {
                //序号必须有差异性
                seqNo = seqNo + decimal.Parse("0.001");
                // The record is reloaded by P_ID, so the posted rows supply only P_ID and SEQ_NO
                // and their other fields are ignored.
                MMS_ORDER_BILL mmsOrderBill = _bllMaterialBillDesign.GetMaterialBillDesign(item["P_ID"]);
                mmsOrderBill.SEQ_NO = seqNo;
                mmsOrderBill.PURCHASE_NUM = null;
                mmsOrderBill.INVENTORY_STATUS = null;
                mmsOrderBill.BILL_CONFIRM_FLAG = 0;
                mmsOrderBill.ACTIVE_FLAG = 0;
                mmsOrderBill.NEW_FLAG = 1;
                _bllMaterialBillDesign.AddMaterialBillDesign(mmsOrderBill);
            }
            gpnlSelect.GetStore().Reload();
        }
        /// <summary>
        /// Lets client script reload the selection grid without any other change.
        /// </summary>
        [DirectMethod]
        public void refreshSelect()
        {
            gpnlSelect.GetStore().Reload();
        }

        #region btnSubmitDesignEvent
        protected void btnSubmitDesign_Event(object sender, Ext.Net.DirectEventArgs e)
        {
        }

        /// <summary>
        /// Starts the bill confirmation workflow for the order row matching hdOrderId, using that
        /// row's material, batch and name and passing AllUsers through unchanged. The order is read
        /// again from the query string, so a row is handled only if it belongs to that order.
        /// </summary>
        [DirectMethod]
        public void SubmitDesign1(string AllUsers)
        {
            DataTable dtOrder = _bllManufacture.GetOrderInfoById(Request.QueryString["OrderId"]);
            foreach (DataRow row in dtOrder.Rows)
            {
                if (row["P_ID"].ToString() == this.hdOrderId.Value.ToString())
                {
                    _bllManufacture.StartBillConfirmProcess(Request.QueryString["OrderId"], row["P_ID"].ToString(), row["MATERIAL_ID"].ToString(), row["BATCH_CODE"].ToString(), row["MATERIAL_NAME"].ToString(), AllUsers);
                    // The design flags change only after the workflow start call returns. When no
                    // row matches hdOrderId the loop does nothing, and the grid reload and message
                    // below still run.
                    _bllMaterialBillDesign.ActiveAndNotActiveBillDesign(row["P_ID"].ToString());
                }
            }
            gpnlProcess.GetStore().Reload();
            ShowMsgHelper.ShowMessageBoxAlert("提示", "提交成功");
        }

        /// <summary>
        /// Starts the confirmation workflow for the given record GUID. A non-empty Message in the
        /// result is shown and ends the method before the design flags change or the grid reloads.
        /// </summary>
        [DirectMethod]
        public void SubmitDesign2(string recordguid, string AllUsers)
        {
            WfExecutedResult state = _bllBillConfirmProcess.StartBillConfirmProcess(recordguid, null, null, string.Empty, AllUsers);
            if (!string.IsNullOrEmpty(state.Message))
            {
                ShowMsgHelper.ShowMessageBoxAlert("提示", state.Message);
                return;
            }

            // Runs only after a start that returned an empty message, and uses the order row id
            // from hdOrderId rather than recordguid.
            _bllMaterialBillDesign.ActiveAndNotActiveBillDesign(this.hdOrderId.Value.ToString());

            gpnlProcess.GetStore().Reload();
            ShowMsgHelper.ShowMessageBoxAlert("提示", "提交成功");
        }
        #endregion
        /// <summary>
        /// Saves the design for the given root material and order, reloads both grids, then
        /// rebuilds the tree root and returns it as JSON for the client to load. The parameter
        /// RootMaterialID hides the hidden field of the same name, so the argument is used, not the
        /// field.
        /// </summary>
        [DirectMethod]
        public string RefreshMenu(string OrderID, string RootMaterialID)
        {
            int mark = _bllMaterialBillDesign.SaveMaterialBillDesign(RootMaterialID, OrderID);
            gpnlSelect.GetStore().Reload();
            gpnlProcess.GetStore().Reload();
            NodeCollection nodes = InitTree(tpnl.Root, RootMaterialID, OrderID);
            return nodes.ToJson();
        }

        /// <summary>
        /// 初始化节点树
        /// </summary>
        public NodeCollection InitTree(NodeCollection nodes, string MaterialID, string OrderID)
        {
            // Builds only the root and its direct children; deeper levels load later through
            // NodeLoad. The bill list is loaded without an order id and kept in the source field,
            // so CreateTree reuses it within the same request.
            int i = 1;
            bllMaterialProduce bllMaterialProduce = new bllMaterialProduce(MaterialID, false, null, "不计算");
            source = bllMaterialProduce.MaterialBillList;

            if (nodes == null)
                nodes = new NodeCollection();
            //获取根节点
            BomMaterialBill BomMaterialBillRoot = source.Where(x => string.IsNullOrEmpty(x.PARENT_ID)).FirstOrDefault();
            // The root is the first row whose PARENT_ID is null or empty.
            Ext.Net.Node NodeRoot = new Node();
            // Node ids join MATERIAL_ID and a new GUID with a fixed separator character. The GUID
            // keeps ids unique when a material occurs more than once, and NodeLoad splits on the
            // same character to get MATERIAL_ID back, so CreateTree and NodeLoad must use the same
            // separator.
            NodeRoot.NodeID = BomMaterialBillRoot.MATERIAL_ID + "叒" + Guid.NewGuid().ToString();  //所有节点键值数据用
            NodeRoot.Text = BomMaterialBillRoot.MATERIAL_ID + "(" + BomMaterialBillRoot.MATERIAL_NAME + ")";
            // A node is checked only when ACTIVE_FLAG is exactly 1; 0 and null both leave it
            // unchecked.
            if (BomMaterialBillRoot.ACTIVE_FLAG == i) NodeRoot.Checked = true;
            else NodeRoot.Checked = false;
            NodeRoot.Expanded = true;
            NodeRoot.Icon = Icon.ApplicationViewTile;
            // Row fields reach the client as node attributes. Numeric fields are converted with
            // ToString, which gives an empty string for a null nullable value. CreateTree sends
            // the same list, so the two must change together.
            NodeRoot.CustomAttributes.Add(new ConfigItem() { Name = "MATERIAL_ID", Value = BomMaterialBillRoot.MATERIAL_ID, Mode = ParameterMode.Value });
            NodeRoot.CustomAttributes.Add(new ConfigItem() { Name = "P_ID", Value = BomMaterialBillRoot.P_ID, Mode = ParameterMode.Value });
            NodeRoot.CustomAttributes.Add(new ConfigItem() { Name = "ORDER_ID", Value = BomMaterialBillRoot.ORDER_ID, Mode = ParameterMode.Value });
            NodeRoot.CustomAttributes.Add(new ConfigItem() { Name = "PARENT_ID", Value = BomMaterialBillRoot.PARENT_ID, Mode = ParameterMode.Value });
            NodeRoot.CustomAttributes.Add(new ConfigItem() { Name = "PARENT_MATERIAL_ID", Value = BomMaterialBillRoot.PARENT_MATERIAL_ID, Mode = ParameterMode.Value });
            NodeRoot.CustomAttributes.Add(new ConfigItem() { Name = "MATERIAL_NAME", Value = BomMaterialBillRoot.MATERIAL_NAME, Mode = ParameterMode.Value });
            NodeRoot.CustomAttributes.Add(new ConfigItem() { Name = "SECTION_ID", Value = BomMaterialBillRoot.SectionID, Mode = ParameterMode.Value });
            NodeRoot.CustomAttributes.Add(new ConfigItem() { Name = "SECTION_NAME", Value = BomMaterialBillRoot.SectionName, Mode = ParameterMode.Value });

            NodeRoot.CustomAttributes.Add(new ConfigItem() { Name = "SPEC_DSCR", Value = BomMaterialBillRoot.SPEC_DSCR, Mode = ParameterMode.Value });
            NodeRoot.CustomAttributes.Add(new ConfigItem() { Name = "TEXTURE_DSCR", Value = BomMaterialBillRoot.TEXTURE_DSCR, Mode = ParameterMode.Value });
            NodeRoot.CustomAttributes.Add(new ConfigItem() { Name = "FIGURE_NUMBER", Value = BomMaterialBillRoot.FIGURE_NUMBER, Mode = ParameterMode.Value });
            NodeRoot.CustomAttributes.Add(new ConfigItem() { Name = "MATERIAL_NUM", Value = BomMaterialBillRoot.MATERIAL_NUM.ToString(), Mode = ParameterMode.Value });
            NodeRoot.CustomAttributes.Add(new ConfigItem() { Name = "Amount", Value = BomMaterialBillRoot.Amount.ToString(), Mode = ParameterMode.Value });
            NodeRoot.CustomAttributes.Add(new ConfigItem() { Name = "ATTACHMENT_NUM", Value = BomMaterialBillRoot.ATTACHMENT_NUM.ToString(), Mode = ParameterMode.Value });
            NodeRoot.CustomAttributes.Add(new ConfigItem() { Name = "PURCHASE_NUM", Value = BomMaterialBillRoot.PURCHASE_NUM.ToString(), Mode = ParameterMode.Value });
            NodeRoot.CustomAttributes.Add(new ConfigItem() { Name = "UNIT", Value = BomMaterialBillRoot.UNIT, Mode = ParameterMode.Value });
            NodeRoot.CustomAttributes.Add(new ConfigItem() { Name = "SEQ_NO", Value = BomMaterialBillRoot.SEQ_NO.ToString(), Mode = ParameterMode.Value });
            NodeRoot.CustomAttributes.Add(new ConfigItem() { Name = "INVENTORY_STATUS", Value = BomMaterialBillRoot.INVENTORY_STATUS, Mode = ParameterMode.Value });
            NodeRoot.CustomAttributes.Add(new ConfigItem() { Name = "BILL_CONFIRM_FLAG", Value = BomMaterialBillRoot.BILL_CONFIRM_FLAG.ToString(), Mode = ParameterMode.Value });
            NodeRoot.CustomAttributes.Add(new ConfigItem() { Name = "REMARK", Value = BomMaterialBillRoot.REMARK, Mode = ParameterMode.Value });
            NodeRoot.CustomAttributes.Add(new ConfigItem() { Name = "INSTOCK_FLAG", Value = BomMaterialBillRoot.INSTOCK_FLAG.ToString(), Mode = ParameterMode.Value });

            // The collection passed in, normally tpnl.Root, is cleared first, so a repeated call
            // replaces the tree instead of adding a second root.
            nodes.Clear();
            nodes.Add(NodeRoot);
            //从第一层节点开始生成子节点
            CreateTree(NodeRoot, BomMaterialBillRoot.MATERIAL_ID, 0);
            return nodes;
        }

        /// <summary>
        /// 生成树层级
        /// </summary>
        private void CreateTree(Ext.Net.Node root, string rootValue, int intDepth, NodeLoadEventArgs e = null)
        {
            // Adds one level of children of material rootValue, either to root.Children or, during
            // a NodeLoad, to e.Nodes. A new page object serves each request, so source is set only
            // if InitTree or btnAddSection_Event ran earlier in the same request. Otherwise, as on
            // a NodeLoad, the list is loaded again for RootMaterialID with no order id.
            int i = 1;
            if (source == null)
            {
                bllMaterialProduce bllMaterialProduce = new bllMaterialProduce(RootMaterialID.Value.ToString(), false, null, "不计算");
                source = bllMaterialProduce.MaterialBillList;
            }
            intDepth++;

            // Children are linked by PARENT_ID equal to the parent's MATERIAL_ID, not its P_ID,
            // and duplicates are removed with BomMaterialBillComparer.
            List<BomMaterialBill> RootTree = source.Where(x => x.PARENT_ID == rootValue).Distinct(new BomMaterialBillComparer()).ToList();
            foreach (BomMaterialBill item in RootTree)
            {
                Ext.Net.Node NodeTemp = new Node();
                NodeTemp.NodeID = item.MATERIAL_ID + "叒" + Guid.NewGuid().ToString(); //所有节点键值数据用
                // Child nodes show only MATERIAL_NAME, while the root also shows MATERIAL_ID.
                NodeTemp.Text = item.MATERIAL_NAME;
                if (item.ACTIVE_FLAG == i) NodeTemp.Checked = true;
                else NodeTemp.Checked = false;
                NodeTemp.CustomAttributes.Add(new ConfigItem() { Name = "MATERIAL_ID", Value = item.MATERIAL_ID, Mode = ParameterMode.Value });
                NodeTemp.CustomAttributes.Add(new ConfigItem() { Name = "P_ID", Value = item.P_ID, Mode = ParameterMode.Value });
                NodeTemp.CustomAttributes.Add(new ConfigItem() { Name = "ORDER_ID", Value = item.ORDER_ID, Mode = ParameterMode.Value });
                NodeTemp.CustomAttributes.Add(new ConfigItem() { Name = "PARENT_ID", Value = item.PARENT_ID, Mode = ParameterMode.Value });
                NodeTemp.CustomAttributes.Add(new ConfigItem() { Name = "PARENT_MATERIAL_ID", Value = item.PARENT_MATERIAL_ID, Mode = ParameterMode.Value });
                NodeTemp.CustomAttributes.Add(new ConfigItem() { Name = "MATERIAL_NAME", Value = item.MATERIAL_NAME, Mode = ParameterMode.Value });
                NodeTemp.CustomAttributes.Add(new ConfigItem() { Name = "SECTION_ID", Value = item.SectionID, Mode = ParameterMode.Value });
                NodeTemp.CustomAttributes.Add(new ConfigItem() { Name = "SECTION_NAME", Value = item.SectionName, Mode = ParameterMode.Value });

                NodeTemp.CustomAttributes.Add(new ConfigItem() { Name = "SPEC_DSCR", Value = item.SPEC_DSCR, Mode = ParameterMode.Value });
                NodeTemp.CustomAttributes.Add(new ConfigItem() { Name = "TEXTURE_DSCR", Value = item.TEXTURE_DSCR, Mode = ParameterMode.Value });
                NodeTemp.CustomAttributes.Add(new ConfigItem() { Name = "FIGURE_NUMBER", Value = item.FIGURE_NUMBER, Mode = ParameterMode.Value });
                NodeTemp.CustomAttributes.Add(new ConfigItem() { Name = "MATERIAL_NUM", Value = item.MATERIAL_NUM.ToString(), Mode = ParameterMode.Value });
                NodeTemp.CustomAttributes.Add(new ConfigItem() { Name = "Amount", Value = item.Amount.ToString(), Mode = ParameterMode.Value });
                NodeTemp.CustomAttributes.Add(new ConfigItem() { Name = "ATTACHMENT_NUM", Value = item.ATTACHMENT_NUM.ToString(), Mode = ParameterMode.Value });
                NodeTemp.CustomAttributes.Add(new ConfigItem() { Name = "PURCHASE_NUM", Value = item.PURCHASE_NUM.ToString(), Mode = ParameterMode.Value });
                NodeTemp.CustomAttributes.Add(new ConfigItem() { Name = "UNIT", Value = item.UNIT, Mode = ParameterMode.Value });
                NodeTemp.CustomAttributes.Add(new ConfigItem() { Name = "SEQ_NO", Value = item.SEQ_NO.ToString(), Mode = ParameterMode.Value });
                NodeTemp.CustomAttributes.Add(new ConfigItem() { Name = "INVENTORY_STATUS", Value = item.INVENTORY_STATUS, Mode = ParameterMode.Value });
                NodeTemp.CustomAttributes.Add(new ConfigItem() { Name = "BILL_CONFIRM_FLAG", Value = item.BILL_CONFIRM_FLAG.ToString(), Mode = ParameterMode.Value });
                NodeTemp.CustomAttributes.Add(new ConfigItem() { Name = "REMARK", Value = item.REMARK, Mode = ParameterMode.Value });
                NodeTemp.CustomAttributes.Add(new ConfigItem() { Name = "INSTOCK_FLAG", Value = item.INSTOCK_FLAG.ToString(), Mode = ParameterMode.Value });

                // Outside a NodeLoad the node is attached to the given parent node. During a
                // NodeLoad root is null, and nodes go into the event's result instead.
                if (e == null) root.Children.Add(NodeTemp);
                else e.Nodes.Add(NodeTemp);

                // Looks one level further only to set the icon and leaf flag; grandchildren are
                // not added here. Non-leaf nodes stay collapsed, so the tree asks for their
                // children through NodeLoad when they are expanded.
                List<BomMaterialBill> ChildrenBomMaterialBill = source.Where(y => y.PARENT_ID == item.MATERIAL_ID).Distinct(new BomMaterialBillComparer()).ToList();
                if (ChildrenBomMaterialBill.Count == 0)
                {
                    NodeTemp.Icon = Icon.PackageGreen;
                    NodeTemp.Leaf = true;
                }
                else
                {
                    NodeTemp.Icon = Icon.ApplicationViewTile;
                    NodeTemp.Leaf = false;

                    NodeTemp.Expanded = false;
                }
            }
        }

        /// <summary>
        /// Handles expansion of a lazily loaded node. Only ids built by InitTree or CreateTree
        /// contain the separator, and for them the part before it is the MATERIAL_ID whose children
        /// are loaded. Any other id shows a prompt to choose a product first.
        /// </summary>
        protected void NodeLoad(object sender, NodeLoadEventArgs e)
        {
            if (e.NodeID.IndexOf('叒') != -1)  //所有节点键值数据用
            {
                CreateTree(null, e.NodeID.Split('叒')[0], 0, e);
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlert("提示", "请先选择需要设计的产品!");
                return;
            }
        }

        /// <summary>
        /// Inserts a copy of the bill row in CurrentMaterialID_PID beside it, with the same parent,
        /// order, material and SEQ_NO, an empty P_ID, no attachments and ACTIVE_FLAG 0, then asks
        /// the client to refresh the tree. Fields not assigned here keep the new object's defaults.
        /// </summary>
        [DirectMethod]
        public void Copy()
        {
            string PID = this.CurrentMaterialID_PID.Value.ToString();
            MMS_ORDER_BILL mmsOrderBill = _bllMaterialBillDesign.GetMaterialBillDesign(PID);

            MMS_ORDER_BILL mmsOrderBillTemp = null;
            mmsOrderBillTemp = new MMS_ORDER_BILL();
            mmsOrderBillTemp.P_ID = "";
            mmsOrderBillTemp.PARENT_MATERIAL_ID = mmsOrderBill.PARENT_MATERIAL_ID;
            mmsOrderBillTemp.ORDER_ID = mmsOrderBill.ORDER_ID;
            mmsOrderBillTemp.PARENT_ID = mmsOrderBill.PARENT_ID;
            mmsOrderBillTemp.MATERIAL_ID = mmsOrderBill.MATERIAL_ID;
            mmsOrderBillTemp.MATERIAL_NAME = mmsOrderBill.MATERIAL_NAME;
            mmsOrderBillTemp.SPEC_DSCR = mmsOrderBill.SPEC_DSCR;
            mmsOrderBillTemp.TEXTURE_DSCR = mmsOrderBill.TEXTURE_DSCR;
            mmsOrderBillTemp.MATERIAL_NUM = mmsOrderBill.MATERIAL_NUM;
            mmsOrderBillTemp.ATTACHMENT_NUM = 0;
            mmsOrderBillTemp.UNIT = mmsOrderBill.UNIT;
            mmsOrderBillTemp.REMARK = mmsOrderBill.REMARK;
            mmsOrderBillTemp.INSTOCK_FLAG = mmsOrderBill.INSTOCK_FLAG;
            mmsOrderBillTemp.SEQ_NO = mmsOrderBill.SEQ_NO;
            mmsOrderBillTemp.ACTIVE_FLAG = 0;
            mmsOrderBillTemp.HEIRARCHY_TYPE = mmsOrderBill.HEIRARCHY_TYPE;
            _bllMaterialBillDesign.AddMaterialBillDesign(mmsOrderBillTemp);
            X.AddScript("btnrefreshTree()");
        }

        //显示查找窗口

        protected void btnAddMaterial_Event(object sender, Ext.Net.DirectEventArgs e)
        {
            // Opens the material search window in mode 1, in which TextureItems and SpecItems
            // offer all materials. Without a current material only a prompt is shown.
            string P_MATERIAL_ID = this.CurrentMaterialID.Value.ToString();
            if (!string.IsNullOrEmpty(P_MATERIAL_ID))
            {
                this.FindType.Value = "1";
                FindWin.Show();
                FindWin.Title = "上级物料为：" + P_MATERIAL_ID;
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "请选择物料！");
            }
        }

        protected void btnFindMaterial_Event(object sender, Ext.Net.DirectEventArgs e)
        {
            string P_MATERIAL_ID = this.CurrentMaterialID.Value.ToString();
            if(!string.IsNullOrEmpty(P_MATERIAL_ID))
            {
                // Mode 2 limits TextureItems and SpecItems to materials whose PARENT_MATERIAL_ID
                // is the current material.
                this.FindType.Value = "2";
                FindWin.Show();
                FindWin.Title = "上级物料为：" + P_MATERIAL_ID;
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "请选择物料！");
            }
        }
        /// <summary>
        /// Deletes the current bill row by P_ID for the order in the query string, then asks the
        /// client to refresh the tree.
        /// </summary>
        [DirectMethod]
        public void DeleteMaterial()
        {
            string PID = this.CurrentMaterialID_PID.Value.ToString();
            _bllMaterialBillDesign.DeleteMaterialBillDesign(PID, Request.QueryString["OrderId"]);
            X.AddScript("btnrefreshTree()");
        }

        /// <summary>
        /// Adds the material typed in wucMaterialBill under the current tree material and brings
        /// the new row into the selection through Active. If the typed id equals the root material,
        /// rootid is filled and nothing is added; in both cases the window is hidden and the tree
        /// refreshed.
        /// </summary>
        protected void btnFindSave_Event(object sender, Ext.Net.DirectEventArgs e)
        {
            string rootid = "";
            if (this.wucMaterialBill.Text == this.RootMaterialID.Value.ToString())
                rootid = this.RootMaterialID.Value.ToString();

            if (string.IsNullOrEmpty(rootid))
            {
                // This overload takes, in order, the new material, the parent material, the order
                // row id, the parent row's P_ID and the root material.
                string pid = _bllMaterialBillDesign.AddMaterialBillDesign(this.wucMaterialBill.Text, this.CurrentMaterialID.Value.ToString(),
                     this.hdOrderId.Value.ToString(), this.CurrentMaterialID_PID.Value.ToString(), this.RootMaterialID.Value.ToString());
                Active(pid);
            }
            FindWin.Hide();
            X.AddScript("btnrefreshTree()");
        }
        /// <summary>
        /// Works like btnFindSave_Event, except that the parent is the order's design root from
        /// GetMaterialBillDesignRoot rather than the current tree node, so the material is added at
        /// the top level.
        /// </summary>
        [DirectMethod]
        public void btnFindSave_Event2()
        {
            string rootid = "";
            if (this.wucMaterialBill.Text == this.RootMaterialID.Value.ToString()) rootid = this.RootMaterialID.Value.ToString();
            if (string.IsNullOrEmpty(rootid))
            {
                BomMaterialBill root = _bllMaterialBillDesign.GetMaterialBillDesignRoot(hdOrderId.Value.ToString());
                string pid = _bllMaterialBillDesign.AddMaterialBillDesign(this.wucMaterialBill.Text,
                   root.MATERIAL_ID, this.hdOrderId.Value.ToString(), root.P_ID, root.MATERIAL_ID);
                Active(pid);
            }
            FindWin.Hide();
            X.AddScript("btnrefreshTree()");
        }
        #region TextureItems接口
        /// <summary>
        /// 获取材质筛选菜单项
        /// </summary>
        [DirectMethod]
        public string TextureItems(Dictionary<string, string> parameters)
        {
            // Builds the check items of the texture filter menu from the materials chosen by
            // FindType: all of them for 1, the children of the current material for 2, and none
            // for any other value. The call waits 1.5 seconds before querying.
            Thread.Sleep(1500);
            List<BOM_MATERIAL> source = new List<BOM_MATERIAL>();
            if (this.FindType.Value.ToString() == "1")
                source = _bllMaterial.GetMaterialList();
            else if (this.FindType.Value.ToString() == "2")
                source = _bllMaterial.GetMaterialList().Where(x => x.PARENT_MATERIAL_ID == CurrentMaterialID.Value.ToString()).ToList();
            // Materials are reduced with BomMaterialTextureComparer, and then one item is created
            // per remaining material, with TEXTURE_DSCR as its text.
            source = source.Distinct(new BomMaterialTextureComparer()).ToList();
            List<CheckMenuItem> items = new List<CheckMenuItem>();

            foreach (var model in source)
            {
                items.Add(new CheckMenuItem
                {
                    Text = model.TEXTURE_DSCR
                });
            }

            // The items are returned as Ext.Net component config for the client menu loader.
            string config = ComponentLoader.ToConfig(items);

            return config;
        }
        #endregion

        #region SpecItems接口
        /// <summary>
        /// 获取规格筛选菜单项
        /// </summary>
        [DirectMethod]
        public string SpecItems(Dictionary<string, string> parameters)
        {
            // Works like TextureItems, but reduces the list with BomMaterialSpecComparer and
            // labels the items with SPEC_DSCR.
            Thread.Sleep(1500);
            List<BOM_MATERIAL> source = new List<BOM_MATERIAL>();
            if (this.FindType.Value.ToString() == "1") 
                source = _bllMaterial.GetMaterialList();
            else if (this.FindType.Value.ToString() == "2") 
                source = _bllMaterial.GetMaterialList().Where(x => x.PARENT_MATERIAL_ID == CurrentMaterialID.Value.ToString()).ToList();
            source = source.Distinct(new BomMaterialSpecComparer()).ToList();
            List<CheckMenuItem> items = new List<CheckMenuItem>();

            foreach (var model in source)
            {
                items.Add(new CheckMenuItem
                {
                    Text = model.SPEC_DSCR
                });
            }

            string config = ComponentLoader.ToConfig(items);

            return config;
        }
        #endregion

        #region 工段层级
        //添加工段节点
        protected void btnAddProcess_Event(object sender, Ext.Net.DirectEventArgs e)
        {
            // Opens the section picker titled with the current material. Unlike the other window
            // buttons, it does not check that a material is selected.
            string P_MATERIAL_ID = this.CurrentMaterialID.Value.ToString();
            SectionAddWin.Show();  //这题电窗口显示出来
            SectionAddWin.Title = "物料为：" + P_MATERIAL_ID;
        }
        //添加工段节点
        protected void btnAddSection_Event(object sender, Ext.Net.DirectEventArgs e)
        {
            // Requires a section in SectionSelect, then finds the current bill row by P_ID in the
            // order's bill list and records a process for it with the chosen SECTION_ID.
            if (string.IsNullOrEmpty(this.SectionSelect.Value.ToString()))
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("对不起", "请选择工段！");
                return;
            }
            else
            {
                //订单ID
                string ORDER_ID = this.hdOrderId.Value.ToString();
                //添加选取时候需要返回根节点查询出所有数据
                string rootid = this.RootMaterialID.Value.ToString();
                string CurrentMaterialID = this.CurrentMaterialID.Value.ToString();
                string PID = CurrentMaterialID_PID.Value.ToString();
                // The list is loaded with the order id and a null fourth argument, so the row is
                // looked up among the order's rows. A P_ID not found there shows a prompt and
                // nothing is saved.
                bllMaterialProduce bllMaterialProduce = new bllMaterialProduce(rootid, false, ORDER_ID, null);
                source = bllMaterialProduce.MaterialBillList;
                BomMaterialBill SelectMaterialBill = source.Where(x => x.P_ID == PID).FirstOrDefault();
                if (SelectMaterialBill == null)
                {
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "请选择物料！");
                    return;
                }

                // Only SectionID is changed on the loaded row before it is passed to
                // AddMmsOrderProcess as a one-item list.
                SelectMaterialBill.SectionID = this.SectionSelect.Value.ToString();
                List<BomMaterialBill> ListselectBillX = new List<BomMaterialBill>();
                ListselectBillX.Add(SelectMaterialBill);
                _bllMaterialBillDesign.AddMmsOrderProcess(ListselectBillX, ORDER_ID);
                // Reopens the section window so the new process appears in its grid.
                btnSetSection_Event(sender, e);
            }
        }
        //展示工段信息
        protected void btnSetSection_Event(object sender, Ext.Net.DirectEventArgs e)
        {
            // Fills the section grid with the processes of the current bill row for this order and
            // shows the window. sender and e are not used, so DeleteProcess and SaveNodeSection
            // call it with nulls.
            string P_MATERIAL_ID = this.CurrentMaterialID.Value.ToString();
            string CurrentMaterialID_PID = this.CurrentMaterialID_PID.Value.ToString();
            if (!string.IsNullOrEmpty(CurrentMaterialID_PID))
            {
                Store store = this.gpnlSection.GetStore();
                store.DataSource = _bllMaterialBillDesign.GetMmsOrderProcess(this.hdOrderId.Value.ToString(), null, CurrentMaterialID_PID);
                store.DataBind();
                SectionWin.Show();
                SectionWin.Title = "物料为：" + P_MATERIAL_ID;
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "请选择物料！");
            }
        }

        /// <summary>
        /// Deletes each process row posted as JSON, by its P_ID, then refreshes the section window.
        /// An empty list returns without refreshing.
        /// </summary>
        [DirectMethod]
        public void DeleteProcess(string Values)
        {
            Dictionary<string, string>[] listValues = JSON.Deserialize<Dictionary<string, string>[]>(Values);
            if (listValues.Count() == 0) return;
            foreach (var records in listValues)
            {
                _bllMaterialBillDesign.DeleteMmsOrderProcessDesign(records["P_ID"]);
            }
            btnSetSection_Event(null, null);
        }
        #endregion
        #region 修改工段属性事件
        /// <summary>
        /// Saves edited tree-node fields for bill row P_ID, and only these fields are set on the
        /// object passed to UpdateBill. MATERIAL_NUM and SEQ_NO go through double.Parse and
        /// decimal.Parse, which throw on text that is not a number, and SEQ_NO is stored as given,
        /// without the grid display offset.
        /// </summary>
        [DirectMethod]
        public void SaveNode(string P_ID, string MATERIAL_NAME, string SPEC_DSCR, string TEXTURE_DSCR, string FIGURE_NUMBER,
          string MATERIAL_NUM, string UNIT, string SEQ_NO, string REMARK)
        {
            int UpdateBillI = _bllMaterialBillDesign.UpdateBill(new MMS_ORDER_BILL
            {
                P_ID = P_ID,
                MATERIAL_NAME = MATERIAL_NAME,
                SPEC_DSCR = SPEC_DSCR,
                TEXTURE_DSCR = TEXTURE_DSCR,
                FIGURE_NUMBER = FIGURE_NUMBER,
                MATERIAL_NUM = double.Parse(MATERIAL_NUM),
                UNIT = UNIT,
                SEQ_NO = decimal.Parse(SEQ_NO),
                REMARK = REMARK
            });

            // Success means an update count of exactly 1; any other count shows a save failure
            // message.
            if (UpdateBillI == 1)
            {
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("对不起", "保存失败！");
            }
        }

        /// <summary>
        /// Saves an edited process row, with SEQ_NO, HOUR and HOUR_COST parsed by decimal.Parse.
        /// The section window is refreshed only when exactly one row was updated.
        /// </summary>
        [DirectMethod]
        public void SaveNodeSection(string P_ID, string SEQ_NO, string SECTION_NAME, string PROCESS_NAME, string HOUR,
         string HOUR_COST, string REMARK)
        {
            int UpdateProcessI = _bllMaterialBillDesign.UpdateProcess(new MMS_ORDER_PROCESS
            {
                P_ID = P_ID,
                SEQ_NO = decimal.Parse(SEQ_NO),
                SECTION_NAME = SECTION_NAME,
                PROCESS_NAME = PROCESS_NAME,
                HOUR = decimal.Parse(HOUR),
                HOUR_COST = decimal.Parse(HOUR_COST),
                REMARK = REMARK
            });

            if (UpdateProcessI == 1)
            { btnSetSection_Event(null, null); }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("对不起", "保存失败！");
            }
        }
        #endregion
        #region 行编辑事件
        //data是参数行
        [DirectMethod(Namespace = "CompanyX")]
        public void Edit(string id, string field, string oldValue, string newValue, object Data)
        {
            // Called from the selection grid's row editor under its own direct-method namespace,
            // with the whole edited row as JSON in Data. Only Data is used to build the record.
            int i = 1;
            MMS_ORDER_BILL mMS_ORDER_BILL = JSON.Deserialize<MMS_ORDER_BILL>(Data.ToString());
            // Converts the displayed sequence back to the stored one by adding min - 1, the
            // reverse of gpnlSelect_ReadData, so a shown 1 becomes -1000 and a shown 2 becomes
            // -999.
            mMS_ORDER_BILL.SEQ_NO = mMS_ORDER_BILL.SEQ_NO + min - i;
            if (_bllMaterialBillDesign.UpdateBill(mMS_ORDER_BILL) == 1)
            { }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("对不起", "保存失败！");
            }
        }
        /// <summary>
        /// Same flow for the section grid, except that SEQ_NO is saved as edited, with no offset.
        /// </summary>
        [DirectMethod(Namespace = "CompanyX")]
        public void EditSection(string id, string field, string oldValue, string newValue, object Data)
        {
            MMS_ORDER_PROCESS mMS_ORDER_PROCESS = JSON.Deserialize<MMS_ORDER_PROCESS>(Data.ToString());
            if (_bllMaterialBillDesign.UpdateProcess(mMS_ORDER_PROCESS) == 1)
            { }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("对不起", "保存失败！");
            }
        }
        #endregion
    }
}
