/*
 * Runs a page for one material name: it keeps lists of attribute values for that name and builds
 * material records from the values the user picks. On first load a MaterialID in the query string
 * sets wucMaterial and fills every combo box from the attributes filtered by ATTRI_TAG, then the
 * material grid is bound. The client calls the DirectMethods, which read the hidden AddType field
 * to learn which tag is being edited, or "M" for a new material name, so AddType must be set
 * before those calls. After each change, BindAttri and MyInit rebind the attribute grid and
 * combos. CreateMaterial joins the chosen values through GetSpec and GetTexture, rejects a repeat
 * of name, spec and texture, and refreshes the grid through InitStore.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Model;
using System.Text;
using ALSAREL.Component.Tools.DotNetUI;

namespace ALSAREL.Site.BOM
{
    public partial class Material : PageBase
    {
        /// <summary>
        /// Holds the business object this page uses for every read and write; a new page instance,
        /// and so a new one of these, is made per request.
        /// </summary>
        bllMaterial _bllMaterial = new bllMaterial();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs only on the first request; later requests rebind explicitly inside each direct
            // method instead.
            if (!IsPostBack)
            {
                MyInit();
                // Must follow MyInit, because InitStore filters by wucMaterial.Text, which MyInit
                // sets; in the other order the grid would be filtered by an empty name.
                InitStore(null, null);
            }
        }
        public void MyInit() 
        {
            // Without a MaterialID nothing is bound, and the combo boxes stay empty.
            if (Request.QueryString["MaterialID"] != null)
            {
                BOM_MATERIAL M = _bllMaterial.GetMaterial(Request.QueryString["MaterialID"].ToString());
                wucMaterial.Text = M.MATERIAL_NAME;
                // Loads every attribute of the material once and splits it in memory: each combo
                // gets only rows whose ATTRI_TAG equals its tag, sorted by SEQ_NO; for example
                // Spec2 rows with SEQ_NO 3 and 1 appear as 1, 3.
                List<BOM_MATERIAL_ATTRI> attriList = _bllMaterial.GetAttriByMaterialName(M.MATERIAL_NAME);
                InitComboBox(FigureNumber, attriList.Where(x => x.ATTRI_TAG == "FigureNumber").OrderBy(x => x.SEQ_NO).ToList());
                InitComboBox(Standard, attriList.Where(x => x.ATTRI_TAG == "Standard").OrderBy(x => x.SEQ_NO).ToList());
                InitComboBox(Spec1, attriList.Where(x => x.ATTRI_TAG == "Spec1").OrderBy(x => x.SEQ_NO).ToList());
                InitComboBox(Spec2, attriList.Where(x => x.ATTRI_TAG == "Spec2").OrderBy(x => x.SEQ_NO).ToList());
                InitComboBox(Spec3, attriList.Where(x => x.ATTRI_TAG == "Spec3").OrderBy(x => x.SEQ_NO).ToList());
                InitComboBox(Spec4, attriList.Where(x => x.ATTRI_TAG == "Spec4").OrderBy(x => x.SEQ_NO).ToList());
                InitComboBox(Spec5, attriList.Where(x => x.ATTRI_TAG == "Spec5").OrderBy(x => x.SEQ_NO).ToList());
                InitComboBox(Spec6, attriList.Where(x => x.ATTRI_TAG == "Spec6").OrderBy(x => x.SEQ_NO).ToList());
                InitComboBox(Spec7, attriList.Where(x => x.ATTRI_TAG == "Spec7").OrderBy(x => x.SEQ_NO).ToList());
                InitComboBox(Spec8, attriList.Where(x => x.ATTRI_TAG == "Spec8").OrderBy(x => x.SEQ_NO).ToList());
                InitComboBox(Spec9, attriList.Where(x => x.ATTRI_TAG == "Spec9").OrderBy(x => x.SEQ_NO).ToList());
                InitComboBox(Spec10, attriList.Where(x => x.ATTRI_TAG == "Spec10").OrderBy(x => x.SEQ_NO).ToList());
                InitComboBox(Texture1, attriList.Where(x => x.ATTRI_TAG == "Texture1").OrderBy(x => x.SEQ_NO).ToList());
                InitComboBox(Texture2, attriList.Where(x => x.ATTRI_TAG == "Texture2").OrderBy(x => x.SEQ_NO).ToList());
                InitComboBox(Texture3, attriList.Where(x => x.ATTRI_TAG == "Texture3").OrderBy(x => x.SEQ_NO).ToList());
                InitComboBox(Texture4, attriList.Where(x => x.ATTRI_TAG == "Texture4").OrderBy(x => x.SEQ_NO).ToList());
                InitComboBox(Texture5, attriList.Where(x => x.ATTRI_TAG == "Texture5").OrderBy(x => x.SEQ_NO).ToList());
                InitComboBox(Remark, attriList.Where(x => x.ATTRI_TAG == "Remark").OrderBy(x => x.SEQ_NO).ToList());
                InitComboBox(Unit, attriList.Where(x => x.ATTRI_TAG == "Unit").OrderBy(x => x.SEQ_NO).ToList());
            }
        }
        /// <summary>
        /// Replaces the combo's store data with the given list and binds it; an empty list leaves
        /// the box with no choices.
        /// </summary>
        public void InitComboBox(Ext.Net.ComboBox cb, List<BOM_MATERIAL_ATTRI> list) 
        {
            cb.GetStore().DataSource = list;
            cb.GetStore().DataBind();
        }
        [Ext.Net.DirectMethod]
        public void ShowWinList()
        {
            // "M" means a new material name, so the add window opens straight away without the
            // attribute list.
            if (AddType.Value.ToString() == "M")
            {
                Win.Show();
            }
            else 
            {
                // Attributes are keyed by MATERIAL_NAME, so editing them needs a material name
                // first; otherwise an alert is shown.
                if (!string.IsNullOrEmpty(wucMaterial.Text))
                {
                    WinList.Show();
                    WinList.Title = AddType.Value.ToString()+"属性编辑";
                    BindAttri(null, null);
                }
                else
                {
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "<font color='red'>请选择物料！</font>");
                }
            }
        }
        /// <summary>
        /// Has the store-read signature so it can serve as the store's read handler, and is also
        /// called directly with nulls; it shows only rows with the current AddType tag.
        /// </summary>
        protected void BindAttri(object sender, Ext.Net.StoreReadDataEventArgs e)
        {
            List<BOM_MATERIAL_ATTRI> attriList = _bllMaterial.GetAttriByMaterialName(wucMaterial.Text);
            sreAttri.DataSource = attriList.Where(x => x.ATTRI_TAG == AddType.Value.ToString()).OrderBy(x => x.SEQ_NO).ToList();
            sreAttri.DataBind();
        }
        [Ext.Net.DirectMethod(Namespace = "CompanyX")]
        public void edit(string id, string field, string oldValue, string newValue, object Data)
        {
            // The client sends the whole edited row as JSON in Data; it is deserialized and saved
            // as is, and MyInit then rebuilds the combos so the new value shows.
            BOM_MATERIAL_ATTRI attri = Ext.Net.JSON.Deserialize<BOM_MATERIAL_ATTRI>(Data.ToString());
            _bllMaterial.UpdateMaterial(attri);
            MyInit();
        }
        [Ext.Net.DirectMethod]
        public void AddAttriShowWin()
        {
            List<BOM_MATERIAL_ATTRI> attriList = _bllMaterial.GetAttriByMaterialName(wucMaterial.Text);
            // Proposes the next sequence number for the current tag: existing 1, 2, 5 gives 6;
            // when Max yields null, as for a tag with no values, it starts at 1.
            var max = attriList.Where(x => x.ATTRI_TAG == AddType.Value.ToString()).Max(x => x.SEQ_NO);
            tfdSeq.Value =(max == null? 1 : max + 1);
            tfdName.Text = "";
            // A unit is asked for only when adding a material name, since only that path stores
            // tfdUnit.
            if (AddType.Value.ToString() == "M")
            {
                tfdUnit.Hidden = false;
            }
            else
            {
                tfdUnit.Hidden = true;
            }
            Win.Show();
        }
        [Ext.Net.DirectMethod]
        public void AddAttri()
        {
            // "M" creates a base material record with INSTOCK_FLAG 0 and fixed resource and type
            // codes; a name that already exists is refused with an alert.
            if (AddType.Value.ToString() == "M")
            {
                //加物料
                BOM_MATERIAL M = _bllMaterial.GetMaterialByMaterialName(tfdName.Text);
                if (M == null) 
                {
                    BOM_MATERIAL m = new BOM_MATERIAL();
                    m.MATERIAL_ID = Guid.NewGuid().ToString();
                    m.MATERIAL_NAME = tfdName.Text;
                    m.INSTOCK_FLAG = 0;
                    m.MATERIAL_RESOURCE = "3";
                    m.MATERIAL_RESOURCE_DSCR = "自制";
                    m.MATERIAL_TYPE = "2";
                    m.MATERIAL_TYPE_DSCR = "半成品";
                    m.UNIT = tfdUnit.Text;
                    // An empty sequence field is stored as null rather than parsed.
                    if (string.IsNullOrEmpty(tfdSeq.Text))
                        m.SEQ_NO = null;
                    else
                        m.SEQ_NO = decimal.Parse(tfdSeq.Text);
                    string MATERIAL_ID=_bllMaterial.AddMaterialForAttri(m);
                    // Reloads the page with the new ID, so the first-load path runs again and
                    // binds the page to this material.
                    Response .Redirect("Material.aspx?MaterialID="+MATERIAL_ID);
                }
                else 
                {
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "<font color='red'>该物料已经存在！</font>");
                }
            }
            else 
            {
                // Adds one value under the current tag for the current material name.
                BOM_MATERIAL_ATTRI M = new BOM_MATERIAL_ATTRI();
                M.MATERIAL_NAME = wucMaterial.Text;
                M.ATTRI_ID = Guid.NewGuid().ToString();
                M.ATTRI_NAME = tfdName.Text;
                M.SEQ_NO = int.Parse(tfdSeq.Text);
                M.ATTRI_TAG = AddType.Value.ToString();
                int c = _bllMaterial.AddAttri(M);
                // Refreshes the attribute grid, then the combo boxes, and closes the add window.
                BindAttri(null, null);
                MyInit();
                Win.Hide();
            }
        }
        [Ext.Net.DirectMethod]
        public void DeleteAttri(string Values)
        {
            // Values is a JSON array of grid rows; each must have an ATTRI_ID key. An empty array
            // returns without rebinding.
            Dictionary<string, string>[] records = Ext.Net.JSON.Deserialize<Dictionary<string, string>[]>(Values);
            if (records.Count() == 0)
            {
                return;
            }
            foreach (Dictionary<string, string> record in records)
            {
                _bllMaterial.DeleteAttri(record["ATTRI_ID"]);
            }
            BindAttri(null, null);
            MyInit();
        }
        [Ext.Net.DirectMethod]
        public void DeleteMaterial()
        {
            // Removes every attribute stored under this name; material records are left in place.
            _bllMaterial.DeleteAttriByMaterialName(wucMaterial.Text);
            ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "该物料属性已删除！");
        }
        [Ext.Net.DirectMethod]
        public void CreateMaterial() 
        {
            // Builds a stocked material (INSTOCK_FLAG 1) whose description is the concatenated
            // spec and texture values.
            BOM_MATERIAL M = new BOM_MATERIAL();
            M.MATERIAL_ID = Guid.NewGuid().ToString();
            M.MATERIAL_NAME = wucMaterial.Text;
            M.SPEC_DSCR = GetSpec();
            M.TEXTURE_DSCR = GetTexture();
            M.INSTOCK_FLAG = 1;
            M.MATERIAL_RESOURCE = "1";
            M.MATERIAL_RESOURCE_DSCR = "采购";
            M.MATERIAL_TYPE = "1";
            M.MATERIAL_TYPE_DSCR = "原材料";
            // A combo with no value is stored as an empty string, not null.
            if(Remark.Value==null)
                M.REMARK ="";
            else
                M.REMARK = Remark.Value.ToString();
            if(Unit.Value==null)
                M.UNIT = "";
            else
                M.UNIT = Unit.Value.ToString();
            // Fetches every material with this name, both base and generated records, for the unit
            // fallback and the repeat check.
            List<BOM_MATERIAL> mlist = _bllMaterial.GetMaterialByMaterialNameAll(M.MATERIAL_NAME);
            // When no unit was chosen, it is copied from the first INSTOCK_FLAG 0 record, which is
            // the kind AddAttri creates.
            if (string.IsNullOrEmpty(M.UNIT))
            {
                var result = mlist.Where(x => x.INSTOCK_FLAG == 0).FirstOrDefault();
                if (result != null)
                    M.UNIT = result.UNIT;            
            }
            if (mlist.Count > 0)
            {
                // A repeat is the same spec and texture strings; because GetSpec and GetTexture
                // return null when nothing is chosen, two records with no spec also match.
                var m = mlist.Where(x => x.SPEC_DSCR == M.SPEC_DSCR && x.TEXTURE_DSCR == M.TEXTURE_DSCR).FirstOrDefault();
                if (m != null)
                {
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "<font color='red'>该物料已经存在！</font>");
                    return;
                }
            }
            string MATERIAL_ID = _bllMaterial.AddMaterialForAttri(M);
            // Rebinds the grid so the new record shows under the current name.
            InitStore(null, null);
            ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "物料已生成");
        }
        public string GetSpec()
        {
            // Joins Standard and then Spec1 to Spec10 in that order with no separator, skipping
            // empty ones; Standard "A", Spec1 "10", Spec3 "x" gives "A10x". FigureNumber is not
            // included.
            StringBuilder sbSpec = new StringBuilder();
            if (!string.IsNullOrEmpty(Convert.ToString(Standard.Value)))
                sbSpec.Append(Standard.Value);
            if (!string.IsNullOrEmpty(Convert.ToString(Spec1.Value)))
                sbSpec.Append(Spec1.Value);
            if (!string.IsNullOrEmpty(Convert.ToString(Spec2.Value)))
                sbSpec.Append(Spec2.Value);
            if (!string.IsNullOrEmpty(Convert.ToString(Spec3.Value)))
                sbSpec.Append(Spec3.Value);
            if (!string.IsNullOrEmpty(Convert.ToString(Spec4.Value)))
                sbSpec.Append(Spec4.Value);
            if (!string.IsNullOrEmpty(Convert.ToString(Spec5.Value)))
                sbSpec.Append(Spec5.Value);
            if (!string.IsNullOrEmpty(Convert.ToString(Spec6.Value)))
                sbSpec.Append(Spec6.Value);
            if (!string.IsNullOrEmpty(Convert.ToString(Spec7.Value)))
                sbSpec.Append(Spec7.Value);
            if (!string.IsNullOrEmpty(Convert.ToString(Spec8.Value)))
                sbSpec.Append(Spec8.Value);
            if (!string.IsNullOrEmpty(Convert.ToString(Spec9.Value)))
                sbSpec.Append(Spec9.Value);
            if (!string.IsNullOrEmpty(Convert.ToString(Spec10.Value)))
                sbSpec.Append(Spec10.Value);
            // Returns null rather than an empty string when nothing was chosen, so the stored
            // value and the repeat check both use null.
            if (string.IsNullOrEmpty(sbSpec.ToString()))
            {
                return null;
            }
            else
            {
                return sbSpec.ToString();
            }
        }
        public string GetTexture()
        {
            // Joins Texture1 to Texture5 in order with no separator, skipping empty values.
            StringBuilder sbTexture = new StringBuilder();
            if (!string.IsNullOrEmpty(Convert.ToString(Texture1.Value)))
                sbTexture.Append(Texture1.Value);
            if (!string.IsNullOrEmpty(Convert.ToString(Texture2.Value)))
                sbTexture.Append(Texture2.Value);
            if (!string.IsNullOrEmpty(Convert.ToString(Texture3.Value)))
                sbTexture.Append(Texture3.Value);
            if (!string.IsNullOrEmpty(Convert.ToString(Texture4.Value)))
                sbTexture.Append(Texture4.Value);
            if (!string.IsNullOrEmpty(Convert.ToString(Texture5.Value)))
                sbTexture.Append(Texture5.Value);

            if (string.IsNullOrEmpty(sbTexture.ToString()))
            {
                return null;
            }
            else
            {
                return sbTexture.ToString();
            }
        }
        protected void InitStore(object sender, Ext.Net.StoreReadDataEventArgs e)
        {
            Ext.Net.Store store = gpnl.GetStore();
            // Loads the whole material list and keeps only exact, case-sensitive matches of the
            // current name.
            store.DataSource = _bllMaterial.GetMaterialList().Where(x=>x.MATERIAL_NAME==wucMaterial.Text);
            store.DataBind();
        }
        [Ext.Net.DirectMethod]
        public void Delete(string Values)
        {
            // Each row in Values must carry a MATERIAL_ID key; an empty array returns without
            // deleting anything.
            Dictionary<string, string>[] records = Ext.Net.JSON.Deserialize<Dictionary<string, string>[]>(Values);
            if (records.Count() == 0)
            {
                return;
            }
            foreach (Dictionary<string, string> record in records)
            {
                _bllMaterial.DeleteMaterial(record["MATERIAL_ID"]);
            }
            // Reloads the grid's store so the deleted rows disappear.
            gpnl.GetStore().Reload();
        }
    }
}
