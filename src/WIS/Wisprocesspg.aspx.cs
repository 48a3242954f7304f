/*
 * Code-behind for a process-scheduling page that shows a production plan, a tree of its bill of
 * materials, and the BOM versions and processes for a chosen node, and saves dispatched work
 * orders. Page_Load reads the plan and material from the query string on every request and
 * restores the last selection from Session. DirectMethod and store calls run on a new page
 * instance, and InitStore2 is the method that writes that selection. On first load RefreshMenu,
 * InitTree and the recursive CreateTree build the whole tree, passing quantities through the
 * pplannum and highlevelnum fields, while NodeLoad builds one level on demand. save_click writes
 * one WIS_pg per grid row and then refreshes the lists from the stored selection.
 */
using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Model;
using Ext.Net;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace ALSAREL.Site.WIS
{
    public partial class Wisprocesspg : PageBase
    {
        #region 变量
        public string pplanid;
        public string _materialid;

        public string bomverid_2;
        bllbombill _bllbombill = new bllbombill();
        bllPplan _bllPplan = new bllPplan();
        private bllTaskDispatching _bllTaskDispatching = new bllTaskDispatching();

        /// <summary>
        /// This holds the rows RefreshMenu picked for the root; InitTree reads only its first row.
        /// </summary>
        private DataTable _wisbombill;
        /// <summary>
        /// pplannum is the quantity at the tree level being built and highlevelnum is the quantity
        /// handed down from the level above; CreateTree overwrites both and then restores them.
        /// </summary>
        private int pplannum;
        private int highlevelnum;
        public string userid;
        public string usernum;
        public string username;
        public string bomverid_1;
        public string num_1;
        public string hlevel_1;
        public string ver_1;
        public string dept_id;
        public string dept_name;
        /// <summary>
        /// This holds the last BOM version list loaded by InitStore2 and bound to the task grid.
        /// </summary>
        DataTable dt;
        #endregion
        #region 加载事件
        /// <summary>
        /// IB工艺排产加载事件
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // These are read on every request, including Ajax ones, because save_click and the
            // tree methods rely on pplanid and on the restored session values.
            pplanid = Request.QueryString["planid"];
            _materialid = Request.QueryString["materialid"];
            BomMaterialIds.Text = _materialid;
            userid = new LoginUserInfo().UserID;
            usernum = new LoginUserInfo().UserNum;
            username = new LoginUserInfo().UserName;
            // These values are written by InitStore2; before it has run in this session they are
            // null.
            bomverid_1 = Session["Wisprocesspg.bomverid_1"] as string;
            bomverid_2 = Session["Wisprocesspg.bomverid_2"] as string;
            num_1 = Session["Wisprocesspg.num_1"] as string;
            hlevel_1 = Session["Wisprocesspg.hlevel_1"] as string;
            ver_1 = Session["Wisprocesspg.ver_1"] as string;
            if (!X.IsAjaxRequest)
            {

                // Only the first render binds the plan grid and builds the tree.
                BindDate();
               
            }
        }
        #endregion
        #region 绑定数据
        /// <summary>
        /// IB工艺排产绑定数据
        /// </summary>
        protected void BindDate()
        {
            DataTable res = _bllPplan.getpplan(pplanid);
            // The plan quantity from the first plan row seeds tree building. RefreshMenu reads it
            // again because it can also be called on its own as a DirectMethod.
            pplannum = int.Parse(res.Rows[0]["pplan_num"].ToString());
            this.OrderPlanToTrans.GetStore().DataSource = res;
            this.OrderPlanToTrans.GetStore().DataBind();
            // The returned JSON is ignored here; the call matters for filling tpnl.Root before
            // render.
            this.RefreshMenu(_materialid);
        }
        #endregion
        #region 生成工单
        /// <summary>
        /// 生成工单
        /// </summary>
        /// <param name="Values"></param>
        [DirectMethod]
        public void save_click(string Values)
        {
            // Values is a JSON array of grid rows; the header values come from hidden fields, not
            // from arguments.
            string f = Values;
            if (string.IsNullOrEmpty(f))
            {
                return;
            }
            Dictionary<string, string>[] o = JSON.Deserialize<Dictionary<string, string>[]>(f);
            if (o.Count() == 0)
            {
                return;
            }
            LoginUserInfo loginUser = new LoginUserInfo();
            foreach (Dictionary<string, string> i in o)
            {

                WIS_pg m = new WIS_pg();
                string pg_time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                m.process_code = i["process_code"];
                m.process_name = i["process_name"];
                if (i.ContainsKey("process_dscr")) m.process_dscr = i["process_dscr"];

                m.pg_num = int.Parse(i["nowpg_num"]);
                m.hour = double.Parse(i["hour"]);
                switch (i["hourunit"])
                {
                    case "小时":
                        m.standhour = double.Parse(i["hour"]) * 3600;
                        break;
                    case "分钟":
                        m.standhour = double.Parse(i["hour"]) * 60;
                        break;
                    case "秒":
                        m.standhour = double.Parse(i["hour"]);
                        break;
                }
                m.hourunit = i["hourunit"];
                // On this page ischeck, isprepare and dept_name are read without ContainsKey, so
                // every row must carry these keys or the indexer throws.
                m.ischeck = i["ischeck"] == "是" ? 1 : 0;
                m.isprepare = i["isprepare"] == "是" ? 1 : 0;
                #region 部门信息
               
                if (i["dept_name"] != null)
                {
                    string _dept_name = i["dept_name"];
                    m.dept_name = _dept_name;
                    DataTable deptid = new bllOrganization().GetByName(_dept_name);
                    m.dept_id = deptid.Rows[0]["ORGANIZATION_ID"].ToString();
                }
                #endregion

                #region 用户信息
                // User and device names must each find a row, otherwise Rows[0] throws and the
                // rest of the batch is not saved.
                if (i.ContainsKey("task_user"))
                {
                    DataTable userinfo = _bllTaskDispatching.Getwisuserinfo(i["task_user"]);
                    m.bg_userid = userinfo.Rows[0]["user_id"].ToString();
                    m.bg_user_num = userinfo.Rows[0]["user_num"].ToString();
                    m.bg_username = i["task_user"];
                }
                #endregion

                #region 设备信息
                if (i.ContainsKey("task_eams"))
                {
                    DataTable eaminfo = _bllTaskDispatching.Getwisdeviceinfo(i["task_eams"]);
                    m.pg_device_id = eaminfo.Rows[0]["P_ID"].ToString();
                    m.pg_device_no = eaminfo.Rows[0]["DEVICE_NO"].ToString();
                    m.pg_device_name = i["task_eams"];
                   
                }
                #endregion
               
                m.pplan_id = int.Parse(pplanid);
                
                // These hidden fields are set on the client for the selected plan and node; pg_
                // material fields come from their own fields, separate from the jh_ ones.
                m.pplan_code = _pplan_code.Text;
                m.jh_material_id = _jh_material_id.Text;
                m.jh_material_name = _jh_material_name.Text;
                m.bomver_id = _bomver_id.Text;
                m.pg_material_id = _pg_material_id.Text;
                m.pg_material_name = _pg_material_name.Text;
                m.version = _version.Text;
                m.pg_time = Convert.ToDateTime(pg_time);
                m.pg_typeid = 1;
                m.pgtype = 0;
                m.pg_user_id = loginUser.UserID;
                m.pg_user_num = loginUser.UserNum;
                m.pg_username = loginUser.UserName;
                if (i.ContainsKey("probill_id")) m.probill_id = int.Parse(i["probill_id"]);
                m.pplan_num1 = int.Parse(i["pplan_num"]);
                // The Savepg result is not checked, so the success alert shows whatever each save
                // returned.
                _bllTaskDispatching.Savepg(m);
            }
            X.Msg.Alert("提示", "工单生成成功！").Show();
            // This reloads the task list and process grid with the selection restored in
            // Page_Load; type 2 routes to GetWisBomversion_3.
            this.InitStore2(bomverid_1, num_1, hlevel_1, ver_1,"2");
        }
        #endregion
        #region 加载表体数据
        /// <summary>
        /// 加载表体数据
        /// </summary>
        /// <param name="MaterialID">物料ID</param>
        /// <returns>树结构</returns>
        [DirectMethod]
        public string RefreshMenu(string MaterialID)
        {
            // The tree panel is shown before it is filled.
            this.tpnl.Hidden = false;
            DataTable res = _bllPplan.getpplan(pplanid);
            pplannum = int.Parse(res.Rows[0]["pplan_num"].ToString());
            // Getbomversion lists BOM versions for the material; when it returns none, Getmaterial
            // supplies the root row instead. InitTree needs at least one row from either source.
            this._wisbombill = _bllbombill.Getbomversion(MaterialID);//获取当前物料
            
            if (_wisbombill.Rows.Count > 0)
            {
                // InitTree fills tpnl.Root in place; the JSON is returned so a client-side call
                // can rebuild the tree.
                NodeCollection nodes = this.InitTree(this.tpnl.Root);
                return nodes.ToJson();
            }
            else
            {
                this._wisbombill = _bllbombill.Getmaterial(MaterialID);//获取当前物料
                NodeCollection nodes = this.InitTree(this.tpnl.Root);
                return nodes.ToJson();
            }
        }
        #endregion
        #region 初始化树形结构
        /// <summary>
        /// 初始化树形结构
        /// </summary>
        /// <param name="nodes">集合</param>
        /// <returns>Extnet-节点集合NodeCollection</returns>
        public NodeCollection InitTree(NodeCollection nodes)
        {
            //防止报null异常
            if (nodes == null)
            {
                nodes = new NodeCollection();
            }
            DataTable wisbombill = _wisbombill;

            //添加根节点
            Node root = new Node();
            // Node ids join bombill_id, material_id and a new Guid with #. The Guid keeps ids
            // unique when a material appears under several parents, and NodeLoad reads the
            // material id back as the second part.
            root.NodeID = wisbombill.Rows[0]["bombill_id"].ToString() + "#" + wisbombill.Rows[0]["material_id"].ToString() + "#" + Guid.NewGuid().ToString();
            root.Text = wisbombill.Rows[0]["material_id"].ToString() + "(" + wisbombill.Rows[0]["MATERIAL_NAME"].ToString() + ")";
            root.Expanded = true;
            root.Icon = Icon.Computer;
            // The root gets an empty _hlevel and highlevel_num 0; each child instead records its
            // parent's bomver_id as _hlevel.
            root.CustomAttributes.Add(new ConfigItem("_hlevel", "", ParameterMode.Value));
            root.CustomAttributes.Add(new ConfigItem("bombill_id", wisbombill.Rows[0]["bombill_id"].ToString(), ParameterMode.Value));
            root.CustomAttributes.Add(new ConfigItem("bomver_id", wisbombill.Rows[0]["bomver_id"].ToString(), ParameterMode.Value));
            root.CustomAttributes.Add(new ConfigItem("material_id", wisbombill.Rows[0]["material_id"].ToString(), ParameterMode.Value));
            root.CustomAttributes.Add(new ConfigItem("MATERIAL_NAME", wisbombill.Rows[0]["MATERIAL_NAME"].ToString(), ParameterMode.Value));
            root.CustomAttributes.Add(new ConfigItem("pplannum", pplannum.ToString(), ParameterMode.Value));
            root.CustomAttributes.Add(new ConfigItem("highlevel_num", "0", ParameterMode.Value));
            root.CustomAttributes.Add(new ConfigItem("version", wisbombill.Rows[0]["version"].ToString(), ParameterMode.Value));
           
            // Clearing first makes a repeated RefreshMenu call replace the tree instead of adding
            // a second root.
            nodes.Clear();
            nodes.Add(root);

            // Children are built from the root row's bomver_id, starting at depth 0.
            this.CreateTree(root, wisbombill.Rows[0]["bomver_id"].ToString(), 0);
            return nodes;
        }

        /// <summary>
        /// 创建树结构
        /// </summary>
        /// <param name="root">根节点</param>
        /// <param name="rootValue">根节点的值</param>
        /// <param name="intDepth">深度</param>
        private void CreateTree(Node root, string rootValue, int intDepth)
        {
            intDepth++;
            
            // levelnum keeps the quantity this level received, and children record it as
            // highlevel_num.
            int levelnum = this.pplannum;
            highlevelnum = levelnum;
            // Child rows for the BOM version carry a pplan_num column, and the first row's value
            // becomes pplannum for every node at this level. For example, with 10 coming in and a
            // first row of 20, each child gets pplannum 20 and highlevel_num 10.
            DataTable thisdb = _bllbombill.Getbombill_1(rootValue, pplannum);//根据Bom版本ID寻找基础用料清单
            if (thisdb.Rows.Count > 0)
            {
                int curnum = int.Parse(thisdb.Rows[0]["pplan_num"].ToString());
                pplannum = curnum;
                foreach (DataRow row in thisdb.Rows)
                {
                    string id = row["bombill_id"].ToString() + "#" + row["material_id"].ToString() + "#" + Guid.NewGuid().ToString();
                    string material_id = row["material_id"].ToString();
                    string MATERIAL_NAME = row["MATERIAL_NAME"].ToString();
                    Node node = new Node();
                    node.NodeID = id;
                    node.Text = material_id + "(" + MATERIAL_NAME + ")";

                    node.CustomAttributes.Add(new ConfigItem("_hlevel", rootValue, ParameterMode.Value));
                    node.CustomAttributes.Add(new ConfigItem("parent_id", row["parent_id"].ToString(), ParameterMode.Value));
                    node.CustomAttributes.Add(new ConfigItem("bombill_id", row["bombill_id"].ToString(), ParameterMode.Value));
                    node.CustomAttributes.Add(new ConfigItem("material_id", row["material_id"].ToString(), ParameterMode.Value));
                    node.CustomAttributes.Add(new ConfigItem("MATERIAL_NAME", row["MATERIAL_NAME"].ToString(), ParameterMode.Value));
                    node.CustomAttributes.Add(new ConfigItem("pplannum", pplannum.ToString(), ParameterMode.Value));
                    node.CustomAttributes.Add(new ConfigItem("highlevel_num", highlevelnum.ToString(), ParameterMode.Value));
                    node.CustomAttributes.Add(new ConfigItem("version", row["version"].ToString(), ParameterMode.Value));
                    root.Children.Add(node);
                    // A material with its own BOM version becomes an expandable node and is
                    // recursed into immediately; one without becomes a leaf.
                    DataTable thisbombill = this._bllbombill.Getbomversion(material_id);
                    if (thisbombill.Rows.Count == 0)
                    {
                        node.Icon = Icon.LayoutDelete;
                        node.Leaf = true;
                    }
                    else
                    {
                        node.Icon = Icon.Computer;
                        node.Leaf = false;
                        node.Expanded = false;
                        node.CustomAttributes.Add(new ConfigItem("bomver_id", thisbombill.Rows[0]["bomver_id"].ToString(), ParameterMode.Value));
                        // The recursion overwrites both fields, so afterwards they are set back to
                        // this level's values. In the example, the next sibling is written with 20
                        // and 10 again, not with the grandchildren's numbers.
                        this.CreateTree(node, thisbombill.Rows[0]["bomver_id"].ToString(), intDepth);
                        pplannum = curnum;
                        highlevelnum = levelnum;
                    }
                }
            }
        }
        #endregion
        #region 物料清单加载树形结构
        /// <summary>
        /// 物料清单加载树形结构
        /// </summary>
        protected void NodeLoad(object sender, Ext.Net.NodeLoadEventArgs e)
        {
          
            // The expanded node's material id is taken from the second #-part of its NodeID and
            // used to find its BOM version. One level is then built with the quantity from the
            // pplannum1 hidden field; a material with no version or no child rows throws at
            // Rows[0].
            DataTable thisdb = _bllbombill.Getbombill_1(_bllbombill.Getbomversion(e.NodeID.Split('#')[1]).Rows[0]["bomver_id"].ToString(), int.Parse(pplannum1.Text));//根据Bom版本ID寻找基础用料清单
            pplannum = int.Parse(thisdb.Rows[0]["pplan_num"].ToString());
            foreach (DataRow row in thisdb.Rows)
            {
                string VendorID = row["bombill_id"].ToString() + "#" + row["material_id"].ToString() + "#" + Guid.NewGuid().ToString();
                string material_id = row["material_id"].ToString();
                string MATERIAL_NAME = row["MATERIAL_NAME"].ToString();

                Node newNode = new Node();
                newNode.NodeID = VendorID;
                newNode.Text = material_id + "(" + MATERIAL_NAME + ")";

                newNode.CustomAttributes.Add(new ConfigItem("parent_id", row["parent_id"].ToString(), ParameterMode.Value));
                newNode.CustomAttributes.Add(new ConfigItem("bombill_id", row["bombill_id"].ToString(), ParameterMode.Value));
                newNode.CustomAttributes.Add(new ConfigItem("material_id", row["material_id"].ToString(), ParameterMode.Value));
                newNode.CustomAttributes.Add(new ConfigItem("MATERIAL_NAME", row["MATERIAL_NAME"].ToString(), ParameterMode.Value));
                newNode.CustomAttributes.Add(new ConfigItem("MATERIAL_NAME", row["MATERIAL_NAME"].ToString(), ParameterMode.Value));
                newNode.CustomAttributes.Add(new ConfigItem("pplannum", pplannum.ToString(), ParameterMode.Value));
                newNode.CustomAttributes.Add(new ConfigItem("highlevel_num", highlevelnum.ToString(), ParameterMode.Value));
                newNode.CustomAttributes.Add(new ConfigItem("version", row["version"].ToString(), ParameterMode.Value));

                // Nothing is recursed here; expandable nodes carry bomver_id so that a later
                // expand can load their children.
                DataTable thisbombill = this._bllbombill.Getbomversion(material_id);
                if (thisbombill.Rows.Count == 0)
                {
                    newNode.Icon = Icon.LayoutDelete;
                    newNode.Leaf = true;
                }
                else
                {
                    newNode.Icon = Icon.Computer;
                    newNode.Leaf = false;
                    newNode.Expanded = false;
                    newNode.CustomAttributes.Add(new ConfigItem("bomver_id", thisbombill.Rows[0]["bomver_id"].ToString(), ParameterMode.Value));
                }
                e.Nodes.Add(newNode);
            }
           
        }
        #endregion
        #region 初始化工艺流程
        /// <summary>
        /// 初始化工艺流程
        /// </summary>
        protected void InitProcess()
        {
            bllProcessBill bll = new bllProcessBill();
            Store store = this.producePlan.GetStore();
            // bomverid_2 comes from Session through Page_Load, set by InitStore2. An empty string
            // binds an empty source, which clears the grid.
            string id = bomverid_2;

            if (id != "")
            {
                // The quantity comes from the pplannum1 hidden field posted with the request.
                DataTable dt= _bllTaskDispatching.GetTaskBomBill(id, pplanid, int.Parse(pplannum1.Text));
                store.DataSource = dt; //生产计划
            }
            else
            {

                store.DataSource = ""; //生产计划
            }
            store.DataBind();

        }

        protected void InitProcess(object sender, StoreReadDataEventArgs e)
        {
            // The store read handler only delegates, so reloads use the same selection as the
            // other callers.
            InitProcess();           
        }
        #endregion
        #region 获取版本号

        [DirectMethod]
        protected void version_load(object sender, EventArgs e)
        {
            bllBomVersin bll = new bllBomVersin();

            bllProcessBill bll_processbill = new bllProcessBill();
            // The selected material comes from the CurrentMaterialID hidden field sent with the
            // request.
            string id = CurrentMaterialID.Text;
            DataTable dt = _bllTaskDispatching.Getverinfo(id);

            verinfo.DataSource = dt;
            verinfo.DataBind();
        }
        #endregion
        #region 获取部门
        protected void dept_load(object sender, EventArgs e)
        {
            bllOrganization bll = new bllOrganization();
            // This fills the department combo's store.
            DataTable dt = bll.GetOrganizition_1();

            deptinfo.DataSource = dt;
            deptinfo.DataBind();
        }
        #endregion
        /// <summary>
        /// 初始化制造任务列表
        /// </summary>
        /// <param name="id"></param>
        /// <param name="pplannum"></param>
        /// <param name="hlevel"></param>
        /// <param name="ver"></param>
        /// <param name="type"></param>
        [DirectMethod]
        public void InitStore2(string id, string pplannum, string hlevel, string ver,string type)
        {
            // The selection is saved to Session first, so later requests such as store reads and
            // the refresh after save_click can rebuild the same view through Page_Load.
            bomverid_1 = id;
            num_1 = pplannum;
            hlevel_1 = hlevel;
            ver_1 = ver;
            Session["Wisprocesspg.bomverid_1"] = bomverid_1;
            Session["Wisprocesspg.num_1"] = num_1;
            Session["Wisprocesspg.hlevel_1"] = hlevel_1;
            Session["Wisprocesspg.ver_1"] = ver_1;

            bllBomVersin bll_bomver = new bllBomVersin();
            bllProcessBill bll_processbill = new bllProcessBill();
            
            // type 1 uses GetWisBomversion_2 and any other value uses GetWisBomversion_3; pplannum
            // must parse as an int.
            if (type == "1")
                dt = bll_bomver.GetWisBomversion_2(id, int.Parse(pplannum), hlevel, ver);
            else
                dt = bll_bomver.GetWisBomversion_3(id, int.Parse(pplannum), hlevel, ver);
            // The first row's bomver_id becomes the process source. With no rows an empty string
            // is stored, and InitProcess then clears the process grid.
            if (dt.Rows.Count > 0)
                bomverid_2 = dt.Rows[0]["bomver_id"].ToString();
            else
                bomverid_2 = "";
            Session["Wisprocesspg.bomverid_2"] = bomverid_2;
            Store store = this.gpnl.GetStore();
            store.DataSource = dt;
            store.DataBind();
            // InitProcess runs last because it reads the bomverid_2 just set.
            InitProcess();
        }
    }
}
