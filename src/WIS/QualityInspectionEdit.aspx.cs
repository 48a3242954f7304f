/*
 * Edit form for a check type. A checktype_id query value of "null" means a new record (IsEdit
 * "0"); otherwise the first non-Ajax load fills both text fields from GetCheckTypeByID. Saving
 * builds the model from the query and posted form values and calls EditCheckType.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ext.Net;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Model;
using ALSAREL.Core.Bussiness.WIS;

namespace ALSAREL.Site.WIS
{
    public partial class QualityInspectionEdit : PageBase
    {
        private string checktype_id;
        bllchecktype _bllchecktype = new bllchecktype();
        WIS_checktype _WIS_checktype=new WIS_checktype();
        
        protected void Page_Load(object sender, EventArgs e)
        {
            // A missing checktype_id throws here. IsEdit is recomputed on every request, Ajax ones
            // included.
            checktype_id=Request.QueryString["checktype_id"].ToString();
            if (checktype_id == "null")
            {
                IsEdit.Text = "0";
            }
            else
            {
                IsEdit.Text = "1";
            }

            if (!X.IsAjaxRequest)
            {
               
                if (IsEdit.Text == "1")
                {
                    InitStore(checktype_id);

                }
            }
        }

        //绑定数据
        public void InitStore(string checktype_id)
        {
            _WIS_checktype = _bllchecktype.GetCheckTypeByID(checktype_id);
            txtTypecode.Text = _WIS_checktype.typecode;
            txtTypename.Text = _WIS_checktype.typename;
        }
        

        //编辑检验信息
        protected void BtnEditQualityInspection_Click(object sender, DirectEventArgs e)
        {
            // _WIS_checktype is a new object on each request, so only these three properties carry
            // values. In new mode checktype_id is the text "null". The posted keys typecode and
            // typename must exist, or ToString throws.
            _WIS_checktype.checktype_id = Request.QueryString["checktype_id"].ToString();
            _WIS_checktype.typecode = Request.Form["typecode"].ToString();
            _WIS_checktype.typename = Request.Form["typename"].ToString();
            _bllchecktype.EditCheckType(_WIS_checktype);
            X.Msg.Alert("提示","保存成功！").Show();
        }
    }
}
