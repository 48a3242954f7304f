/*
 * Code-behind for an Ext.Net page that splits one material piece into several lengths or merges
 * several pieces into one. InitStore fills the grid, and each action reloads it afterwards. Merge
 * and split build new IDs the same way: they take the part of the source ID before its last "^",
 * add "^" and a length, and append "_1", "_2" and so on while that ID is taken. The hidden Num
 * field counts the SpiltNumN fields so that btnAdd_Click and btnDelete_Click stay in step with the
 * form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ALSAREL.Core.Model;
using Ext.Net;
using Newtonsoft.Json.Linq;

namespace ALSAREL.Site.BOM
{
    /// <summary>
    ///   拆分规划
    /// </summary>
    public partial class MaterialSpilt : PageBase
    {
        #region 初始化
        private ALSAREL.Core.Bussiness.bllMaterial _bllMaterial = new ALSAREL.Core.Bussiness.bllMaterial();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
            }
        }
        #endregion
        #region DirectMethod
        /// <summary>
        /// 绑定钢材数据
        /// </summary>
        [DirectMethod]
        public void btnQuery_Click()
        {
            gpnl.GetStore().Reload();
        }

        /// <summary>
        /// 合并
        /// </summary>
        /// <param name="Json"></param>
        [DirectMethod]
        public void btnMerge_Click(string Json)
        {
            //只能同种原材料的料才能合并
            string MaterialID = "";
            string remark = "";
            string SEQUENCE_NO = "";
            int length = 0;
            // Json is an array of selected grid rows, and each row must carry MATERIAL_ID and
            // MATERIAL_LENGTH keys.
            Dictionary<string, string>[] list = Ext.Net.JSON.Deserialize<Dictionary<string, string>[]>(Json);
            int i = 0;
            foreach (Dictionary<string, string> item in list)
            {
                // After the loop these hold the last row's values, so the merged piece copies that
                // row's record and sequence prefix.
                MaterialID = item["MATERIAL_ID"];
                SEQUENCE_NO = item["MATERIAL_ID"];
                if (SEQUENCE_NO.IndexOf("^") != -1)
                {
                    // The ID is cut at its last "^", so "P1^300" becomes "P1"; an ID without "^"
                    // is used whole.
                    SEQUENCE_NO = SEQUENCE_NO.Substring(0, SEQUENCE_NO.LastIndexOf("^"));
                }
                // Lengths must parse as integers. For example, rows of 300 and 450 give a length
                // of 750 and a remark of "300+450".
                length = length + int.Parse(item["MATERIAL_LENGTH"]);
                if (i == 0)
                {
                    remark += item["MATERIAL_LENGTH"];
                }
                else
                {
                    remark = remark + "+" + item["MATERIAL_LENGTH"];
                }
                i++;
            }
            BOM_MATERIAL Material = _bllMaterial.GetMaterial(MaterialID);
            string strLength = length.ToString();
            string MaterialId = SEQUENCE_NO + "^" + strLength;
            BOM_MATERIAL sqlModel = null;
            bool saved = false;
            int id = 0;
            // Probes "P1^750", then "P1^750_1", "P1^750_2" and so on until no material has that
            // ID. The loop ends after the save attempt on the first free ID, whether or not that
            // save succeeds.
            while (sqlModel == null)
            {
                sqlModel = _bllMaterial.GetMaterial(MaterialId);
                if (sqlModel != null)
                {
                    id++;
                    MaterialId = SEQUENCE_NO + "^" + strLength + "_" + id;
                    sqlModel = null;
                }
                else
                {
                    // The fetched record object is reused, so every field that is not set here
                    // comes from the last selected row.
                    sqlModel = Material;
                    sqlModel.MATERIAL_ID = MaterialId;
                    sqlModel.MATERIAL_LENGTH = strLength;
                    sqlModel.REMARK = remark;
                    if (!string.IsNullOrEmpty(_bllMaterial.SaveMaterial(sqlModel)))
                    {
                        saved = true;
                        // The new merged piece is stocked with a count of 1, and the length sum is
                        // kept as its remark.
                        _bllMaterial.UpdateStock(sqlModel.MATERIAL_ID, 1, remark);
                    }
                }
            }
            // The source rows are deleted only after the merged piece is written, and only if
            // that save returned a non-empty result.
            if (saved)
            {
                foreach (Dictionary<string, string> item in list)
                {
                    _bllMaterial.DeleteMaterial(item["MATERIAL_ID"]);
                }
            }
            gpnl.GetStore().Reload();
        }
        /// <summary>
        /// 增加拆分数量
        /// </summary>
        [DirectMethod]
        public void btnAdd_Click()
        {
            // Num holds the current field count. With 2 fields it becomes 3 and adds SpiltNum3,
            // following the SpiltNum1 and SpiltNum2 fields built into the form.
            Num.Text = (int.Parse(Num.Text) + 1).ToString();
            NumberField n = new NumberField { ID = "SpiltNum" + Num.Text };
            n.FieldLabel = "拆分数量" + Num.Text;
            n.AllowBlank = false;
            n.AddTo(SpiltForm);
        }
        /// <summary>
        /// 减少拆分数量
        /// </summary>
        [DirectMethod]
        public void btnDelete_Click()
        {
            // The highest-numbered field is removed before Num is decremented, so the removed ID
            // matches the one most recently added.
            SpiltForm.Remove("SpiltNum" + Num.Text, true);
            Num.Text = (int.Parse(Num.Text) - 1).ToString();
        }

        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="Json"></param>
        [DirectMethod]
        public void btnSpiltSave_Click(string MaterialID, string Json)
        {
            BOM_MATERIAL Material = _bllMaterial.GetMaterial(MaterialID);
            if (Material == null)
            {
                // An unknown ID does nothing, and the window stays open.
                return;
            }
            // The full original ID is kept here, because MaterialID is cut back to its prefix
            // below and the original is still needed for inventory.
            string MaterialIds = Material.MATERIAL_ID;
            if (MaterialID.IndexOf("^") != -1)
            {
                MaterialID = MaterialID.Substring(0, MaterialID.LastIndexOf("^"));
            }
            JObject jObject = Ext.Net.JSON.Deserialize<JObject>(Json);
            // The stock field is dropped from the form values, so every remaining key is one split
            // length.
            jObject.Remove("SpiltStock");
            // The original inventory is read before it is deleted below, so its count and remark
            // are still available for the rewrite.
            WMS_INVENTORY sqlinventory = _bllMaterial.GetMaterialInventory(MaterialIds);
            BOM_MATERIAL sqlmodel;
            string materialId;
            string value;
            int id;
            foreach (KeyValuePair<string, JToken> item in jObject)
            {
                value = item.Value.ToString();
                // For example, original "P1^1000" with values 400 and 600 yields "P1^400" and
                // "P1^600", plus a "_n" suffix when an ID already exists.
                materialId = MaterialID + "^" + value;
                sqlmodel = null;
                id = 0;
                while (sqlmodel == null)
                {
                    sqlmodel = _bllMaterial.GetMaterial(materialId);
                    if (sqlmodel != null)
                    {
                        id++;
                        materialId = MaterialID + "^" + value + "_" + id;
                        sqlmodel = null;
                    }
                    else
                    {
                        // One Material object is changed and saved on each pass; REMARK is never
                        // set, so each piece keeps the original's remark.
                        sqlmodel = Material;
                        sqlmodel.MATERIAL_ID = materialId;
                        sqlmodel.MATERIAL_LENGTH = value;

                        if (!string.IsNullOrEmpty(_bllMaterial.SaveMaterial(sqlmodel)))
                        {
                            _bllMaterial.UpdateStock(sqlmodel.MATERIAL_ID, 1, "");
                        }
                    }
                }
            }
            _bllMaterial.DeleteMaterialInventory(MaterialIds);
            // The original's stock is written back as the old count minus SpiltStock, so 5 − 1
            // gives 4, with the old remark kept.
            _bllMaterial.UpdateStock(MaterialIds, sqlinventory.INVENTORY_NUM.Value - double.Parse(SpiltStock.Text), sqlinventory.REMARK);

            gpnl.GetStore().Reload();
            SpiltWin.Hide();
        }

        /// <summary>
        /// 编辑盘点
        /// </summary>
        /// <param name="id"></param>
        /// <param name="field"></param>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        /// <param name="Data"></param>
        [DirectMethod(Namespace = "CompanyX")]
        public void Edit(string id, string field, string oldValue, string newValue, object Data)
        {
            // A length edit changes only the material record; any other edited field rewrites the
            // stock count and remark taken from the row data.
            if (field == "MATERIAL_LENGTH")//Length
            {
                WMS_INVENTORY model = Ext.Net.JSON.Deserialize<WMS_INVENTORY>(Data.ToString());
                BOM_MATERIAL mal = _bllMaterial.GetMaterial(model.MATERIAL_ID);
                mal.MATERIAL_LENGTH = newValue;
                _bllMaterial.SaveMaterial(mal);
            }
            else
            {
                WMS_INVENTORY model = Ext.Net.JSON.Deserialize<WMS_INVENTORY>(Data.ToString());
                new ALSAREL.Core.Bussiness.bllMaterial().UpdateStock(model.MATERIAL_ID, model.INVENTORY_NUM.Value, model.REMARK);
                // Commit clears the grid's modified flag on that row once the stock update has
                // been issued.
                gpnl.GetStore().GetById(id).Commit();
            } 
        }

        /// <summary>
        /// Initializes when 加载
        /// </summary>
        protected void InitStore(object sender, Ext.Net.StoreReadDataEventArgs e)
        {
            // wucMaterial holds a material ID, and that material's SPEC_DSCR selects the rows.
            BOM_MATERIAL Material = _bllMaterial.GetMaterial(wucMaterial.Text.ToString());
            // Only rows whose SPEC_DSCR matches the material typed in wucMaterial are listed; an
            // unknown ID leaves Material null and no rows are listed.
            var query = _bllMaterial.GetMaterialListWithStock().Where(x => Material != null && x.SPEC_DSCR == Material.SPEC_DSCR);
            Store store = gpnl.GetStore();
            store.DataSource = query;
            store.DataBind();
        }
        #endregion
    }
}
