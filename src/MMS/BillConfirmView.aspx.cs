/*
 * Builds the purchase summary shown in the sreOrder grid for one bill-confirm workflow instance.
 * The ProcessInstanceID query value leads to a design id, and the design id leads to the orders of
 * that design batch. For each order, the active confirmed bill lines are scaled by the order
 * quantity. The results are merged by material id into one BomMaterialAppoint list. Page_Load
 * binds this list on the first request, and sreOrder_ReadData rebinds it on store reads only when
 * IsRedirect is in the query string.
 */
using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.MMS;
using ALSAREL.Core.Bussiness.WFS;
using ALSAREL.Core.Model;
using Ext.Net;
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;

namespace ALSAREL.Site.MMS
{
    public partial class BillConfirmView : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                var processInstanceId = Request.QueryString["ProcessInstanceID"];
                // Without a process instance the grid is left unbound, because
                // GetMaterialInventory would fail on a missing value.
                if (processInstanceId == null) return;
                sreOrder.DataSource = GetMaterialInventory();
                sreOrder.DataBind();
            }
        }

        protected List<BomMaterialAppoint> GetMaterialInventory()
        {
            // int.Parse throws on a non-numeric value, and Page_Load only guards against the value
            // being absent.
            var processInstanceID = int.Parse(Request.QueryString["ProcessInstanceID"]);
            var _bllBillConfirmProcess = new bllBillConfirmProcess();
            // The RECORDGUID of the process record is used as the design id that selects the order
            // batch.
            string designId = _bllBillConfirmProcess.BillConfirmProcess(processInstanceID).RECORDGUID;
            bllManufacture _bllManufacture = new bllManufacture();
            DataTable dtOrder = _bllManufacture.GetOrderInfoByDesignBatch(designId);
            List<BomMaterialAppoint> lstAll = new List<BomMaterialAppoint>();

            foreach (DataRow dr in dtOrder.Rows)
            {
                bllMaterialProduce _bllMaterialProduce = new bllMaterialProduce(dr["BILL_ID"].ToString(), true, true);
                // Only bill lines whose ACTIVE_FLAG equals YesOrNo.Yes count toward the
                // requirements.
                List<BomMaterialBill> lst = _bllMaterialProduce.GetProduceBillConfirm().Where(x => x.ACTIVE_FLAG == (int)YesOrNo.Yes).ToList();
                // Drops the bill line for the order's own material, so the item being made is not
                // counted as one of its own inputs.
                lst.RemoveAll(x => x.MATERIAL_ID == dr["MATERIAL_ID"].ToString());

                // Order quantity: every bill line amount and attachment amount is multiplied by
                // it.
                double NUM = double.Parse(dr["material_num"].ToString());

                foreach (var _BomMaterialBill in lst)
                {
                    // Materials are merged across all orders by MATERIAL_ID, and the first order
                    // that uses a material supplies its BATCH_CODE and ORDER_ID.
                    var fg = lstAll.Where(x => x.MATERIAL_ID == _BomMaterialBill.MATERIAL_ID).FirstOrDefault();
                    if (fg != null)
                    {
                        fg.MATERIAL_NUM += (_BomMaterialBill.Amount * NUM);
                        // For a confirmed line, the purchase quantity is taken from the latest
                        // bill line as it is, replacing the earlier value instead of adding to it.
                        if (fg.BILL_CONFIRM_FLAG > 0)
                        {
                            fg.PURCHASE_NUM = (_BomMaterialBill.PURCHASE_NUM);
                        }
                        else
                        {
                            // Recomputed from the accumulated MATERIAL_NUM, while ATTACHMENT_NUM,
                            // the stock figures and INVENTORY_STATUS keep the values set when the
                            // entry was created.
                            fg.PURCHASE_NUM = (fg.MATERIAL_NUM + fg.ATTACHMENT_NUM) - (fg.INVENTORY_NUM - fg.DISTRIBUTE_NUM);
                            fg.PURCHASE_NUM = fg.PURCHASE_NUM > 0 ? fg.PURCHASE_NUM : 0;
                        }
                    }
                    else
                    {
                        // A null Amount or ATTACHMENT_NUM makes the product null, and the ?? turns
                        // that into 0.
                        BomMaterialAppoint mrl = new BomMaterialAppoint
                        {
                            BATCH_CODE = dr["BATCH_CODE"].ToString(),
                            ORDER_ID = dr["ORDER_ID"].ToString(),
                            MATERIAL_ID = _BomMaterialBill.MATERIAL_ID,
                            MATERIAL_NAME = _BomMaterialBill.MATERIAL_NAME,
                            MATERIAL_NUM = _BomMaterialBill.Amount * NUM ?? 0,
                            DISTRIBUTE_NUM = _BomMaterialBill.DISTRIBUTE_NUM == null ? 0 : _BomMaterialBill.DISTRIBUTE_NUM,
                            INVENTORY_NUM = _BomMaterialBill.INVENTORY_NUM == null ? 0 : _BomMaterialBill.INVENTORY_NUM,
                            ATTACHMENT_NUM = _BomMaterialBill.ATTACHMENT_NUM * NUM ?? 0,
                            UNIT = _BomMaterialBill.UNIT,
                            SPEC_DSCR = _BomMaterialBill.SPEC_DSCR,
                            TEXTURE_DSCR = _BomMaterialBill.TEXTURE_DSCR,
                            FIGURE_NUMBER = "",
                            BILL_CONFIRM_FLAG = _BomMaterialBill.BILL_CONFIRM_FLAG
                        };
                        // Confirmed lines keep the stored purchase quantity and status, while
                        // unconfirmed ones derive both from stock.
                        if (mrl.BILL_CONFIRM_FLAG > 0)
                        {
                            mrl.PURCHASE_NUM = _BomMaterialBill.PURCHASE_NUM;
                            mrl.INVENTORY_STATUS = _BomMaterialBill.INVENTORY_STATUS;
                        }
                        else
                        {
                            var Num = mrl.MATERIAL_NUM ?? 0;
                            var Num2 = mrl.ATTACHMENT_NUM ?? 0;
                            var Num3 = mrl.INVENTORY_NUM ?? 0;
                            var Num4 = mrl.DISTRIBUTE_NUM ?? 0;
                            // Available stock is inventory minus distributed, and the status is
                            // "1" when that covers the material plus attachment need.
                            mrl.INVENTORY_STATUS = (Num3 - Num4) >= (Num + Num2) ? "1" : "0";
                            // The shortfall is floored at zero. For example, a need of 10 + 2
                            // against inventory 15 minus distributed 5 gives 12 − 10 = 2 to
                            // purchase; with inventory 30 the result would be 0.
                            mrl.PURCHASE_NUM = (Num + Num2) - (Num3 - Num4);
                            mrl.PURCHASE_NUM = mrl.PURCHASE_NUM > 0 ? mrl.PURCHASE_NUM : 0;
                        }
                        lstAll.Add(mrl);
                    }
                }
            }
            return lstAll;
        }

        protected void sreOrder_ReadData(object sender, StoreReadDataEventArgs e)
        {
            // Store reads rebuild the list only when IsRedirect is present, and otherwise the
            // request binds no new data.
            if (!string.IsNullOrEmpty(Request.QueryString["IsRedirect"]))
            {
                sreOrder.DataSource = GetMaterialInventory();
                sreOrder.DataBind();
            }
        }
    }
}
