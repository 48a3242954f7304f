/*
 * Records one lubrication entry against a point. On the first full load, PointID is required and
 * fills a read-only summary of the point, including the most recent add and change times and when
 * each is next due. A PID then loads an existing record; without one, the actual oil defaults to
 * the point's standard oil and the date and time default to now. Save rebuilds the record entirely
 * from the controls and inserts or updates it by P_ID. The page derives from Page rather than
 * PageBase, so it reads the user through PageBase.LoginUserInfo.
 */
using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness.EAMS;
using ALSAREL.Core.Model;
using Ext.Net;
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace ALSAREL.Site.EAMS.Maintenance
{
    public partial class LubricationRecordEdit : System.Web.UI.Page
    {
        bllOil _bllOil = new bllOil();
        bllLubrication _bllLubrication = new bllLubrication();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                if (Request["PointID"] != null)
                {
                    this.hdnPointID.Text = Request["PointID"].ToString();
                    InitPointInfo(this.hdnPointID.Text);
                    if (Request["PID"] != null)
                    {
                        SetForm(Request["PID"]);
                    }
                    else
                    {
                        // A new record starts with the point's standard oil, copied from the
                        // fields that InitPointInfo has just filled, so that call must come first.
                        this.ddfActuralOilID.Text = this.ddfStandardOilID.Text;
                        this.ddfActuralOilID.Value = this.ddfStandardOilID.Value;
                        this.dfdLubricationDate.Value = DateTime.Today;
                        // The time of day is kept separately as the span since midnight; at 09:15
                        // this gives 9 h 15 min, which Save adds back to the date.
                        this.tmdLubricationTime.SelectedTime = DateTime.Now.Subtract(DateTime.Today);
                    }
                }
            }
        }

        #region 保存
        [DirectMethod]
        public void Save()
        {
            bool flag = false;
            ALSAREL.Core.Model.EAM_LUBRICATION_RECORD model = new ALSAREL.Core.Model.EAM_LUBRICATION_RECORD();
            model.P_ID = this.hdnPID.Text;
            model.POINT_ID = this.hdnPointID.Text;
            // Convert.ToDecimal turns a null control value into 0, both here and for the actual
            // amount below.
            model.OPERATE_TYPE = Convert.ToDecimal(this.cbxOperateType.Value);
            model.ACTUAL_OIL_ID = this.ddfActuralOilID.Value.ToString();
            model.ACTUAL_OIL_NAME = this.ddfActuralOilID.Text;
            model.ACTUAL_AMOUNT = Convert.ToDecimal(this.nfdActualAmount.Value);
            // Adds the selected time span to the date field's value, so a date plus 14:30 gives
            // that day at 14:30.
            model.LUBRICATE_DATE = Convert.ToDateTime(this.dfdLubricationDate.Value).Add(this.tmdLubricationTime.SelectedTime);
            model.REMARK = this.txaRemark.Text;
            model.CREATE_DATE = DateTime.Now;
            model.CREATE_USER = new PageBase.LoginUserInfo().UserID;

            // A hdnPID with no stored record leads to an insert under a fresh GUID; a hdnPID that
            // matches a record updates that record.
            if (_bllLubrication.GetLubricationRecordByPID(model.P_ID) == null)
            {
                model.P_ID = CommonHelper.GetGuid;
                flag = _bllLubrication.AddLubricationRecord(model);
            }
            else
            {
                flag = _bllLubrication.UpdateLubricationRecord(model);
            }
            if (flag)
            {
                ShowMsgHelper.ShowMessageBoxAlert("成功", "<font color='green'>保存成功！</font>");
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>保存失败！</font>");
            }
        }
        #endregion

        #region 设置表单内容
        /// <summary>
        /// Fills the read-only point summary from the first row of the point query; with no rows,
        /// every field stays empty. Type, way and unit are shown through their _DSCR description
        /// columns rather than their codes.
        /// </summary>
        private void InitPointInfo(string pointID)
        {
            DataTable dt = _bllLubrication.GetLubricationPointInfo(pointID);
            if (dt.Rows.Count > 0)
            {
                DataRow dr = dt.Rows[0];
                this.tfdDeviceNo.Text = dr["DEVICE_NO"].ToString();
                this.tfdDeviceName.Text = dr["DEVICE_NAME"].ToString();
                this.tfdPointNo.Text = dr["POINT_NO"].ToString();
                this.tfdPosition.Text = dr["POSITION"].ToString();
                this.tfdDescription.Text = dr["DESCRIPTION"].ToString();
                this.tfdLubricationType.Text = dr["LUBRICATION_TYPE_DSCR"].ToString();
                this.tfdLubricationWay.Text = dr["LUBRICATION_WAY_DSCR"].ToString();
                ALSAREL.Core.Model.EAM_OIL oil = _bllLubrication.GetLubricationOilByID(dr["STANDARD_OIL_ID"].ToString());
                this.ddfStandardOilID.Value = (oil == null) ? "" : oil.OIL_ID;
                this.ddfStandardOilID.Text = (oil == null) ? "" : oil.OIL_NAME;
                this.tfdMeterUnit.Text = dr["METER_UNIT_DSCR"].ToString();
                this.tfdStandardAddAmount.Text = dr["STANDARD_ADD_AMOUNT"].ToString();
                this.tfdAddCycle.Text = dr["ADD_CYCLE"].ToString();
                this.tfdAdddAdvanceHour.Text = dr["ADD_ADVANCE_HOUR"].ToString();
                // The second argument is 1 for the add fields here and 2 for the change fields
                // below.
                var addDate = _bllLubrication.GetRecentLubricationDate(pointID, 1);
                this.tfdRecentAddTime.Text = addDate.HasValue ? Convert.ToDateTime(addDate).ToString("yyyy-MM-dd HH:mm:ss") : "";
                // The next due time is the recent time plus the cycle read as hours; a cycle of 72
                // puts it three days later. It stays empty when either the recent time or the
                // cycle is missing.
                this.tfdNextAddTime.Text = (addDate.HasValue && !string.IsNullOrEmpty(this.tfdAddCycle.Text)) ? Convert.ToDateTime(addDate).AddHours(Convert.ToDouble(this.tfdAddCycle.Text)).ToString("yyyy-MM-dd HH:mm:ss") : "";
                this.tfdStandardChangeAmount.Text = dr["STANDARD_CHANGE_AMOUNT"].ToString();
                this.tfdChangeCycle.Text = dr["CHANGE_CYCLE"].ToString();
                this.tfdChangeAdvanceHour.Text = dr["CHANGE_ADVANCE_HOUR"].ToString();
                var changeDate = _bllLubrication.GetRecentLubricationDate(pointID,2);
                this.tfdRecentChangeTime.Text = changeDate.HasValue ? Convert.ToDateTime(changeDate).ToString("yyyy-MM-dd HH:mm:ss") : "";
                this.tfdNextChangeTime.Text = (changeDate.HasValue && !string.IsNullOrEmpty(this.tfdChangeCycle.Text)) ? Convert.ToDateTime(changeDate).AddHours(Convert.ToDouble(this.tfdChangeCycle.Text)).ToString("yyyy-MM-dd HH:mm:ss") : "";
            }
        }

        /// <summary>
        /// Loads an existing record and splits the stored LUBRICATE_DATE back into its date part
        /// and its time-of-day span, the reverse of Save. When no date is stored, both fields stay
        /// unset, because Page_Load skipped the defaults.
        /// </summary>
        private void SetForm(string pid)
        {
            ALSAREL.Core.Model.EAM_LUBRICATION_RECORD model = _bllLubrication.GetLubricationRecordByPID(pid);
            if (model != null)
            {
                this.hdnPID.Text = model.P_ID;
                this.cbxOperateType.Value = model.OPERATE_TYPE;
                this.ddfActuralOilID.Value =  model.ACTUAL_OIL_ID;
                this.ddfActuralOilID.Text = model.ACTUAL_OIL_NAME;
                this.nfdActualAmount.Value = model.ACTUAL_AMOUNT;
                if (model.LUBRICATE_DATE.HasValue)
                {
                    var ld = Convert.ToDateTime(model.LUBRICATE_DATE);
                    this.dfdLubricationDate.Value = ld.Date;
                    this.tmdLubricationTime.SelectedTime = ld.Subtract(ld.Date);
                }
                this.txaRemark.Text = model.REMARK;
            }
        }
        #endregion

        #region 绑定油品
        /// <summary>
        /// Store read handler for the oil picker; it binds the full oil list on every read.
        /// </summary>
        protected void BindOil(object sender, StoreReadDataEventArgs e)
        {
            sreOil.DataSource = _bllOil.getEAM_OIL();
            sreOil.DataBind();
        }
        #endregion

    }
}
