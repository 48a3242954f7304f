/*
 * Adds a lubricating oil record. The save handler checks that id, production date and price are
 * filled in. It then copies the form into the page's EAM_OIL instance and stamps creator, creation
 * time and the next sequence number. It reports success when bllOil reports more than zero rows
 * inserted.
 */
using System;
using ALSAREL.Core.Bussiness.EAMS;
using ALSAREL.Core.Model;

namespace ALSAREL.Site.EAMS.Maintenance
{
    public partial class LubricationManageAddPage : System.Web.UI.Page
    {
        bllOil _bllOil = new bllOil();
        EAM_OIL EamOil = new EAM_OIL();
        protected void Page_Load(object sender, EventArgs e)
        {
        }
        protected void btnLubricateAddSave_Click(object sender, EventArgs e)
        {
            // The checks run in order and stop at the first empty field, so one click shows at
            // most one alert.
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
                // New records always start with use-way 0; the form's use-way field is not read
                // here.
                EamOil.OIL_USEWAY = 0;
                EamOil.OIL_RANK = txtOIL_RANK.Text;
                EamOil.MANUFACTURER = txtMANUFACTURER.Text;
                EamOil.SUPPLIER = txtSUPPLIER.Text;
                EamOil.MANUFACTURING_NO = txtMANUFACTURING_NO.Text;
                EamOil.PRODUCTION_DATE = Convert.ToDateTime(datePRODUCTION_DATE.Text);
                EamOil.OIL_SPEC = txtOIL_SPEC.Text;
                EamOil.OIL_PRICE = Convert.ToDecimal(numOIL_PRICE.Text);
                EamOil.CREATE_USER = new PageBase.LoginUserInfo().UserID;
                EamOil.CREATE_DATE = DateTime.Now;
                // The sequence is one past the current maximum, so if the highest OIL_SEQ is 7 the
                // new record gets 8.
                EamOil.OIL_SEQ = _bllOil.getEAM_OILMAXSEQ() + 1;
                EamOil.OIL_DESC = txtDESC.Text;
                if (_bllOil.addEAM_OIL(EamOil) > 0)
                {
                    Ext.Net.X.Msg.Alert("提示", "保存成功！").Show();
                }
                else
                {
                    Ext.Net.X.Msg.Alert("提示", "保存失败！").Show();
                }
            }
        }
    }
}
