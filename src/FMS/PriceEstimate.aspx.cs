/*
 * Fills the lookup stores of a price estimate form. Each handler reads the Value parameter sent
 * with its store's read request and passes it unchanged to bllInvoice.GetMaterialSpec or
 * GetMaterialTexture. It then binds the returned table straight to one named store. The handlers
 * share no state and Page_Load prepares nothing, so a store holds data only after the client has
 * asked it to read with a Value.
 */
using ALSAREL.Core.Bussiness.FMS;
using System;

namespace ALSAREL.Site.FMS
{
    public partial class PriceEstimate : System.Web.UI.Page
    {
        /// <summary>
        /// Nothing is set up here; all data arrives through the store read handlers below.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        #region 成材信息
        /// <summary>
        /// 加载终端铸铝规格
        /// </summary>
        protected void LoadTerminalBlockSpec(object sender, Ext.Net.StoreReadDataEventArgs e)
        {
            // Value is the only input, so which specs come back depends entirely on what the
            // client sends with the read.
            string type = e.Parameters["Value"];
            bllInvoice bll = new bllInvoice();
            System.Data.DataTable dt = bll.GetMaterialSpec(type);
            // Binds to the store field directly, rather than reaching the store through a grid.
            sreTerminalBlockSpec.DataSource = dt;
            sreTerminalBlockSpec.DataBind();
        }

        /// <summary>
        /// 加载终端铸铝材质
        /// </summary>
        protected void LoadTerminalBlockTexture(object sender, Ext.Net.StoreReadDataEventArgs e)
        {
            string type = e.Parameters["Value"];
            bllInvoice bll = new bllInvoice();
            // The texture handlers differ from the spec handlers only in which lookup they call.
            System.Data.DataTable dt = bll.GetMaterialTexture(type);
            sreTerminalBlockTexture.DataSource = dt;
            sreTerminalBlockTexture.DataBind();
        }

        /// <summary>
        /// 加载法兰材质
        /// </summary>
        protected void LoadFlangeTexture(object sender, Ext.Net.StoreReadDataEventArgs e)
        {
            string type = e.Parameters["Value"];
            bllInvoice bll = new bllInvoice();
            // Flange textures use the same GetMaterialTexture call as the terminal block; only the
            // Value sent and the target store differ.
            System.Data.DataTable dt = bll.GetMaterialTexture(type);
            sreFlangeTexture.DataSource = dt;
            sreFlangeTexture.DataBind();
        }

        /// <summary>
        /// 加载加热棒材质
        /// </summary>
        protected void LoadHeaterTexture(object sender, Ext.Net.StoreReadDataEventArgs e)
        {
            string type = e.Parameters["Value"];
            bllInvoice bll = new bllInvoice();
            // Heater textures come from the shared texture lookup, keyed only by the Value sent.
            System.Data.DataTable dt = bll.GetMaterialTexture(type);
            sreHeaterTexture.DataSource = dt;
            sreHeaterTexture.DataBind();
        }

        /// <summary>
        /// 加载加热棒规格
        /// </summary>
        protected void LoadHeaterSpec(object sender, Ext.Net.StoreReadDataEventArgs e)
        {
            string type = e.Parameters["Value"];
            bllInvoice bll = new bllInvoice();
            // The heater spec uses the same spec lookup as the terminal block, bound to its own
            // store.
            System.Data.DataTable dt = bll.GetMaterialSpec(type);
            sreHeaterSpec.DataSource = dt;
            sreHeaterSpec.DataBind();
        }

        /// <summary>
        /// 加载保护套材质
        /// </summary>
        protected void LoadProtectSleevePipeTexture(object sender, Ext.Net.StoreReadDataEventArgs e)
        {
            string type = e.Parameters["Value"];
            bllInvoice bll = new bllInvoice();
            // Sleeve textures follow the same pattern: Value in, texture table out, bound to a
            // single store.
            System.Data.DataTable dt = bll.GetMaterialTexture(type);
            sreProtectSleevePipeTexture.DataSource = dt;
            sreProtectSleevePipeTexture.DataBind();
        }

        /// <summary>
        /// 加载保护套规格
        /// </summary>
        protected void LoadProtectSleevePipeSpec(object sender, Ext.Net.StoreReadDataEventArgs e)
        {
            string type = e.Parameters["Value"];
            bllInvoice bll = new bllInvoice();
            // The sleeve spec uses the shared spec lookup; a Value for another kind of part would
            // fill this store with that part's specs.
            System.Data.DataTable dt = bll.GetMaterialSpec(type);
            sreProtectSleevePipeSpec.DataSource = dt;
            sreProtectSleevePipeSpec.DataBind();
        }

        /// <summary>
        /// 加载温度管材质
        /// </summary>
        protected void LoadTemperatureTubeTexture(object sender, Ext.Net.StoreReadDataEventArgs e)
        {
            string type = e.Parameters["Value"];
            bllInvoice bll = new bllInvoice();
            // Tube textures also go through GetMaterialTexture.
            System.Data.DataTable dt = bll.GetMaterialTexture(type);
            sreTemperatureTubeTexture.DataSource = dt;
            sreTemperatureTubeTexture.DataBind();
        }

        /// <summary>
        /// 加载隔热管材质
        /// </summary>
        protected void LoadSpacerPipeTexture(object sender, Ext.Net.StoreReadDataEventArgs e)
        {
            string type = e.Parameters["Value"];
            bllInvoice bll = new bllInvoice();
            // Spacer pipe textures come from the same texture lookup as every other part.
            System.Data.DataTable dt = bll.GetMaterialTexture(type);
            sreSpacerPipeTexture.DataSource = dt;
            sreSpacerPipeTexture.DataBind();
        }

        /// <summary>
        /// 加载隔热管规格
        /// </summary>
        protected void LoadSpacerPipeSpec(object sender, Ext.Net.StoreReadDataEventArgs e)
        {
            string type = e.Parameters["Value"];
            bllInvoice bll = new bllInvoice();
            // The last spec store; like the others, it is replaced in full on each read.
            System.Data.DataTable dt = bll.GetMaterialSpec(type);
            sreSpacerPipeSpec.DataSource = dt;
            sreSpacerPipeSpec.DataBind();
        }
        #endregion
    }
}
