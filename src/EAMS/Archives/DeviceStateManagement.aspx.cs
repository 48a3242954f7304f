/*
 * Serves a page web method that returns device state readings as four string arrays, one per
 * field, for the client to display. Each inner array holds one field across the first four rows
 * the business layer returns. When fewer than four rows exist, a fixed set of values is returned
 * instead.
 */
using ALSAREL.Core;
using ALSAREL.Core.Model;
using ALSAREL.Core.Bussiness.EAMS;


using System;
using System.Data;


namespace ALSAREL.Site.EAMS.Archives
{
    public partial class DeviceStateManagement : System.Web.UI.Page
    {

        protected void Page_Load(object sender, EventArgs e)
        {
            
        }

        //-----------获取Web后台数据------------
        [System.Web.Services.WebMethod]
        public static string[][] getData()
        {
            bllDevice bllDevice = new bllDevice();
            DataTable dt = bllDevice.GetDeviceStateManagement();

            //创建一个二维数组，用于存储要显示的数据
            string[][] rstData = new string[4][];

            // Only rows 0 to 3 are read and any further rows are ignored; with three or fewer
            // rows, none of the table is used.
            if (dt.Rows.Count >= 4) {
                //建立左下四个方格内数据值 绑定温度、状态、压强、开度数组
                string[] dataA = new string[4];
                string[] dataB = new string[4];
                string[] dataC = new string[4];
                string[] dataD = new string[4];
                for (int i = 0; i < 4; i++)//四行
                {
                    dataA[i] = dt.Rows[i]["TEMPERATURE"].ToString();
                    dataB[i] = dt.Rows[i]["STATUS"].ToString();

                    dataC[i] = dt.Rows[i]["PRESS"].ToString();
                    dataD[i] = dt.Rows[i]["OPEN_RATE"].ToString();


                }

                //把存储各列数据的数组存储在二维数组中
                rstData[0] = dataA;
                rstData[1] = dataB;
                rstData[2] = dataC;
                rstData[3] = dataD;
            }
            else
            {
                //建立左下四个方格内数据值 绑定温度、状态、压强、开度数组
                string[] dataA = new string[4] { "60", "60", "60", "60" };
                string[] dataB = new string[4] { "开机", "开机", "开机", "开机" };
                string[] dataC = new string[4] { "120", "120", "120", "120" };
                string[] dataD = new string[4] { "12", "12", "12", "12" };
                
                rstData[0] = dataA;
                rstData[1] = dataB;
                rstData[2] = dataC;
                rstData[3] = dataD;
               
            }
           
            return rstData;
        }
    }
}
