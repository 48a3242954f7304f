/*
 * Material picker control: a combo box of materials with three text fields for the name, spec and
 * texture descriptions, each shown or hidden by its own flag when the control loads. Choosing an
 * item, or calling SetMaterialById, looks the material up through bllManufacture. The first
 * returned row fills SectionId and the fields from its section_id, spec_dscr and texture_dscr
 * columns. A selection also raises SelectChanged. Value reads the selected item's Text, and Text
 * reads its Value.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Ext;
using Ext.Net;

namespace ALSAREL.Site.UserControls
{
    public partial class wucChooseMaterial : System.Web.UI.UserControl
    {
         
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every load, so the three visibility flags must be set before Page_Load; any
            // flag left false hides its field.
            IsVisible();
        }

        public string Label
        {
            get
            {
               return  this.cbxMaterialId.FieldLabel;
            }
            set
            {
                 this.cbxMaterialId.FieldLabel = value;
            }
        }

        public string Value
        {
            get
            {
               return  this.cbxMaterialId.SelectedItem.Text;
            }
            set
            {
                this.cbxMaterialId.SelectedItem.Text = value;
            }
        }

        public Unit Width
        {
            get
            {
                return this.cbxMaterialId.Width;
            }
            set
            {
                this.cbxMaterialId.Width = value;
            }
        }


        public string Text 
        {
            get
            {
               return  this.cbxMaterialId.SelectedItem.Value;
            }
            set
            {
                this.cbxMaterialId.SelectedItem.Value = value;
            }
        }

        public string Dscr
        {
            get
            {
                return this.lblMaterialName.Text;
            }
            set
            {
                this.lblMaterialName.Text = value;
            }
        }
        
        public string SpecDscr
        {
            get
            {
                return this.lblSpecDscr.Text;
            }
            set
            {
                this.lblSpecDscr.Text = value;
            }
        }

        public string TextureDscr
        {
            get
            {
                return this.lblTextureDscr.Text;
            }
            set
            {
                this.lblTextureDscr.Text = value;
            }
        }

        /// <summary>
        /// An ordinary property: it is filled only during the request that picks or sets a material
        /// and is not kept across requests.
        /// </summary>
        public string SectionId { get; set; }

        /// <summary>
        /// 控制物料描述是否显示
        /// </summary>
        public bool MaterialDscrVisible { get; set; }

        /// <summary>
        /// 控制图号是否显示
        /// </summary>
        public bool SpecDscrVisible { get; set; }

        /// <summary>
        /// 控制版本是否显示
        /// </summary>
        public bool TextureDscrVisible { get; set; }

        /// <summary>
        /// 控制是否可见
        /// </summary>
        public void IsVisible()
        {
            if (MaterialDscrVisible)
                this.lblMaterialName.Show();
            else
                this.lblMaterialName.Hide();
            if (SpecDscrVisible)
                this.lblSpecDscr.Show();
            else
                this.lblSpecDscr.Hide();
            if (TextureDscrVisible)
                this.lblTextureDscr.Show();
            else
                this.lblTextureDscr.Hide();
        }

        public event SelectChangedHandle SelectChanged;
        public delegate void SelectChangedHandle(object sender, SelectChangeEventArgs e);

        protected void cbxMaterial_Event(object sender, DirectEventArgs e)
        {
            // The item's value holds the material name, as inserted by SetMaterialById, so the
            // name field shows it.
            this.lblMaterialName.Text = this.cbxMaterialId.SelectedItem.Value;
            ALSAREL.Core.Bussiness.MMS.bllManufacture bll = new Core.Bussiness.MMS.bllManufacture();
            // The selected item's text is the material id used for the lookup.
            DataTable dtMetarial = bll.GetMaterialInfoById(this.cbxMaterialId.SelectedItem.Text);
            // With no row found, SectionId, spec and texture keep their earlier values. The name
            // field is still updated and SelectChanged still fires.
            if (dtMetarial.Rows.Count > 0)
            {
                this.SectionId = dtMetarial.Rows[0]["section_id"].ToString();
                this.lblSpecDscr.Text = dtMetarial.Rows[0]["spec_dscr"].ToString();
                this.lblTextureDscr.Text = dtMetarial.Rows[0]["texture_dscr"].ToString();
            }
            if (SelectChanged != null)
                SelectChanged(this, new SelectChangeEventArgs(cbxMaterialId.SelectedItem.Text, cbxMaterialId.SelectedItem.Value));
        }

        public void SetMaterialById(string materialId)
        {
            ALSAREL.Core.Bussiness.MMS.bllManufacture bll = new Core.Bussiness.MMS.bllManufacture();
            DataTable dtMetarial = bll.GetMaterialInfoById(materialId);
            // An unknown id changes nothing.
            if (dtMetarial.Rows.Count > 0)
            {

                // Inserts the material first with its id as text and its name as value, then
                // selects it by text so the combo shows it.
                this.cbxMaterialId.InsertItem(0, materialId, dtMetarial.Rows[0]["material_name"].ToString());
                cbxMaterialId.SelectedItems.Clear();
                cbxMaterialId.SelectedItems.Add(new Ext.Net.ListItem
                {
                    Text = materialId
                });
                // UpdateSelectedItems sends the new selection to the client.
                cbxMaterialId.UpdateSelectedItems();
                this.lblMaterialName.Text = dtMetarial.Rows[0]["material_name"].ToString();
                this.SectionId = dtMetarial.Rows[0]["section_id"].ToString();
                this.lblSpecDscr.Text = dtMetarial.Rows[0]["spec_dscr"].ToString();
                this.lblTextureDscr.Text = dtMetarial.Rows[0]["texture_dscr"].ToString();
            }
        }

        /// <summary>
        /// Hands the material id and name to SelectChanged handlers; both are read-only after
        /// construction.
        /// </summary>
        public class SelectChangeEventArgs : EventArgs
        {
            private string materialId;
            private string materialName;

            public SelectChangeEventArgs(string materialId, string materialName)
            {
                this.materialId = materialId;
                this.materialName = materialName;
            }

            public string MaterialId
            {
                get
                {
                    return this.materialId;
                }
            }

            public string MaterialName
            {
                get
                {
                    return this.materialName;
                }
            }
        }
    }
}
