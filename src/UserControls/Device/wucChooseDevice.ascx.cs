/*
 * Device picker control: a combo box of devices plus a text field that shows the device
 * description. Page_Load shows or hides that field from DeviceDscrVisible. cbxDevice_Event copies
 * the chosen item's value into the field and raises SelectChanged. SetDeviceById loads a device by
 * its number and makes it the current selection, so the combo need not have loaded it first. Value
 * reads the selected item's Text, and Text reads its Value.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Ext;
using Ext.Net;

namespace ALSAREL.Site.UserControls.Device
{
    public partial class wucChooseDevice : System.Web.UI.UserControl
    {

        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every load, so DeviceDscrVisible must be set before Page_Load, for example
            // from markup.
            IsVisible();
        }

        public string Label   
        {
            get
            {
                return this.cbxDeviceId.FieldLabel;
            }
            set
            {
                this.cbxDeviceId.FieldLabel = value;
            }
        }

        public string Value
        {
            get
            {
                return this.cbxDeviceId.SelectedItem.Text;
            }
            set
            {
                this.cbxDeviceId.SelectedItem.Text = value;
            }
        }

        public Unit Width
        {
            get
            {
                return this.cbxDeviceId.Width;
            }
            set
            {
                this.cbxDeviceId.Width = value;
            }
        }


        public string Text
        {
            get
            {
                return this.cbxDeviceId.SelectedItem.Value;
            }
            set
            {
                this.cbxDeviceId.SelectedItem.Value = value;
            }
        }


        public string Dscr
        {
            get
            {
                return this.lblDeviceName.Text;
            }
            set
            {
                this.lblDeviceName.Text = value;
            }
        }

        /// <summary>
        /// 控制设备描述是否显示
        /// </summary>
        public bool DeviceDscrVisible { get; set; }

        /// <summary>
        /// 控制是否可见
        /// </summary>
        public void IsVisible()
        {
            if (DeviceDscrVisible)
                this.lblDeviceName.Show();
            else
                this.lblDeviceName.Hide();
        }

        public event SelectChangedHandle SelectChanged;
        public delegate void SelectChangedHandle(object sender, SelectChangeEventArgs e);

        protected void cbxDevice_Event(object sender, DirectEventArgs e)
        {
            // The selected item's value holds the device name, as SetDeviceById inserts items that
            // way, so the description field shows the name.
            this.lblDeviceName.Text = this.cbxDeviceId.SelectedItem.Value;
            if (SelectChanged != null)
                SelectChanged(this, new SelectChangeEventArgs(cbxDeviceId.SelectedItem.Text, cbxDeviceId.SelectedItem.Value));
        }

        public void SetDeviceById(string deviceId)
        {
            ALSAREL.Core.Bussiness.EAMS.bllDevice bll = new Core.Bussiness.EAMS.bllDevice();
            ALSAREL.Core.Model.EAM_DEVICE_INFO device = bll.GetDeviceInfoByNo(deviceId);
             
            // An unknown number leaves the combo and the description unchanged.
            if (device != null)
            {

                // Puts the device first with its number as text and its name as value, then
                // selects it by text so the combo shows it.
                this.cbxDeviceId.InsertItem(0, deviceId, device.DEVICE_NAME);
                cbxDeviceId.SelectedItems.Clear();
                cbxDeviceId.SelectedItems.Add(new Ext.Net.ListItem
                {
                    Text = deviceId
                });
                // UpdateSelectedItems sends the new selection to the client.
                cbxDeviceId.UpdateSelectedItems();
                this.lblDeviceName.Text = device.DEVICE_NAME;
            }
        }

        /// <summary>
        /// Carries a selection to SelectChanged handlers; both values are fixed at construction.
        /// </summary>
        public class SelectChangeEventArgs : EventArgs
        {
            private string deviceId;
            private string deviceName;

            public SelectChangeEventArgs(string deviceId, string deviceName)
            {
                this.deviceId = deviceId;
                this.deviceName = deviceName;
            }

            public string DeviceId
            {
                get
                {
                    return this.deviceId;
                }
            }

            public string DeviceName
            {
                get
                {
                    return this.deviceName;
                }
            }
        }
    }
}
