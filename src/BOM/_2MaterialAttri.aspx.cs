/*
 * Lets a user pick a material's standard, specification, texture, remark and unit from option
 * lists, then saves the choice. MyInit runs on the first non-Ajax load. It fills one combo box per
 * attribute tag from the attributes stored for a material name, and restores earlier choices from
 * the bill's SELECT_JSON. btnQuery_Click then takes one of two paths, chosen by the IsGuSuan query
 * value: it updates an FMS_PARA_VALUE row, or it finds or creates a matching BOM_MATERIAL and
 * points the order bill at it. GetSpec and GetTexture build the description strings saved by both
 * paths, and each path ends by calling the client script ReplaceMaterial.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using Ext.Net;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.MKM;
using ALSAREL.Core.Model;

namespace ALSAREL.Site.BOM
{
    public partial class MaterialAttri : PageBase
    {
        #region BLL
        bllMaterialBillDesign _bllMaterialBillDesign = new bllMaterialBillDesign();
        bllMaterial _bllMaterial = new bllMaterial();
        #endregion
        protected void Page_Load(object sender, EventArgs e)
        {
            // Filling only on the first load matters because Page_Load runs before the click
            // handler. Running MyInit during btnQuery's direct event would reset the combo values
            // to the saved selection before btnQuery_Click reads them.
            if (!X.IsAjaxRequest)
            {
                MyInit();
            }
        }

        /// <summary>
        /// Does nothing when there is no PID query value. When IsGuSuan is present, its value is
        /// used as the material name and the bill is a new empty object. Otherwise the bill is
        /// loaded by PID, and its MATERIAL_NAME selects the attributes.
        /// </summary>
        public void MyInit()
        {
            if (Request.QueryString["PID"] != null)
            {
                MMS_ORDER_BILL modelBill = null; List<BOM_MATERIAL_ATTRI> listAttri = null;
               if(Request.QueryString["IsGuSuan"] != null)
                {
                    modelBill = new MMS_ORDER_BILL();
                    listAttri = _bllMaterial.GetAttriByMaterialName(Request.QueryString["IsGuSuan"]);
                }
                else
                {
                    modelBill = _bllMaterialBillDesign.GetMaterialBillDesign(Request.QueryString["PID"]);
                    listAttri = _bllMaterial.GetAttriByMaterialName(modelBill.MATERIAL_NAME);
                }
                // Each combo gets only the attributes whose ATTRI_TAG equals that combo's ID text,
                // sorted by SEQ_NO. For example, Spec2 rows with SEQ_NO 3, 1, 2 are listed as 1,
                // 2, 3.
                InitComboBox(FigureNumber, listAttri.Where(x => x.ATTRI_TAG == "FigureNumber").OrderBy(x => x.SEQ_NO).ToList());
                InitComboBox(Standard, listAttri.Where(x => x.ATTRI_TAG == "Standard").OrderBy(x => x.SEQ_NO).ToList());
                InitComboBox(Spec1, listAttri.Where(x => x.ATTRI_TAG == "Spec1").OrderBy(x => x.SEQ_NO).ToList());
                InitComboBox(Spec2, listAttri.Where(x => x.ATTRI_TAG == "Spec2").OrderBy(x => x.SEQ_NO).ToList());
                InitComboBox(Spec3, listAttri.Where(x => x.ATTRI_TAG == "Spec3").OrderBy(x => x.SEQ_NO).ToList());
                InitComboBox(Spec4, listAttri.Where(x => x.ATTRI_TAG == "Spec4").OrderBy(x => x.SEQ_NO).ToList());
                InitComboBox(Spec5, listAttri.Where(x => x.ATTRI_TAG == "Spec5").OrderBy(x => x.SEQ_NO).ToList());
                InitComboBox(Spec6, listAttri.Where(x => x.ATTRI_TAG == "Spec6").OrderBy(x => x.SEQ_NO).ToList());
                InitComboBox(Spec7, listAttri.Where(x => x.ATTRI_TAG == "Spec7").OrderBy(x => x.SEQ_NO).ToList());
                InitComboBox(Spec8, listAttri.Where(x => x.ATTRI_TAG == "Spec8").OrderBy(x => x.SEQ_NO).ToList());
                InitComboBox(Spec9, listAttri.Where(x => x.ATTRI_TAG == "Spec9").OrderBy(x => x.SEQ_NO).ToList());
                InitComboBox(Spec10, listAttri.Where(x => x.ATTRI_TAG == "Spec10").OrderBy(x => x.SEQ_NO).ToList());
                InitComboBox(Texture1, listAttri.Where(x => x.ATTRI_TAG == "Texture1").OrderBy(x => x.SEQ_NO).ToList());
                InitComboBox(Texture2, listAttri.Where(x => x.ATTRI_TAG == "Texture2").OrderBy(x => x.SEQ_NO).ToList());
                InitComboBox(Texture3, listAttri.Where(x => x.ATTRI_TAG == "Texture3").OrderBy(x => x.SEQ_NO).ToList());
                InitComboBox(Texture4, listAttri.Where(x => x.ATTRI_TAG == "Texture4").OrderBy(x => x.SEQ_NO).ToList());
                InitComboBox(Texture5, listAttri.Where(x => x.ATTRI_TAG == "Texture5").OrderBy(x => x.SEQ_NO).ToList());

                InitComboBox(Remark, listAttri.Where(x => x.ATTRI_TAG == "Remark").OrderBy(x => x.SEQ_NO).ToList());
                InitComboBox(Unit, listAttri.Where(x => x.ATTRI_TAG == "Unit").OrderBy(x => x.SEQ_NO).ToList());
                // Saved choices are restored only when SELECT_JSON is set. The quantity and the
                // remark text area are restored inside the same branch, so a bill without saved
                // JSON shows them empty even when MATERIAL_NUM or REMARK holds a value.
                if (modelBill.SELECT_JSON != null)
                {
                    var selectJson=JSON.Deserialize<SelectJson>(modelBill.SELECT_JSON);
                    FigureNumber.Value = selectJson.FigureNumber;
                    Standard.Value = selectJson.Standard;
                    Spec1.Value = selectJson.Spec1;
                    Spec2.Value = selectJson.Spec2;
                    Spec3.Value = selectJson.Spec3;
                    Spec4.Value = selectJson.Spec4;
                    Spec5.Value = selectJson.Spec5;
                    Spec6.Value = selectJson.Spec6;
                    Spec7.Value = selectJson.Spec7;
                    Spec8.Value = selectJson.Spec8;
                    Spec9.Value = selectJson.Spec9;
                    Spec10.Value = selectJson.Spec10;
                    Texture1.Value = selectJson.Texture1;
                    Texture2.Value = selectJson.Texture2;
                    Texture3.Value = selectJson.Texture3;
                    Texture4.Value = selectJson.Texture4;
                    Texture5.Value = selectJson.Texture5;
                    NumNfd.Value = modelBill.MATERIAL_NUM;
                    RemarkTxa.Value = modelBill.REMARK;
                
               }
            }
        }

        /// <summary>
        /// Binds the list to the combo's store. A combo with no options is hidden, so only
        /// attributes defined for the material appear, but FigureNumber stays visible even with an
        /// empty list.
        /// </summary>
        public void InitComboBox(ComboBox cb, List<BOM_MATERIAL_ATTRI> list)
        {
            cb.GetStore().DataSource = list;
            cb.GetStore().DataBind();
            if (list.Count == 0 && cb.ID != "FigureNumber") cb.Hidden = true;
        }

        protected void btnQuery_Click(object sender, DirectEventArgs e)
        {
            // The IsGuSuan path edits the parameter-value row found by PID and OrderPID, and it
            // neither creates nor looks up any material.
            if (Request.QueryString["IsGuSuan"] != null)
            {
                bllMaterialBill _bllMaterialBill = new bllMaterialBill();
                FMS_PARA_VALUE fpv = _bllMaterialBill.GetOneFPV(Request.QueryString["PID"], Request.QueryString["OrderPID"]);
                fpv.SPEC_DSCR = GetSpec();
                fpv.TEXTURE_DSCR = GetTexture();
                // An empty number field keeps the stored quantity; double.Parse uses the server
                // culture.
                if (NumNfd.Value != null) fpv.MATERIAL_NUM = double.Parse(NumNfd.Value.ToString());
                _bllMaterialBill.UpdateOneFPV(fpv);                
                // PID is JavaScript-string-encoded because it is placed inside a quoted script
                // argument.
                X.AddScript("ReplaceMaterial('" + HttpUtility.JavaScriptStringEncode(Request.QueryString["PID"]) + "')");
            }
            else {
                MMS_ORDER_BILL modelBill = _bllMaterialBillDesign.GetMaterialBillDesign(Request.QueryString["PID"]);
                BOM_MATERIAL model = new BOM_MATERIAL();
                // This fresh id is what AddMaterialForAttri receives. The id finally used is
                // either an existing variant's id or the value that call returns.
                model.MATERIAL_ID = Guid.NewGuid().ToString();
                model.MATERIAL_NAME = modelBill.MATERIAL_NAME;
                model.SPEC_DSCR = GetSpec();
                model.TEXTURE_DSCR = GetTexture();
                // The stored material always gets these fixed values: in-stock flag 1, source code
                // 1 and type code 1, each with its description text.
                model.INSTOCK_FLAG = 1;
                model.MATERIAL_RESOURCE = "1";
                model.MATERIAL_RESOURCE_DSCR = "采购";
                model.MATERIAL_TYPE = "1";
                model.MATERIAL_TYPE_DSCR = "原材料";
                // Null combo values become empty strings for REMARK and UNIT. The spec and texture
                // descriptions, by contrast, stay null when nothing is chosen.
                if (Remark.Value == null) model.REMARK = ""; else model.REMARK = Remark.Value.ToString();
                if (Unit.Value == null) model.UNIT = ""; else model.UNIT = Unit.Value.ToString();
                // Holds every material with the bill's name and serves two purposes: finding an
                // existing variant here and choosing the unit further down. It is read before any
                // add, so a material added by this click is not in it.
                var list = _bllMaterial.GetMaterialByMaterialNameAll(model.MATERIAL_NAME);
                // When no material with this name exists yet, the new variant is added.
                if (list.Count > 0)
                {
                    // A variant matches only when both descriptions are equal. Two nulls compare
                    // equal, so a stored material with no spec and no texture matches a selection
                    // where nothing is chosen.
                    var equal = list.Where(x => x.SPEC_DSCR == model.SPEC_DSCR && x.TEXTURE_DSCR == model.TEXTURE_DSCR).FirstOrDefault();
                    if (equal != null)
                    {
                        model.MATERIAL_ID = equal.MATERIAL_ID;
                    }
                    if (equal == null)
                    {
                        model.MATERIAL_ID = _bllMaterial.AddMaterialForAttri(model);
                    }
                }
                else
                    model.MATERIAL_ID = _bllMaterial.AddMaterialForAttri(model);
                modelBill.MATERIAL_ID = model.MATERIAL_ID;
                modelBill.MATERIAL_NAME = model.MATERIAL_NAME;
                // INSTOCK_FLAG was set to 1 above, so the bill gets 1m. NEW_FLAG is set to 1 on
                // every save from this path.
                modelBill.INSTOCK_FLAG = Convert.ToDecimal(model.INSTOCK_FLAG);
                modelBill.NEW_FLAG = 1;
                modelBill.SPEC_DSCR = model.SPEC_DSCR;
                modelBill.TEXTURE_DSCR = model.TEXTURE_DSCR;
                if (FigureNumber.Value != null) modelBill.FIGURE_NUMBER = FigureNumber.Value.ToString();
                if (RemarkTxa.Value != null) modelBill.REMARK = RemarkTxa.Value.ToString();
                // The bill's unit comes from the first same-name material with INSTOCK_FLAG 0, not
                // from the Unit combo. If there is no such material, the bill keeps its current
                // UNIT.
                var material = list.Where(x => x.INSTOCK_FLAG == 0).FirstOrDefault();
                if (material != null) modelBill.UNIT = material.UNIT;
                if (NumNfd.Value != null) modelBill.MATERIAL_NUM = double.Parse(NumNfd.Value.ToString());
                // Saves the raw combo values so MyInit can restore each box on a later load. The
                // joined descriptions alone cannot be split back into the separate boxes.
                modelBill.SELECT_JSON = GetSelectJson();
                _bllMaterialBillDesign.UpdateOneBill(modelBill);
                bllMarketOrder bllOrder = new bllMarketOrder();
                // The order detail is read by the bill's ORDER_ID. The detail's own ORDER_ID is
                // then passed to UpdateBillAfterReplace, together with the chosen material and the
                // bill's P_ID.
                MKM_ORDER_DETAIL mkmOrder = bllOrder.GetDetail(modelBill.ORDER_ID);
                _bllMaterialBillDesign.UpdateBillAfterReplace(modelBill.MATERIAL_ID, modelBill.MATERIAL_NAME, modelBill.P_ID,                    mkmOrder.ORDER_ID);
                X.AddScript("ReplaceMaterial('" + modelBill.P_ID + "')");
            }
        }

        /// <summary>
        /// Joins Standard, then Spec1 to Spec10, in that order with no separator, skipping null or
        /// empty values. For example, Standard GB, Spec1 M8 and Spec3 L50 give GBM8L50. Returns
        /// null rather than an empty string when nothing is chosen, and btnQuery_Click stores and
        /// matches that value as it is.
        /// </summary>
        public string GetSpec()
        {
            StringBuilder SB = new StringBuilder();
            if (!string.IsNullOrEmpty(Convert.ToString(Standard.Value))) SB.Append(Standard.Value);
            if (!string.IsNullOrEmpty(Convert.ToString(Spec1.Value))) SB.Append(Spec1.Value);
            if (!string.IsNullOrEmpty(Convert.ToString(Spec2.Value))) SB.Append(Spec2.Value);
            if (!string.IsNullOrEmpty(Convert.ToString(Spec3.Value))) SB.Append(Spec3.Value);
            if (!string.IsNullOrEmpty(Convert.ToString(Spec4.Value))) SB.Append(Spec4.Value);
            if (!string.IsNullOrEmpty(Convert.ToString(Spec5.Value))) SB.Append(Spec5.Value);
            if (!string.IsNullOrEmpty(Convert.ToString(Spec6.Value))) SB.Append(Spec6.Value);
            if (!string.IsNullOrEmpty(Convert.ToString(Spec7.Value))) SB.Append(Spec7.Value);
            if (!string.IsNullOrEmpty(Convert.ToString(Spec8.Value))) SB.Append(Spec8.Value);
            if (!string.IsNullOrEmpty(Convert.ToString(Spec9.Value))) SB.Append(Spec9.Value);
            if (!string.IsNullOrEmpty(Convert.ToString(Spec10.Value))) SB.Append(Spec10.Value);
            if (string.IsNullOrEmpty(SB.ToString()))
            {
                return null;
            }
            else return SB.ToString();
        }
        /// <summary>
        /// Joins Texture1 to Texture5 the same way as GetSpec. For example, Texture1 Q235 and
        /// Texture4 zinc give Q235zinc, and an empty selection gives null.
        /// </summary>
        public string GetTexture()
        {
            StringBuilder SB = new StringBuilder();
            if (!string.IsNullOrEmpty(Convert.ToString(Texture1.Value))) SB.Append(Texture1.Value);
            if (!string.IsNullOrEmpty(Convert.ToString(Texture2.Value))) SB.Append(Texture2.Value);
            if (!string.IsNullOrEmpty(Convert.ToString(Texture3.Value))) SB.Append(Texture3.Value);
            if (!string.IsNullOrEmpty(Convert.ToString(Texture4.Value))) SB.Append(Texture4.Value);
            if (!string.IsNullOrEmpty(Convert.ToString(Texture5.Value))) SB.Append(Texture5.Value);
            if (string.IsNullOrEmpty(SB.ToString()))
            {
                return null;
            }
            else return SB.ToString();
        }

        /// <summary>
        /// Copies each combo's value as a string into the property of the same name and serializes
        /// it with the Ext.Net JSON helper. The Remark and Unit combos, the quantity and the remark
        /// text are not part of it.
        /// </summary>
        public string GetSelectJson()
        {
            var json = new SelectJson();
            json.FigureNumber = FigureNumber.Value.ToString();
            json.Standard = Standard.Value.ToString();
            json.Spec1 = Spec1.Value.ToString();
            json.Spec2 = Spec2.Value.ToString();
            json.Spec3 = Spec3.Value.ToString();
            json.Spec4 = Spec4.Value.ToString();
            json.Spec5 = Spec5.Value.ToString();
            json.Spec6 = Spec6.Value.ToString();
            json.Spec7 = Spec7.Value.ToString();
            json.Spec8 = Spec8.Value.ToString();
            json.Spec9 = Spec9.Value.ToString();
            json.Spec10 = Spec10.Value.ToString();
            json.Texture1 = Texture1.Value.ToString();
            json.Texture2 = Texture2.Value.ToString();
            json.Texture3 = Texture3.Value.ToString();
            json.Texture4 = Texture4.Value.ToString();
            json.Texture5 = Texture5.Value.ToString();
            return JSON.Serialize(json);
        }

        /// <summary>
        /// Defines the shape of SELECT_JSON, written by GetSelectJson and read by MyInit. A new
        /// property needs matching lines in both methods, and each property name mirrors a combo
        /// ID.
        /// </summary>
        public class SelectJson
        {
            public string FigureNumber{get;set;}
            public string Standard { get; set; }
            public string Spec1 { get; set; }
            public string Spec2 { get; set; }
            public string Spec3 { get; set; }
            public string Spec4 { get; set; }
            public string Spec5 { get; set; }
            public string Spec6 { get; set; }
            public string Spec7 { get; set; }
            public string Spec8 { get; set; }
            public string Spec9 { get; set; }
            public string Spec10 { get; set; }
            public string Texture1 { get; set; }
            public string Texture2 { get; set; }
            public string Texture3 { get; set; }
            public string Texture4 { get; set; }
            public string Texture5 { get; set; }
        }
    }
}
