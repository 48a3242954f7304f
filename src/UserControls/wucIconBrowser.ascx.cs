/*
 * Feeds the icon browser's store with every file in the 16 and 32 icon folders. Each file is
 * described by a folder-qualified name, a relative URL, a readable size, its byte count and the
 * folder number. Files from folder 16 come first, in the order Directory.GetFiles returns them.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Generic;
using Ext.Net;
using System.IO;




namespace ALSAREL.Site.UserControls
{
    public partial class wucIconBrowser : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every load, postbacks included.
            this.Store1.DataSource = this.GetImages();
        }

        private List<object> GetImages()
        {
            string dirPath16 = "../../Themes/Images/16/";
            string dirPath32 = "../../Themes/Images/32/";
            // MapPath resolves these relative paths against the current request, and the URLs stay
            // relative too. Both point at Themes/Images only for a page two folders below it.
            string[] fileEntries16 = Directory.GetFiles(Server.MapPath(dirPath16));
            string[] fileEntries32 = Directory.GetFiles(Server.MapPath(dirPath32));
            // prepare a list of images
            List<object> imgs = new List<object>(fileEntries16.Length + fileEntries32.Length);
            // loop over files in directory
            foreach (var fileName in fileEntries16)
            {
                FileInfo info = new FileInfo(fileName);
                long size = info.Length;
                // Under 1024 bytes the raw count is shown; otherwise kilobytes rounded to one
                // decimal. For 1536 bytes, 1536*10/1024 = 15, which becomes 1.5 KB; exactly 1024
                // gives "1 KB".
                string textSize = size < 1024 ? size.ToString() + " bytes" : Math.Round(size * 10.0 / 1024) / 10.0 + " KB";
                // These are anonymous objects, so the store's fields must use these member names.
                imgs.Add(new
                {
                    name = "16/" + info.Name,
                    url = dirPath16 + info.Name,
                    size = textSize,
                    sizeBytes = size,
                    folder = 16
                });


            }
            foreach (var fileName in fileEntries32)
            {
                FileInfo info = new FileInfo(fileName);
                long size = info.Length;
                string textSize = size < 1024 ? size.ToString() + " bytes" : Math.Round(size * 10.0 / 1024) / 10.0 + " KB";
                imgs.Add(new
                {
                    name = "32/" + info.Name,
                    url = dirPath32 + info.Name,
                    size = textSize,
                    sizeBytes = size,
                    folder = 32
                });

            }
            return imgs;
        }
    }
}
