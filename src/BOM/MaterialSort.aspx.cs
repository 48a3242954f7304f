/*
 * Manages the material sort tree and the attribute values of a sort. The tree comes from
 * bllMaterialList on first load and again on RefreshMenu. deleteSort refuses to remove a sort that
 * still has child sorts. GetGrid reads an attribute ID from its parameters and the current sort
 * from the hidden hdSortID field. It builds a grid of matching values with edit and delete command
 * columns and returns it as a component config for the client to render.
 */
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.BOM;
using ALSAREL.Core.Model;
using Ext.Net;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;


namespace ALSAREL.Site.BOM
{
    public partial class MaterialSort : PageBase
    {
        bllMaterialSort _bllMaterialSort = new bllMaterialSort();
        bllMaterialList _bllMaterialList = new bllMaterialList();
        bllSortAttri _bllSortAttri = new bllSortAttri();
        bllSortAttriValue _bllSortAttriValue = new bllSortAttriValue();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                // Built only on a full page request; Ajax calls get fresh nodes through
                // RefreshMenu.
                _bllMaterialList.InitTree(this.treePanel.Root);
            }
        }

        #region 刷新分类树节点菜单
        [Ext.Net.DirectMethod]
        public string RefreshMenu()
        {
            // InitTree(null) builds a detached collection, so only the returned JSON carries the
            // new tree.
            Ext.Net.NodeCollection tempNodes = _bllMaterialList.InitTree(null);

            return tempNodes.ToJson();
        }
        #endregion

        #region 删除分类

        [Ext.Net.DirectMethod]
        public void deleteSort(string sortID)
        {
            //先判断该分类下是否还有子分类
            List<BOM_MATERIAL_SORT> lm = _bllMaterialSort.getSonSort(sortID);
            // Example: a sort with two child sorts gets an alert and nothing is deleted; only a
            // sort with no children reaches DeleteMaterialSort.
            if (lm.Count > 0)
            {
                X.Msg.Alert("提示", "该分类下还有子分类，请先删除子分类!").Show();
                return;
            }
            else
            {
                //删除分类
                _bllMaterialSort.DeleteMaterialSort(sortID);
                this.RefreshMenu();  //重新刷新菜单
            }
        }
        #endregion

        #region 获取Grid

        [Ext.Net.DirectMethod]
        public string GetGrid(Dictionary<string, string> parameters)
        {
            // The client must send an "id" key; the dictionary indexer throws KeyNotFoundException
            // if it is missing.
            string id = parameters["id"];
            List<object> retList = new List<object>();
            // Values are filtered by both the attribute ID and the sort ID held in hdSortID, so
            // the client must set hdSortID before requesting the grid.
            List<BOM_SORT_ATTRI_VALUE> lm = _bllSortAttriValue.GetListByAttriID(id, this.hdSortID.Text);
            foreach (var item in lm)
            {
                retList.Add(new
                {
                    VALUE_ID = item.VALUE_ID.ToString(),
                    VALUE_NAME = item.VALUE_NAME.ToString(),
                    VALUE_DSCR = item.VALUE_DSCR,
                    SEQ_NO = item.SEQ_NO,
                    REMARK = item.REMARK,
                    ATTRI_ID = item.ATTRI_ID
                });
            }
            GridCommand editCommand = new GridCommand();
            editCommand.CommandName = "Edit";
            editCommand.Icon = Icon.TableEdit;
            editCommand.Text = "编辑";

            CommandColumn editColumn = new CommandColumn();
            editColumn.Commands.Add(editCommand);
            // Row commands are handled by client-side functions named EditValue and DeleteValue,
            // which receive the clicked record.
            editColumn.Listeners.Command.Fn = "EditValue";
            editColumn.Width = 60;

            GridCommand deleteCommand = new GridCommand();
            deleteCommand.CommandName = "Delete";
            deleteCommand.Icon = Icon.TableDelete;
            deleteCommand.Text = "删除";

            CommandColumn deleteColumn = new CommandColumn();
            deleteColumn.Commands.Add(deleteCommand);
            deleteColumn.Listeners.Command.Fn = "DeleteValue";
            deleteColumn.Width = 60;

            GridPanel gridPanel = new GridPanel();
            gridPanel.ForceFit = true;
            gridPanel.EnableColumnHide = false;
            gridPanel.Height = 200;

            gridPanel.Store.Add(new Store()
            {
                Model =
                {
                    new Model
                    {
                        // Records are keyed by VALUE_ID, and every field, SEQ_NO included, is
                        // typed String, so client-side sorting compares text and puts "10" before
                        // "9".
                        IDProperty = "VALUE_ID",
                        Fields =
                        {
                            new ModelField
                            {
                                Name = "VALUE_ID",
                                Type = ModelFieldType.String
                            },
                            new ModelField
                            {
                                Name = "VALUE_NAME",
                                Type = ModelFieldType.String
                            },
                            new ModelField
                            {
                                Name = "VALUE_DSCR",
                                Type = ModelFieldType.String
                            },
                            new ModelField
                            {
                                Name = "SEQ_NO",
                                Type = ModelFieldType.String
                            },
                            new ModelField
                            {
                                Name = "REMARK",
                                Type = ModelFieldType.String
                            },
                            new ModelField
                            {
                                Name = "ATTRI_ID",
                                Type = ModelFieldType.String
                            }
                        }
                    }
                },
                DataSource = retList
            });

            // Column order puts edit first, the six data columns in the middle and delete last.
            gridPanel.ColumnModel.Columns.Add(editColumn);
            gridPanel.ColumnModel.Columns.Add(new Column { Text = "值ID", DataIndex = "VALUE_ID" });
            gridPanel.ColumnModel.Columns.Add(new Column { Text = "值名称", DataIndex = "VALUE_NAME" });
            gridPanel.ColumnModel.Columns.Add(new Column { Text = "值描述", DataIndex = "VALUE_DSCR" });
            gridPanel.ColumnModel.Columns.Add(new Column { Text = "排序号", DataIndex = "SEQ_NO" });
            gridPanel.ColumnModel.Columns.Add(new Column { Text = "备注", DataIndex = "REMARK" });
            gridPanel.ColumnModel.Columns.Add(new Column { Text = "属性ID", DataIndex = "ATTRI_ID" });
            gridPanel.ColumnModel.Columns.Add(deleteColumn);
            gridPanel.View.Add(new Ext.Net.GridView
            {
                LoadingText = "正在加载...",
                EnableTextSelection = true,
                StripeRows = true,
                EmptyText = "没有数据！"
            });
            // The grid is returned as a serialized config string, not as a rendered control, so
            // the client must create it from that config.
            return Ext.Net.ComponentLoader.ToConfig(gridPanel);
        }

        #endregion

    }
}
