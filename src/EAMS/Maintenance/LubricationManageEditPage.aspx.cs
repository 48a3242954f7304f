/*
 * Edits one lubricating oil record chosen by the OIL_ID query-string value. On the first request
 * the record is loaded into the form and its id is locked. The save handler repeats the add page's
 * required-field checks. It then rebuilds an EAM_OIL from every field, including the creator,
 * creation date and sequence shown on the form, and passes it to bllOil for update.
 */
using System;
using ALSAREL.Core.Bussiness.EAMS;
using ALSAREL.Core.Model;

namespace ALSAREL.Site.EAMS.Maintenance
{
    public partial class LubricationManageEditPage : System.Web.UI.Page
    {
        bllOil _bllOil = new bllOil();
        EAM_OIL EamOil = new EAM_OIL();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only the initial request loads data, so on postbacks the fields keep the user's
            // edits instead of being overwritten by a reload.
            if (!IsPostBack)
            {
                // OIL_ID must be present in the query string. The id is put in the text box before
                // the lookup, so it shows even when no record matches.
                txtOIL_ID.Text = Request.QueryString["OIL_ID"].ToString();
                loadPageInfo(txtOIL_ID.Text);
            }
        }
        private void loadPageInfo(string OilID)
        {
            // Every match is copied into the same fields. With several results the last one wins;
            // with none the form stays blank apart from the id.
            foreach (EAM_OIL oil in _bllOil.getEAM_OILByID(OilID))
            {
                txtOIL_ID.Text = oil.OIL_ID;
                // The id is locked because the update uses it to find the row to change.
                txtOIL_ID.ReadOnly = true;
                txtOIL_NAME.Text = oil.OIL_NAME;
                cbxOIL_TYPE.SelectedItem.Value = oil.OIL_TYPE.ToString();
                txtOIL_USEWAY.Text = oil.OIL_USEWAY.ToString();
                txtOIL_RANK.Text = oil.OIL_RANK;
                txtMANUFACTURER.Text = oil.MANUFACTURER;
                txtSUPPLIER.Text = oil.SUPPLIER;
                txtMANUFACTURING_NO.Text = oil.MANUFACTURING_NO;
                datePRODUCTION_DATE.Text = oil.PRODUCTION_DATE.ToString();
                txtOIL_SPEC.Text = oil.OIL_SPEC;
                numOIL_PRICE.Text = oil.OIL_PRICE.ToString();
                txtCREATE_USER.Text = oil.CREATE_USER;
                txtCREATE_DATE.Text = oil.CREATE_DATE.ToString();
                txtSEQ.Text = oil.OIL_SEQ.ToString();
                txtDESC.Text = oil.OIL_DESC;
            }
        }
        protected void btnLubricateEditSave_Click(object sender, EventArgs e)
        {
            if (txtOIL_ID.Text == "")
            {
                Ext.Net.X.Msg.Alert("提示", "油料编号不能为空！").Show();
            }
            else if (datePRODUCTION_DATE.Text == "")
            {
                Ext.Net.X.Msg.Alert("提示", "出厂日期不能为空！").Show();
            }
            else if (numOIL_PRICE.Text == "")
            {
                Ext.Net.X.Msg.Alert("提示", "油料价格不能为空！").Show();
            }
            else
            {
                EamOil.OIL_ID = txtOIL_ID.Text;
                EamOil.OIL_NAME = txtOIL_NAME.Text;
                EamOil.OIL_TYPE = Convert.ToInt32(cbxOIL_TYPE.SelectedItem.Value);
                // Unlike the add page, use-way is parsed from its text box, so the box must hold
                // an integer.
                EamOil.OIL_USEWAY = Convert.ToInt32(txtOIL_USEWAY.Text);
                EamOil.OIL_RANK = txtOIL_RANK.Text;
                EamOil.MANUFACTURER = txtMANUFACTURER.Text;
                EamOil.SUPPLIER = txtSUPPLIER.Text;
                EamOil.MANUFACTURING_NO = txtMANUFACTURING_NO.Text;
                EamOil.PRODUCTION_DATE = Convert.ToDateTime(datePRODUCTION_DATE.Text);
                EamOil.OIL_SPEC = txtOIL_SPEC.Text;
                EamOil.OIL_PRICE = Convert.ToDecimal(numOIL_PRICE.Text);
                // Creator, creation date and sequence are taken from the values loaded earlier
                // rather than restamped, so an update keeps the record's original audit values and
                // position.
                EamOil.CREATE_USER = txtCREATE_USER.Text;
                EamOil.CREATE_DATE = Convert.ToDateTime(txtCREATE_DATE.Text);
                EamOil.OIL_SEQ = Convert.ToInt32(txtSEQ.Text);
                EamOil.OIL_DESC = txtDESC.Text;
                // Success means bllOil reports more than zero rows changed.
                if (_bllOil.updateEAM_OIL(EamOil) > 0)
                {
                    Ext.Net.X.Msg.Alert("提示", "修改成功！").Show();
                }
                else
                {
                    Ext.Net.X.Msg.Alert("提示", "修改失败！").Show();
                }
            }
        }
    }
}
