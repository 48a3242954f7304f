/*
 * The page creates or edits one material record. On each non-Ajax request it fills the unit,
 * warehouse and sort dropdowns and keeps the Flag query value in a hidden field. When a MaterialID
 * query value is given, it loads that material with its ID locked. The client-callable Save builds
 * a BOM_MATERIAL from the posted values and checks the chosen sort. It then inserts a new ID or,
 * only when the flag is "2", updates an existing one. After a save that returns an ID, it posts
 * that material's SKU list to a WMS web service and records the outcome.
 */
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Component.Tools.ToolsModel.ApiModel;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.BOM;
using ALSAREL.Core.Bussiness.Sync;
using ALSAREL.Core.Bussiness.WMS;
using ALSAREL.Core.Model;

using Ext.Net;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;


namespace ALSAREL.Site.BOM
{
    public partial class MaterialEdit : PageBase
    {
        #region ...VarableDeclare

        private readonly bllMaterial _bllMaterial = new bllMaterial();
        private readonly bllMaterialSort _bllMaterialSort = new bllMaterialSort();
        /// <summary>
        /// These supply the warehouse combo's store, filtered by a where-clause fragment.
        /// </summary>
        private readonly bllWms_Warehouse _bllWms_Warehouse = new bllWms_Warehouse();
        private readonly bllWms_Position _bllWms_Position = new bllWms_Position();
        private readonly bllMaterialList _bllMaterialList = new bllMaterialList();//bom物料
        #endregion ...VarableDeclare

