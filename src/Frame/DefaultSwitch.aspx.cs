/// <summary>
/// 设置布局跳转页面
/// </summary>
using System;

namespace ALSAREL.Site.Frame
{
    public class DefaultSwitch : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // The MenuType cookie picks the home layout: "0" accordion, "1" tree, "2" Default, "3"
            // DefaultNew.
            if (Request.Cookies["MenuType"] != null)
            {
                switch (Request.Cookies["MenuType"].Value)
                {
                    case "0":
                        Response.Redirect("~/Frame/DefaultAccordion.aspx");
                        break;
                    case "1":
                        Response.Redirect("~/Frame/DefaultTree.aspx");
                        break;
                    case "2":
                        Response.Redirect("~/Frame/Default.aspx");
                        break;
                    case "3":
                        Response.Redirect("~/Frame/DefaultNew.aspx");
                        break;
                    // Any other cookie value falls back to the accordion layout, so an unexpected
                    // value still leads to a working page.
                    default:
                        Response.Redirect("~/Frame/DefaultAccordion.aspx");
                        break;
                }
            }
            else
            {
                // Without the cookie, users also land on the accordion layout.
                Response.Redirect("~/Frame/DefaultAccordion.aspx");
            }
        }
    }
}
