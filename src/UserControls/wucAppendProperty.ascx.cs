/*
 * Builds a panel of extra-property fields from definitions returned by the append business class,
 * and can load and save their values for one record key. Control type "1" gives a text field, "2"
 * a read-only drop-down and "3" a date field; any other code gives no field. Each field's ID is
 * its PROPERTY_ID, and saving relies on that to find the field again. Page_Load builds empty
 * fields unless GetAppendProperty has already run in the same request.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Model;
using ALSAREL.Component.Tools.DotNetCode;
using Ext.Net;

namespace ALSAREL.Site.UserControls
{
	public class wucAppendProperty : System.Web.UI.UserControl
	{
		protected Ext.Net.Panel panelControl;

		/// <summary>
		/// Selects which set of property definitions the business class returns.
		/// </summary>
		public string PROPERTY_FUNCTION_ID
		{
			get;
			set;
		}

		/// <summary>
		/// 一行的列个数
		/// </summary>
		public int COLUMN_COUNT
		{
			get;
			set;
		}
		/// <summary>
		/// GetAppendProperty sets this flag. The host page's Load runs before this control's Load,
		/// so a host that calls GetAppendProperty in its own Page_Load stops InitControl from
		/// adding a second set of fields.
		/// </summary>
		private bool isExit = false;

		private bllAppend _bllAppend = new bllAppend();
		protected void Page_Load(object sender, EventArgs e)
		{
			InitControl();
		}

		protected void InitControl()
		{
			if (!isExit)
			{
				// An empty key asks for the definitions without any saved values.
				DataTable ds = _bllAppend.GetPropertyAndValue(this.PROPERTY_FUNCTION_ID, "");

				foreach (DataRow item in ds.Rows)
				{
					if (item["PROPERTY_CONTROL_TYPE"].ToString() == "1")
					{
						//文本框
						TextField tf = CreateTextField(item["PROPERTY_ID"].ToString(), item["PROPERTY_NAME"].ToString(), item["PROPERTY_CONTROL_VALITADOR"].ToString());
						this.panelControl.Items.Add(tf);
					}
					else if (item["PROPERTY_CONTROL_TYPE"].ToString() == "2")
					{
						//下拉框
						ComboBox cb = CreateComboBox(item["PROPERTY_ID"].ToString(), item["PROPERTY_NAME"].ToString(), item["PROPERTY_CONTROL_VALITADOR"].ToString(), item["PROPERTY_CONTROL_DATASOURCE"].ToString());
						this.panelControl.Items.Add(cb);
					}
					else if (item["PROPERTY_CONTROL_TYPE"].ToString() == "3")
					{
						//日期控件
						DateField df = CreateDateField(item["PROPERTY_ID"].ToString(),item["PROPERTY_NAME"].ToString(), item["PROPERTY_CONTROL_VALITADOR"].ToString());
						this.panelControl.Items.Add(df);
					}
				}
			}
		}

		protected TextField CreateTextField(string id, string label, string validator)
		{
			TextField tf = new TextField();
			tf.ID = id;
			tf.FieldLabel = label;
			tf.LabelAlign = LabelAlign.Right;
			// The width is a fraction of the row: COLUMN_COUNT 3 gives 1/3 rounded to 0.33, and 0
			// falls back to 0.5, which is two fields per row.
			tf.ColumnWidth = COLUMN_COUNT == 0 ? 0.5 : Math.Round(1.00 / COLUMN_COUNT, 2, MidpointRounding.AwayFromZero);
			tf.Margin = 5;
			// Validator names are matched exactly and case-sensitively; "NotNull" makes the field
			// required, and other names pick a regex in SetRegex.
			if (validator.Equals("NotNull"))
			{
				tf.AllowBlank = false;
			}
			else
			{
				SetRegex(tf, validator);
			}
			return tf;
		}

		protected ComboBox CreateComboBox(string id, string label, string validator, string datasource)
		{
			ComboBox cb = new ComboBox();
			cb.ID = id;
			cb.FieldLabel = label;
			cb.LabelAlign = LabelAlign.Right;
			cb.ColumnWidth = COLUMN_COUNT == 0 ? 0.5 : Math.Round(1.00 / COLUMN_COUNT, 2, MidpointRounding.AwayFromZero);
			cb.Margin = 5;
			// Not editable, so the user can only pick one of the listed values.
			cb.Editable = false;
			// The data source is pipe-separated: "A|B|C" gives three items with "A" preselected,
			// and an empty source gives one blank item because Split returns a single empty
			// string.
			string[] data = datasource.Split('|');
			if (data.Length > 0)
			{
				foreach (string txt in data)
				{
					Ext.Net.ListItem li = new Ext.Net.ListItem();
					li.Text = txt;
					cb.Items.Add(li);
				}
				cb.Text = data[0];
			}
			// Drop-downs and date fields only take "NotNull"; other validator names are ignored
			// for them.
			if (validator.Equals("NotNull"))
			{
				cb.AllowBlank = false;
			}
			return cb;
		}

		protected DateField CreateDateField(string id, string label, string validator)
		{
			DateField df = new DateField();
			df.ID = id;
			df.FieldLabel = label;
			df.LabelAlign = LabelAlign.Right;
			df.ColumnWidth = COLUMN_COUNT == 0 ? 0.5 : Math.Round(1.00 / COLUMN_COUNT, 2, MidpointRounding.AwayFromZero);
			df.Margin = 5;
			if (validator.Equals("NotNull"))
			{
				df.AllowBlank = false;
			}
			return df;
		}

		/// <summary>
		/// The pattern and message for each name come from ValidateUtil; an unrecognised name
		/// leaves the field without a regex.
		/// </summary>
		protected void SetRegex(TextField tf, string validator)
		{
			if (validator == "Num")
			{
				tf.Regex = ValidateUtil.strRegNumberSign;
				tf.RegexText = ValidateUtil.strRegNumberSignText;
			}
			else if (validator == "Double")
			{
				tf.Regex = ValidateUtil.strRegDecimalSign;
				tf.RegexText = ValidateUtil.strRegDecimalSignText;
			}
			else if (validator == "Phone")
			{
				tf.Regex = ValidateUtil.strRegPhone;
				tf.RegexText = ValidateUtil.strRegPhoneText;
			}
			else if (validator == "Mobile")
			{
				tf.Regex = ValidateUtil.strRegMobile;
				tf.RegexText = ValidateUtil.strRegMobileText;
			}
			else if (validator == "Email")
			{
				tf.Regex = ValidateUtil.strRegEmail;
				tf.RegexText = ValidateUtil.strRegEmailText;
			}
			else if (validator == "IP")
			{
				tf.Regex = ValidateUtil.strRegIp;
				tf.RegexText = ValidateUtil.strRegIpText;
			}
			else if (validator == "Url")
			{
				tf.Regex = ValidateUtil.strRegUrl;
				tf.RegexText = ValidateUtil.strRegUrlText;
			}
		}

		public static void test()
		{
		}
		/// <summary>
		/// 获取扩展属性
		/// </summary>
		/// <param name="PROPERTYINSTANCE_KEY"></param>
		public void GetAppendProperty(string PROPERTYINSTANCE_KEY)
		{
			// The panel is cleared first because Page_Load may already have added fields with the
			// same PROPERTY_ID-based IDs.
			panelControl.Items.Clear();
			DataTable ds = _bllAppend.GetPropertyAndValue(this.PROPERTY_FUNCTION_ID, PROPERTYINSTANCE_KEY);

			foreach (DataRow item in ds.Rows)
			{
				if (item["PROPERTY_CONTROL_TYPE"].ToString() == "1")
				{
					//文本框
					TextField tf = CreateTextField(item["PROPERTY_ID"].ToString(), item["PROPERTY_NAME"].ToString(), item["PROPERTY_CONTROL_VALITADOR"].ToString());
					// The saved value for this key fills the field after it has been built.
					tf.Value = item["PROPERTYINSTANCE_VALUE"].ToString();
					this.panelControl.Items.Add(tf);
				}
				else if (item["PROPERTY_CONTROL_TYPE"].ToString() == "2")
				{
					//下拉框
					ComboBox cb = CreateComboBox(item["PROPERTY_ID"].ToString(), item["PROPERTY_NAME"].ToString(), item["PROPERTY_CONTROL_VALITADOR"].ToString(), item["PROPERTY_CONTROL_DATASOURCE"].ToString());
					cb.Value = item["PROPERTYINSTANCE_VALUE"].ToString();
					this.panelControl.Items.Add(cb);
				}
				else if (item["PROPERTY_CONTROL_TYPE"].ToString() == "3")
				{
					//日期控件
					DateField df = CreateDateField(item["PROPERTY_ID"].ToString(), item["PROPERTY_NAME"].ToString(), item["PROPERTY_CONTROL_VALITADOR"].ToString());
					df.Value = item["PROPERTYINSTANCE_VALUE"].ToString();
					this.panelControl.Items.Add(df);
				}
			}
			isExit = true;
		}
		/// <summary>
		/// 保存扩展属性
		/// </summary>
		/// <param name="PROPERTYINSTANCE_KEY"></param>
		public void SaveAppendProperty(string PROPERTYINSTANCE_KEY)
		{
			// The definitions are fetched again to learn which fields to read. Each field is found
			// by PROPERTY_ID, so the fields must have been built earlier in the same request, and
			// a missing one makes the cast result null and throws.
			DataTable ds = _bllAppend.GetPropertyAndValue(this.PROPERTY_FUNCTION_ID, PROPERTYINSTANCE_KEY);

			foreach (DataRow item in ds.Rows)
			{
				if (item["PROPERTY_CONTROL_TYPE"].ToString() == "1")
				{
					//文本框
					TextField tf = (TextField)panelControl.FindControl(item["PROPERTY_ID"].ToString());
					WELVALIA_APPENDPROPERTY_INSTANCE model = new WELVALIA_APPENDPROPERTY_INSTANCE();
					model.PROPERTY_ID = item["PROPERTY_ID"].ToString();
					// Every save builds a new instance with a fresh ID; how existing values for
					// the key are handled depends on SavePropertyValue.
					model.PROPERTYINSTANCE_ID = CommonHelper.GetGuid;
					model.PROPERTYINSTANCE_KEY = PROPERTYINSTANCE_KEY;
					model.PROPERTYINSTANCE_VALUE = tf.Text;
					this._bllAppend.SavePropertyValue(model);
				}
				else if (item["PROPERTY_CONTROL_TYPE"].ToString() == "2")
				{
					//下拉框
					ComboBox cb = (ComboBox)panelControl.FindControl(item["PROPERTY_ID"].ToString());
					WELVALIA_APPENDPROPERTY_INSTANCE model = new WELVALIA_APPENDPROPERTY_INSTANCE();
					model.PROPERTY_ID = item["PROPERTY_ID"].ToString();
					model.PROPERTYINSTANCE_ID = CommonHelper.GetGuid;
					model.PROPERTYINSTANCE_KEY = PROPERTYINSTANCE_KEY;
					model.PROPERTYINSTANCE_VALUE = cb.Text;
					this._bllAppend.SavePropertyValue(model);
				}
				else if (item["PROPERTY_CONTROL_TYPE"].ToString() == "3")
				{
					//日期控件
					DateField df = (DateField)panelControl.FindControl(item["PROPERTY_ID"].ToString());
					WELVALIA_APPENDPROPERTY_INSTANCE model = new WELVALIA_APPENDPROPERTY_INSTANCE();
					model.PROPERTY_ID = item["PROPERTY_ID"].ToString();
					model.PROPERTYINSTANCE_ID = CommonHelper.GetGuid;
					model.PROPERTYINSTANCE_KEY = PROPERTYINSTANCE_KEY;
					// An empty date is stored as "", and a set date as a short date string in the
					// server's current culture.
					model.PROPERTYINSTANCE_VALUE = df.Value == null ? "" : ((DateTime)df.Value).ToShortDateString();
					this._bllAppend.SavePropertyValue(model);
				}
			}
		}
	}
}
