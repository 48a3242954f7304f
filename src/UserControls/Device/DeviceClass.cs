/*
 * Supplies paged device lists for the device picker. DeviceData loads device ledger rows from
 * bllDevice, filtered or in full, and maps each row to a DeviceItem. PlantsPaging lower-cases the
 * filter, sorts the items by a named field in the given direction, cuts out one page and returns
 * it with the full count.
 */
using ALSAREL.Core.Model;
using Ext.Net;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Data;
using System.Linq.Expressions;
using ALSAREL.Core.Bussiness;


namespace ALSAREL.Site.UserControls.Device
{
    public class DeviceClass
    {
        public static Ext.Net.Paging<DeviceItem> PlantsPaging(int start, int limit, String sort, String dir, String filter)
        {
           
            List<DeviceItem> plants = DeviceData(filter.ToLower(), limit);

            //排序
            if (!string.IsNullOrEmpty(sort))
            {
                // sort must exactly name a public field of DeviceItem, because it is looked up by
                // reflection with GetField. "DESC" (case-sensitive) reverses the order; any other
                // dir sorts ascending.
                plants.Sort(delegate(DeviceItem x, DeviceItem y)
                {
                    object valueLeft, valueRight;
                    int direction;
                    direction = dir == "DESC" ? -1 : 1;
                    valueLeft = x.GetType().GetField(sort).GetValue(x);
                    valueRight = y.GetType().GetField(sort).GetValue(y);

                    return System.Collections.CaseInsensitiveComparer.Default.Compare(valueLeft, valueRight) * direction;
                });
            }
            //全查询                    
            if ((start + limit) > plants.Count)
            {
                limit = plants.Count - start;
            }

            // A negative start or limit skips paging and returns every item. This also happens
            // when start is past the end, because limit then turns negative. The total is always
            // the full list size.
            List<DeviceItem> all = (start >= 0 && limit >= 0) ? plants.GetRange(start, limit) : plants;

            return new Ext.Net.Paging<DeviceItem>(all, plants.Count);
        }


        /// <summary>
        /// 绑定数据源
        /// </summary>
        /// <param name="filter"></param> 
        /// <param name="count"></param>
        /// <returns></returns>
        public static List<DeviceItem> DeviceData(string filter, int count)
        {
            ALSAREL.Core.Bussiness.EAMS.bllDevice bll = new Core.Bussiness.EAMS.bllDevice();
            List<EAM_DEVICE_INFO> list = new List<EAM_DEVICE_INFO>();
             

            // An empty filter or "*" loads the whole ledger.
            if (!string.IsNullOrEmpty(filter) && filter != "*")
            {
                list = bll.GetDeviceLedgerFilter(filter); 
            }
            else
            {
                list = bll.GetDeviceLedger();
            }
            List<DeviceItem> itemList = new List<DeviceItem>();

            foreach (EAM_DEVICE_INFO item in list)
            {
                DeviceItem newItem = new DeviceItem();
                // The item's DEVICE_ID holds the ledger's DEVICE_NO.
                newItem.DEVICE_ID = item.DEVICE_NO;
                newItem.DEVICE_NAME = item.DEVICE_NAME;
                itemList.Add(newItem);
            }

            return itemList;
        }


        /// <summary>
        /// These are fields, not properties, because PlantsPaging sorts through Type.GetField.
        /// </summary>
        public class DeviceItem
        {
            public string DEVICE_ID;
            public string DEVICE_NAME;  
        }
    }
}
