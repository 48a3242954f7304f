/*
 * Shows the cost-calculation parameters of one material as a generated form, then computes and
 * saves each parameter on a background thread. On a normal (non-Ajax) request, InitPageControl
 * builds one FieldSet per calculation item and prefills the fields with values already saved for
 * the PID document. The query values are kept in hidden fields for later handlers. CalculatePrice
 * resets two Session counters, queues LongAction, and starts the client task. LongAction advances
 * the counters and removes them when it finishes. RefreshProgress reports progress while the
 * counters exist and stops the task once they are gone. LoadResult fills the result grid for the
 * order and material.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ext.Net;
using System.Data;
using ALSAREL.Core.Bussiness.FMS;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections;
using System.Threading;
using ALSAREL.Core.Model;

namespace ALSAREL.Site.FMS
{
    public partial class OrderMaterialPrice : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Controls are built only on full page loads, because Ajax direct events reuse the
            // page already rendered in the browser.
            if (!X.IsAjaxRequest)
            {
                //创建页面控件
                InitPageControl(Request["MATERIALID"].ToString());
                hdnMaterial.Text = Request["MATERIALID"].ToString();
                hdnMaterialName.Text = Request["MATERIALNAME"].ToString();
                hdnOrder.Text = Request["ORDERID"].ToString();
                hdnPID.Text = Request["PID"].ToString();
            }
        }

        /// <summary>
        /// Builds the form from the material's parameter rows, where each row carries ITEM_ID,
        /// ITEM_NAME, PARA_P_ID, PARA_NAME, PARA_TYPE and DATASOURCE.
        /// </summary>
        private void InitPageControl(string MaterialID)
        {
            //查询物料的核算项
            bllInvoice bllIm = new bllInvoice();
            DataTable dtb = bllIm.GetPriceItemParaByMaterial(MaterialID);
            DataView dv = dtb.DefaultView;
            // Reduces the rows to distinct item pairs; for example, three parameter rows for item
            // A and two for item B give two rows here, so one FieldSet is built for each.
            DataTable dt = dv.ToTable(true,"ITEM_ID","ITEM_NAME");
            // Values already saved for this document; they are matched to controls by PARA_P_ID.
            List<FMS_PARA_VALUE> list = bllIm.GetParaValue(Request["PID"].ToString());  //当前单据的核算结果值

            if (dtb != null)
            {
                foreach (DataRow drhx in dt.Rows)
                {
                    #region 面板
                    // Control IDs are prefixed with the item id, so each item gets its own
                    // FieldSet and Container.
                    FieldSet fst = new FieldSet()   //核算项fieldset
                    {
                        Frame = true,
                        StyleSpec = "border:1px solid gray;border-radius:10px;background:#F7F7F7;padding:2px;margin-bottom:1px;display:block;",
                        ID = "fst" + drhx["ITEM_ID"].ToString(),
                        Title = "<span style='margin-left:10px;font-weight:bold;color:black;font-size:10pt'>" + drhx["ITEM_NAME"].ToString() + "</span>"
                    };
                    Container cnr = new Container() //面板里容器
                    {
                        Layout = "ColumnLayout",
                        ID = "cnr" + drhx["ITEM_ID"].ToString()
                    };
                    #endregion

                    #region 项目参数
                    // Picks out every parameter row that belongs to the current item.
                    DataRow[] ary = dtb.Select("ITEM_ID='" + drhx["ITEM_ID"].ToString() + "'");
                    // Counts only visible fields (text and select); hidden fields do not count.
                    int intcount = 0;   //项目参数计数器
                    foreach (DataRow dr in ary)
                    {
                        switch (dr["PARA_TYPE"].ToString())
                        {
                            case "1":   //文本
                                TextField tfd = new TextField()
                                {
                                    ID = "tfd" + dr["PARA_P_ID"].ToString(),
                                    Name = dr["PARA_P_ID"].ToString(),
                                    FieldLabel = dr["PARA_NAME"].ToString(),
                                    LabelAlign = LabelAlign.Right,
                                    LabelWidth = 150,
                                    LabelStyle = "color:#104E8B;font-weight:bold",
                                    ColumnWidth = 0.2,
                                    Margin = 2
                                };
                                // Takes the first saved value with the same parameter id; if there
                                // is none, the field stays empty.
                                FMS_PARA_VALUE varTfd = list.Where(x => x.PARA_P_ID == dr["PARA_P_ID"].ToString()).FirstOrDefault();
                                if (varTfd != null) tfd.Text = varTfd.PARA_VALUE;    //当前结果值不为空
                                cnr.Items.Add(tfd);
                                intcount++;
                                break;
                            case "2":   //下拉
                                // Shows the TEXT column and submits the VALUE column, so the data
                                // source must return columns with those names.
                                SelectBox sbx = new SelectBox()
                                {
                                    ID = "sbx" + dr["PARA_P_ID"].ToString(),
                                    Name = dr["PARA_P_ID"].ToString(),
                                    FieldLabel = dr["PARA_NAME"].ToString(),
                                    LabelAlign = LabelAlign.Right,
                                    LabelWidth = 150,
                                    LabelStyle = "color:#104E8B;font-weight:bold",
                                    ColumnWidth = 0.2,
                                    Margin = 2,
                                    EmptyText = "请选择...",
                                    ValueField = "VALUE",
                                    DisplayField = "TEXT",
                                };

                                //实例化数据集
                                ModelField mdlTEXT = new ModelField { Name = "TEXT" };  //实例化Model
                                ModelField mdlVALUE = new ModelField { Name = "VALUE" };
                                Model mdl = new Model();   //实例化Model
                                mdl.Fields.Add(mdlTEXT);
                                mdl.Fields.Add(mdlVALUE);

                                Store sre = new Store();    //实例化Store
                                sre.Model.Add(mdl);
                                // The row's DATASOURCE text is passed to GetResultBySql, and the
                                // returned table becomes the select box's options.
                                string sqlstr = dr["DATASOURCE"].ToString();
                                sre.DataSource = bllIm.GetResultBySql(sqlstr);   //查询当前成本核算项结果集——数据集
                                sre.DataBind();
                                sbx.Store.Add(sre);
                                sbx.GetStore().DataBind();
                                FMS_PARA_VALUE varSbx = list.Where(x => x.PARA_P_ID == dr["PARA_P_ID"].ToString()).FirstOrDefault();
                                // Preselects the option whose value equals the saved value.
                                if (varSbx != null) sbx.Select(varSbx.PARA_VALUE);    //当前结果值不为空
                                cnr.Items.Add(sbx);
                                intcount++;
                                break;
                            case "3":   //字段取值
                            case "4":   //固定取值
                                // Types 3 and 4 get an empty hidden field named by the parameter
                                // id, and no label or input is shown.
                                Hidden hdn = new Hidden()
                                {
                                    Name = dr["PARA_P_ID"].ToString(),
                                    ID = "hdn" + dr["PARA_P_ID"].ToString()
                                };
                                cnr.Items.Add(hdn);
                                break;
                        }
                    }
                    // An item whose parameters are all of type 3 or 4 gets no FieldSet at all, so
                    // its hidden fields are never added to the form.
                    if (intcount > 0)
                    {
                        fst.Items.Add(cnr);
                        fpnlDetail.Items.Add(fst);
                    }
                    #endregion
                }
            }
        }

        /// <summary>
        /// Returns straight away; the calculation runs on a thread-pool thread while the browser
        /// polls for progress.
        /// </summary>
        [DirectMethod]
        public void CalculatePrice()
        {
            // Both counters are set before the work is queued, so RefreshProgress sees a running
            // state from the start.
            Session["LongActionProgress"] = 0;    //设置进度条的值为0
            Session["SumActionProgress"] = 0;    //设置进度条的值为0
            ThreadPool.QueueUserWorkItem(LongAction);   //线程开始执行LongAction方法
            // Starts the client task named longactionprogress, which RefreshProgress stops once
            // the counters have been removed.
            this.MainResourceMgr.AddScript("{0}.startTask('longactionprogress');", this.TaskManager1.ClientID);   //进度条开始执行
        }

        private void LongAction(object state)
        {
            try
            {
            // The values sent by the client, keyed by PARA_P_ID.
            JObject jsonValue = JSON.Deserialize<JObject>(hdnJson.Text);    //取前端获取的核算参数值
            bllInvoice bllIm = new bllInvoice();
            #region 计算后台数据
            DataTable dtb = bllIm.GetPriceItemParaByMaterial(hdnMaterial.Text);
            DataView dv = dtb.DefaultView;
            DataTable dt = dv.ToTable(true, "ITEM_ID", "ITEM_NAME");
            if (dtb != null)
            {
                // The total is the number of distinct items, not the number of parameters.
                Session["SumActionProgress"] = dt.Rows.Count;    //获取核算项数量   
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    DataRow[] ary = dtb.Select("ITEM_ID='" + dt.Rows[i]["ITEM_ID"].ToString() + "'");
                    foreach (DataRow dr in ary)
                    {
                        string strParaId = dr["PARA_P_ID"].ToString();  //参数名id
                        string strParaType = dr["PARA_TYPE"].ToString();  //参数类型
                        string strParaValue = "";   //参数名值
                        string strSql = dr["DATASOURCE"].ToString();   //核算项数据源
                        switch (strParaType)
                        {
                            case "1":   //文本
                                // Text and select values are read straight from the client JSON by
                                // parameter id.
                                strParaValue = jsonValue[strParaId].ToString();
                                break;
                            case "2":   //下拉
                                strParaValue = jsonValue[strParaId].ToString();
                                break;
                            case "3":   //字段取值
                            case "4":   //固定值
                                ArrayList arrHdnParaId = new ArrayList();        //前段传过来的 控件name id
                                ArrayList arrHdnValue = new ArrayList();        //前段传过来的 控件value值                                

                                // Expects DATASOURCE in the form NAME(:A,:B). Splitting on ':'
                                // gives "NAME(", "A," and "B)". From index 1, each piece loses its
                                // last character, giving the names A and B. Their values are
                                // looked up in the JSON, and the text before '(' is the procedure
                                // name. Without a ':', no procedure runs and the saved value stays
                                // empty.
                                if (strSql.Contains(":"))   //若该panel带有文本框、下拉选择框、自动填充
                                {
                                    for (int intHdn = 1; intHdn < strSql.Split(':').Length; intHdn++)
                                    {
                                        arrHdnParaId.Add(strSql.Split(':')[intHdn].Substring(0, strSql.Split(':')[intHdn].Length - 1));
                                        arrHdnValue.Add(jsonValue[strSql.Split(':')[intHdn].Substring(0, strSql.Split(':')[intHdn].Length - 1)].ToString());
                                    }

                                    strParaValue = bllIm.ExecuteProcedure(strSql.Split('(')[0].ToString(), "R_OUT", arrHdnParaId, arrHdnValue);  //存储过程执行
                                    // Writes the result back into the JSON, so a later row whose
                                    // DATASOURCE names this parameter uses the computed value; the
                                    // order of the rows therefore matters.
                                    jsonValue[strParaId] = strParaValue;   //核算参数值
                                }
                                break;
                            default:
                                break;
                        }
                        // Runs for every parameter row, whatever its type.
                        SaveResult(strParaId, strParaValue);  //将该核算值保存
                    }
                    // Counts finished items; after the first item the counter reads 1 of the
                    // total.
                    Session["LongActionProgress"] = i+1;
                    
                }
            }
            #endregion
            }
            catch (Exception)
            {
            }
            finally
            {
            // Clearing the keys is what tells RefreshProgress that the work has finished. These
            // lines run in a finally block, so they also run when an exception is thrown earlier.
            Session.Remove("LongActionProgress");    //删除前端进度状态
            Session.Remove("SumActionProgress");   //删除总核算项的
            }
        }

        /// <summary>
        /// 保存该核算项的值
        /// </summary>
        /// <param name="ParaId">参数值</param>
        /// <param name="ParaValue">核算结果值</param>
        private void SaveResult(string ParaId,string ParaValue)
        {
            bllInvoice bllIm = new bllInvoice();
            // Each result is stored under the document, order, material, material name and
            // parameter id.
            bllIm.SaveResult(hdnPID.Text, hdnOrder.Text,hdnMaterial.Text,hdnMaterialName.Text,ParaId, ParaValue);
        }

        /// <summary>
        /// 查看当前进度，同步进度条
        /// </summary>
        protected void RefreshProgress(object sender, DirectEventArgs e)
        {
            object intIndex = Session["LongActionProgress"];   //核算参数的位置
            object intSum = Session["SumActionProgress"];     //核算参数数量
            // No counter means either that no calculation has started or that LongAction has
            // finished and removed its keys.
            if (intIndex != null)
            {
                 // For example, index 2 and sum 5 show "正在计算第 2 项,共计 5 项".
                 X.Js.Call("updateMask", string.Format("正在计算第 {0} 项,共计 {1} 项。请您稍等...",intIndex.ToString(),intSum.ToString()));    //将该值传过前端——前段通过js计算
            }
            else
            {
                // Stopping the task ends the polling, and the mask then shows the completed
                // message.
                this.MainResourceMgr.AddScript("{0}.stopTask('longactionprogress');", this.TaskManager1.ClientID);    //结算完成
                X.Js.Call("updateMask", "计算完成!");
            }
        }

        /// <summary>
        /// 加载成本核算结果
        /// </summary>
        protected void LoadResult(object sender, StoreReadDataEventArgs e)
        {
            bllInvoice bllIm = new bllInvoice();
            // Results are loaded by order and material.
            DataTable dtb = bllIm.GetCalculateResult(hdnOrder.Text,hdnMaterial.Text);
            Store store = this.gpnlResult.GetStore();
            store.DataSource = dtb;
            store.DataBind();
        }
    }
}
