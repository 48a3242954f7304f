/*
 * Manages page buttons in WELVALIA_PAGECONTROL and their attachment to menus. An attachment is a
 * WELVALIA_MENU row with MENU_TYPE 3, whose PARENT_ID is the menu and whose SOURCE_CONTROL_ID is
 * the button. Role grants in WELVALIA_ROLE_MENU point at that attachment row's MENU_ID. Deletes
 * therefore run from grants, to attachments, to buttons, and the write methods turn exceptions
 * into -1.
 */
using System;
using System.Data;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness
{
    /// <summary>
    /// 页面按钮业务类（WELVALIA_PAGECONTROL）及按钮在菜单上的挂接（WELVALIA_MENU，MENU_TYPE 3）
    /// </summary>
    public partial class bllPageControl
    {
        /// <summary>
        /// 全部页面按钮
        /// </summary>
        public DataTable GetAllPageControls()
        {
            return DbHelper.Query("select * from WELVALIA_PAGECONTROL order by SEQ");
        }

        /// <summary>
        /// 删除页面按钮及其挂接、挂接的角色授权
        /// </summary>
        /// <returns>-1 失败</returns>
        public int DeletePageControl(string id)
        {
            // The three deletes are separate statements. An exception after the first one leaves
            // the earlier deletes applied and returns -1.
            try
            {
                DbHelper.Execute("delete from WELVALIA_ROLE_MENU where MENU_ID in (select MENU_ID from WELVALIA_MENU where MENU_TYPE=3 and SOURCE_CONTROL_ID=@ID)", new { ID = id });
                DbHelper.Execute("delete from WELVALIA_MENU where MENU_TYPE=3 and SOURCE_CONTROL_ID=@ID", new { ID = id });
                int result = DbHelper.Execute("delete from WELVALIA_PAGECONTROL where CONTROL_ID=@ID", new { ID = id });
                // If no button row was deleted, the result is -1 even when grants and attachments
                // were removed.
                return result > 0 ? result : -1;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// 已挂接到菜单的按钮：MENU_ID（挂接行）、CONTROL_ID、按钮各列、m_seq（挂接顺序）
        /// </summary>
        public DataTable GetSelectedPageControls(string menuId)
        {
            // m.SEQ is aliased m_seq so it does not clash with the button's own SEQ column; rows
            // come back in attachment order.
            return DbHelper.Query("select m.MENU_ID, c.CONTROL_ID, c.CONTROL_CODE, c.CONTROL_NAME, c.CONTROL_IMG, c.CONTROL_ACTION, m.SEQ m_seq from WELVALIA_MENU m "
                + "join WELVALIA_PAGECONTROL c on c.CONTROL_ID=m.SOURCE_CONTROL_ID where m.PARENT_ID=@MENU_ID and m.MENU_TYPE=3 order by m.SEQ", new { MENU_ID = menuId });
        }

        /// <summary>
        /// 尚未挂接到菜单的按钮
        /// </summary>
        public DataTable GetToBeSelectedPageControls(string menuId)
        {
            // The IS NOT NULL filter matters because NOT IN against a subquery that yields a NULL
            // returns no rows at all.
            return DbHelper.Query("select c.CONTROL_ID, c.CONTROL_CODE, c.CONTROL_NAME, c.CONTROL_IMG, c.CONTROL_ACTION, c.SEQ from WELVALIA_PAGECONTROL c "
                + "where c.CONTROL_ID not in (select SOURCE_CONTROL_ID from WELVALIA_MENU where PARENT_ID=@MENU_ID and MENU_TYPE=3 and SOURCE_CONTROL_ID is not null) order by c.SEQ",
                new { MENU_ID = menuId });
        }

        /// <summary>
        /// 把按钮挂接到菜单
        /// </summary>
        /// <returns>-1 失败</returns>
        public int AddPageControlMenu(WELVALIA_MENU m)
        {
            try
            {
                // The row is inserted as given. The caller must set MENU_TYPE 3, PARENT_ID and
                // SOURCE_CONTROL_ID for it to appear in the two queries above.
                return DbHelper.Insert("WELVALIA_MENU", m);
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// 取消挂接（按 MENU_ID）及其角色授权
        /// </summary>
        /// <returns>-1 失败</returns>
        public int DeletePageControlMenu(WELVALIA_MENU m)
        {
            try
            {
                // Grants are removed first so none is left pointing at the attachment row deleted
                // next.
                DbHelper.Execute("delete from WELVALIA_ROLE_MENU where MENU_ID=@MENU_ID", new { m.MENU_ID });
                // The MENU_TYPE=3 condition limits this delete to attachment rows; zero matched
                // rows returns -1.
                int result = DbHelper.Execute("delete from WELVALIA_MENU where MENU_ID=@MENU_ID and MENU_TYPE=3", new { m.MENU_ID });
                return result > 0 ? result : -1;
            }
            catch (Exception)
            {
                return -1;
            }
        }
    }
}