        /// <summary>
        /// The dropdown stores are bound before BindData, so the values BindData sets land on
        /// combos whose stores are already filled.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                // The hidden field carries the Flag query value into later DirectMethod calls,
                // where Save reads it to choose between updating an existing ID and rejecting it
                // as a duplicate.
                FLAG.Text = Request.QueryString["Flag"];
                BindSelect();
                BindmaterSelect();
                BindData();
            }
        }

        #region ...CustomMethod

        #region "BindData"

        private void BindData()
        {
            if (!string.IsNullOrEmpty(Request.QueryString["MaterialID"]))
            {
                // The ID is URL-decoded before lookup and the field is made read-only, so the key
                // of the loaded record cannot be edited.
                string MaterialID = System.Web.HttpUtility.UrlDecode(Request.QueryString["MaterialID"]);

                tfdMaterialID.ReadOnly = true;

                BOM_MATERIAL material1 = _bllMaterial.GetMaterial(MaterialID);

                tfdMaterialID.Text = material1.MATERIAL_ID;
                tfdMaterialName.Text = material1.MATERIAL_NAME;
                tfdMaterialDscr.Text = material1.MATERIAL_DSCR;
                tfdMaterialTexture.Text = material1.TEXTURE_DSCR;
                tfdMaterialSpec.Text = material1.SPEC_DSCR;

                // The numeric INSTOCK_FLAG is turned into a string to match the combo's item
                // values.
                cbxInstockFlag.SelectedItem.Value = material1.INSTOCK_FLAG.ToString();
                cbxMaterialRresource.SelectedItem.Value = material1.MATERIAL_RESOURCE;
                cbxMaterialType.SelectedItem.Value = material1.MATERIAL_TYPE;
                // A null sort becomes an empty string, so the combo shows no selection.
                cbxMaterialSort.Value = material1.MATERIAL_SORT == null ? "" : material1.MATERIAL_SORT;

                cbxMaterialStatus.SelectedItem.Value = material1.MATERIAL_STATUS;
                cbxMaterialUnit.SelectedItem.Value = material1.UNIT;

                tfdSeqNO.Text = material1.SEQ_NO.ToString();
                tfdAbilityNum.Text = material1.ABILITY_NUM.ToString();
                tfdCreateUser.Text = material1.CREATE_USER;
                tfdCreateDate.Text = material1.CREATE_DATE.ToString();
                tfdModifyUser.Text = material1.MODIFY_USER;
                tfdModifyDate.Text = material1.MODIFY_DATE.ToString();
                tfdRemark.Text = material1.REMARK;
                CombWarehouse.SelectedItem.Value = material1.Warehouse_id.ToString();
                txtInventory_min.Text = material1.Inventory_min.ToString();
                txtInventory_max.Text = material1.Inventory_max.ToString();

            }
            else
            {
                // For a new record, an optional sortid query value preselects the material sort.
                if (!string.IsNullOrEmpty(Request.QueryString["sortid"]))
                {

                    cbxMaterialSort.Value = Request.QueryString["sortid"].ToString();
                }

            }
        }




        #endregion

        #region "BindmaterSelect"

        /// <summary>
        /// 绑定物料分类
        /// </summary>
        public void BindmaterSelect()
        {
            bllMaterial _bllMaterial = new bllMaterial();

            // The sort combo is filled from GetMateID.
            List<BOM_MATERIAL_SORT> Mater = _bllMaterial.GetMateID();

            cbxMaterialSort.GetStore().DataSource = Mater;
            cbxMaterialSort.GetStore().DataBind();
        }

        #endregion

        #region "Save"
        /// <summary>
        /// 材料工艺栏位扩充提交方法
        /// </summary>
        [DirectMethod]
        public string Save(string ParentMaterialID, string MaterialID, string MaterialName, string MaterialDscr, string MaterialTexture, string MaterialSpec, string InstockFlag,
            string MaterialRresource, string MaterialType, string MaterialSort, string MaterialStatus, string MaterialUnit, string SeqNO, string AbilityNum,
            string CreateUser, string CreateDate, string ModifyUser, string ModifyDate, string Remark, string MaterialRresourceDscr, string MaterialTypeDscr, string MaterialSortDscr, string MaterialStatusDscr, string MaterialLength
            , string Warehouse_id, string Inventory_min, string Inventory_max)
        {
            // Posted string values are converted onto a new entity. Blank optional values become
            // null or zero rather than being parsed.
            BOM_MATERIAL material1 = new BOM_MATERIAL();
            material1.PARENT_MATERIAL_ID = ParentMaterialID;
            material1.MATERIAL_ID = MaterialID;
            material1.MATERIAL_NAME = MaterialName;
            material1.MATERIAL_DSCR = MaterialDscr;
            material1.TEXTURE_DSCR = MaterialTexture;
            material1.SPEC_DSCR = MaterialSpec;
            // INSTOCK_FLAG is set only when a value is posted; otherwise it keeps the entity's
            // default.
            if (!string.IsNullOrEmpty(InstockFlag))
                material1.INSTOCK_FLAG = double.Parse(InstockFlag);
            material1.MATERIAL_RESOURCE = MaterialRresource;
            material1.MATERIAL_TYPE = MaterialType;
            material1.MATERIAL_SORT = String.IsNullOrEmpty(MaterialSort) ? null : MaterialSort;
            // Warehouse_id is required to be an integer string, because int.Parse throws a
            // FormatException on blank or non-numeric input.
            material1.Warehouse_id = int.Parse(Warehouse_id);
            // A blank minimum or maximum is stored as 0 (for example "" gives 0 and "12.5" gives
            // 12.5).
            if (string.IsNullOrEmpty(Inventory_min))
            {
                material1.Inventory_min = double.Parse("0");
            }
            else
            {
                material1.Inventory_min = double.Parse(Inventory_min);
            }
            if (string.IsNullOrEmpty(Inventory_max))
            {
                material1.Inventory_max = double.Parse("0");
            }
            else
            {
                material1.Inventory_max = double.Parse(Inventory_max);
            }
            

            // A non-empty sort ID must match an existing sort. Otherwise an alert is shown and ""
            // is returned before anything is written.
            if (!string.IsNullOrEmpty(material1.MATERIAL_SORT))
            {
                BOM_MATERIAL_SORT model = _bllMaterialSort.GetMaterialSort(material1.MATERIAL_SORT);
                if(model == null)
                {
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("对不起", "保存失败，物料分类选择错误");
                    return "";
                }
            }
            material1.MATERIAL_STATUS = MaterialStatus;
            material1.UNIT = String.IsNullOrEmpty(MaterialUnit) ? null : MaterialUnit;
            // SeqNO and AbilityNum stay null when blank; otherwise they are parsed as int and
            // decimal.
            if (string.IsNullOrEmpty(SeqNO)) material1.SEQ_NO = null; else material1.SEQ_NO = int.Parse(SeqNO);
            if (string.IsNullOrEmpty(AbilityNum)) material1.ABILITY_NUM = null; else material1.ABILITY_NUM = Convert.ToDecimal(AbilityNum);
            // The creator and creation date from the form are kept when present and filled from
            // the current user and the current time when blank. The modifier and modify date
            // always come from the current user and the current time.
            material1.CREATE_USER = string.IsNullOrEmpty(CreateUser) ? new LoginUserInfo().UserID : CreateUser;
            material1.CREATE_DATE = string.IsNullOrEmpty(CreateDate) ? DateTime.Now : DateTime.Parse(CreateDate);
            material1.MODIFY_USER = new LoginUserInfo().UserID;
            material1.MODIFY_DATE = DateTime.Now;
            material1.REMARK = Remark;
            material1.MATERIAL_RESOURCE_DSCR = MaterialRresourceDscr;
            material1.MATERIAL_TYPE_DSCR = MaterialTypeDscr;
            material1.MATERIAL_SORT_DSCR = MaterialSortDscr;
            material1.MATERIAL_STATUS_DSCR = MaterialStatusDscr;
            material1.MATERIAL_LENGTH = String.IsNullOrEmpty(MaterialLength) ? null : MaterialLength;
            string result = "";
            // An empty ID gives an alert and "". An existing ID with flag "2" is updated. An
            // existing ID with any other flag gives a duplicate alert and "". An unknown ID is
            // inserted through SaveMaterial.
            if (!string.IsNullOrEmpty(MaterialID))
            {
                if (_bllMaterial.GetMaterial(MaterialID) != null)
                {
                    if (FLAG.Text == "2")
                    {
                        result = _bllMaterial.UpdateMaterial(material1);


                        // Only UpdateMaterial's return value becomes the result; the return of
                        // UpdateMaterialN is not used.
                        _bllMaterial.UpdateMaterialN(material1);
                    }
                    else
                    {
                        ShowMsgHelper.ShowMessageBoxAlertNoResult("对不起", "保存失败，该物料ID已经存在。");
                        return result;
                    }
                }
                else
                    result = _bllMaterial.SaveMaterial(material1);

            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("对不起", "保存失败，该物料ID不能为空");
                return result;
            }
            // A non-empty result counts as success: the returned ID is written back and locked,
            // and SKU sync follows.
            if (!string.IsNullOrEmpty(result))
            {
                tfdMaterialID.Text = result;
                tfdMaterialID.ReadOnly = true;

                SKU_CREATE_MODEL model = new SKU_CREATE_MODEL();
                bllApi ba = new bllApi();
                var list = ba.GetSkuListItembyid(result);
                // With no SKUs for this material, the web call is skipped and the success alert is
                // still shown.
                if (list.Count < 1)
                {
                    Console.WriteLine("物料同步完成");
                }
                else
                {
                    model.skuList = list;
                    // Single quotes in SKU codes are doubled, and the codes are joined with "','".
                    // For example, codes O'K and B become O''K','B when passed to updatemertaril.
                    var resultlist = list.Select(t => t.skuCode.Replace("'", "''")).ToList();
                    // The endpoint is the WebServiceUrlWms app setting with the methodcreate
                    // setting appended.
                    string url = ConfigurationManager.AppSettings["WebServiceUrlWms"].ToString();
                    string method = ConfigurationManager.AppSettings["methodcreate"].ToString();
                    string json = ALSAREL.Component.Data.WebServiceHelper.HttpApi(url + method, model, "post");
                    string resultCode = ALSAREL.Component.Data.WebServiceHelper.resultCodedata(json);
                    // A result code of "0" logs the completion with the response and marks the
                    // SKUs with status "2". Any other code logs the raw response and marks them
                    // with "-1". Either way, the save itself has already succeeded.
                    if (resultCode.ToLower() == "0")
                    {
                        ba.log("物料" + result + "同步完成" + json);
                        ba.updatemertaril(string.Join("','", resultlist), "2");
                        Console.WriteLine("物料同步完成");
                    }
                    else
                    {
                        ba.log(json);
                        ba.updatemertaril(string.Join("','", resultlist), "-1");
                    }
                }
                ShowMsgHelper.ShowMessageBoxAlertNoResult("恭喜你", "保存成功");
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("对不起", "保存失败");
            }
            // Returns the saved material ID, or "" when nothing was saved.
            return result;
        }
        #endregion

        #region "BindSelect"

        public void BindSelect()
        {
            //物料单位
            List<WELVALIA_UNIT> unitdata = _bllMaterial.GetUnit();
            foreach (WELVALIA_UNIT unit in unitdata)
            {
                unit.UNIT_NAME = unit.UNIT_NAME;
            }
            // The unit combo is filled from GetUnit.
            cbxMaterialUnit.GetStore().DataSource = unitdata;

            cbxMaterialUnit.GetStore().DataBind();

            // Only warehouses that match the " enable=0 " condition are offered.
            List<WMS_Warehouse> wms = _bllWms_Warehouse.GetModelList(" enable=0 ");
            CombWarehouse.GetStore().DataSource = wms;
            CombWarehouse.GetStore().DataBind();
        }

        #endregion


        #endregion ...CustomMethod
    }
}
