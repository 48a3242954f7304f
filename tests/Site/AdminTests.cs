/*
 * Drives the site's administration pages end to end through a signed-in admin SiteClient, posting
 * DirectEvents and DirectMethods the way the pages' own scripts would. After each call it checks
 * the WELVALIA_ tables directly with DbHelper. Each test makes its own rows from Unique names or
 * fresh GUIDs, so tests share no data. Most tests follow one order: create through a page, read
 * the new id back by name, change it through another page, then delete it and assert a count of
 * zero. Count, Unique and NewUser come from FrameTests through the static using.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using ALSAREL.Component.Data;
using ALSAREL.Component.Tools.DotNetEncrypt;
using Newtonsoft.Json.Linq;
using Xunit;
using static ALSAREL.Tests.Site.FrameTests;

namespace ALSAREL.Tests.Site
{
    /// <summary>Departments, positions, users, groups, roles, permissions, menus and page buttons.</summary>
    public class AdminTests
    {
        /// <summary>
        /// xUnit builds a new instance of the class for every test, so each test signs in as admin
        /// afresh and gets its own client.
        /// </summary>
        private readonly SiteClient admin = SiteClient.SignedIn("admin", "admin123");

        private static string Id(string sql, object param)
        {
            // Casts the first value of the query to string, so the id columns read through it must
            // come back as strings.
            return (string)DbHelper.Scalar(sql, param);
        }

        /// <summary>A department created through CreateOrganiza under parent.</summary>
        private string NewDepartment(string parent, string name)
        {
            // The parent goes in the ID query parameter, and code and name are both set to the
            // given name. The lookup that follows finds the row by name, so it only picks the
            // right department because callers pass unique names.
            admin.DirectEvent("SiteManagement/OrganizaManagement/CreateOrganiza.aspx?ID=" + parent + "&NAME=x", "SaveOrganiza.Click", new { txtCode = name, txtName = name, cbEnable = "true" });
            return Id("select ORGANIZATION_ID from WELVALIA_ORGANIZATION where ORGANIZATION_NAME=@name", new { name });
        }

        private string Seqs(string parent)
        {
            // Lists a parent's children as name:SEQ pairs in SEQ order, for example A:1,B:2,C:3,
            // so a single string comparison checks both the order and the numbering. MySQL's
            // group_concat gives null when the parent has no children.
            return (string)DbHelper.Scalar("select group_concat(concat(ORGANIZATION_NAME, ':', SEQ) order by SEQ) from WELVALIA_ORGANIZATION where PARENT_ID=@parent", new { parent });
        }

        [Fact]
        public void Departments_AddEditEnableFlagAndDelete()
        {
            const string page = "SiteManagement/OrganizManagement/Organiza.aspx";
            string name = Unique("D"), id = NewDepartment("100000", name);
            // RefreshMenu must already list the new department. The tree page is then checked for
            // the drag-and-drop handler and the ChangeSeq and EnableChange_1 client calls it wires
            // into its nodes.
            Assert.Contains(name, (string)admin.DirectMethod(page, "RefreshMenu", null)["result"]);
            string tree = admin.Get(page).Content.ReadAsStringAsync().Result;
            Assert.Contains("ondrop=", tree);
            Assert.Contains("App.direct.ChangeSeq(", tree);
            Assert.Contains("App.direct.EnableChange_1(", tree);

            admin.DirectEvent("SiteManagement/OrganizaManagement/EditOrganiza.aspx?ID=" + id, "BtnEditOrganiza.Click", new { txtCode = "E1", txtName = name + "改", txtRemark = "备注", cbEnable = "true" });
            // EnableChange sets ENABLE and EnableChange_1 sets ISSCDEPT. That is why the expected
            // string ends in 0|1: false from the first call, true from the second.
            admin.DirectMethod(page, "EnableChange", new object[] { id, false });
            admin.DirectMethod(page, "EnableChange_1", new object[] { id, true });
            Assert.Equal("E1|" + name + "改|备注|0|1", DbHelper.Scalar("select concat_ws('|', ORGANIZATION_CODE, ORGANIZATION_NAME, ORGANIZATION_REMARK, ENABLE, ISSCDEPT) from WELVALIA_ORGANIZATION where ORGANIZATION_ID=@id", new { id }));

            // The reply only has to carry a script containing refreshTree, so the row count is
            // what proves the department was really deleted.
            Assert.Contains("refreshTree", (string)admin.DirectMethod(page, "DeleteOrganiza", new object[] { id })["script"]);
            Assert.Equal(0, Count("select count(*) from WELVALIA_ORGANIZATION where ORGANIZATION_ID=@id", new { id }));
        }

        [Fact]
        public void DepartmentReorder_KeepsSequenceNumbersConsistent()
        {
            const string page = "SiteManagement/OrganizManagement/Organiza.aspx";
            // top holds the three children to be reordered, and other receives one child moved in
            // by append. Child names include the parent's id so they stay unique between runs.
            string top = NewDepartment("100000", Unique("P")), other = NewDepartment("100000", Unique("Q"));
            string a = NewDepartment(top, "A" + top), b = NewDepartment(top, "B" + top), c = NewDepartment(top, "C" + top);
            Assert.Equal("A" + top + ":1,B" + top + ":2,C" + top + ":3", Seqs(top));

            // The last two arguments are the current SEQ of the dragged node and of the target (C
            // is 3, A is 1). Moving C before A must renumber the children to C:1, A:2, B:3 with no
            // gaps.
            Assert.True((bool)admin.DirectMethod(page, "ChangeSeq", new object[] { c, a, "before", top, 3, 1 })["result"]);
            Assert.Equal("C" + top + ":1,A" + top + ":2,B" + top + ":3", Seqs(top));
            // C is now 1 and B is 3, so moving C after B must bring back A:1, B:2, C:3. This
            // checks the renumbering in the other direction.
            admin.DirectMethod(page, "ChangeSeq", new object[] { c, b, "after", top, 1, 3 });
            Assert.Equal("A" + top + ":1,B" + top + ":2,C" + top + ":3", Seqs(top));

            // Appending A into other must close the gap it leaves behind (B:1, C:2 rather than
            // B:2, C:3), and A becomes other's only child at 1.
            admin.DirectMethod(page, "ChangeSeq", new object[] { a, other, "append", top, 1, 1 });
            Assert.Equal("B" + top + ":1,C" + top + ":2", Seqs(top));
            Assert.Equal("A" + top + ":1", Seqs(other));
        }

        [Fact]
        public void Positions_AddWithOneDepartmentEditAndDelete()
        {
            // Two departments are needed so the page can be asked to add one position to both at
            // once.
            string d1 = NewDepartment("100000", Unique("D")), d2 = NewDepartment("100000", Unique("D")), name = Unique("岗位");
            const string create = "SiteManagement/PostManagement/CreateNewPost.aspx";
            // The first save is refused because two departments are checked and the second because
            // none is; only the third, with exactly one department, is saved.
            Assert.Contains("不能同时添加", SiteClient.Messages(admin.DirectEvent(create, "btnSave.Click", new { txtPOSITION_NAME = name, TreeDepart_checked = d1 + "," + d2 })));
            Assert.Contains("请选择部门岗位", SiteClient.Messages(admin.DirectEvent(create, "btnSave.Click", new { txtPOSITION_NAME = name })));
            Assert.Contains("保存成功", SiteClient.Messages(admin.DirectEvent(create, "btnSave.Click", new { txtPOSITION_NAME = name, txtPOSITION_DSCR = "描述", TreeDepart_checked = d1 })));
            // The position is looked up by name together with department, so it is only found
            // under d1.
            string pid = Id("select P_ID from WELVALIA_POSITION where POSITION_NAME=@name and DEPT_ID=@d1", new { name, d1 });

            // Editing with only d2 checked must move the position to d2 under its new name, which
            // the query below checks.
            admin.DirectEvent("SiteManagement/PostManagement/EditPostManage.aspx?P_ID=" + pid, "btnSave.Click", new { txtPOSITION_NAME = name + "改", txtPOSITION_DSCR = "d", TreeDepart_checked = d2 });
            Assert.Equal(d2, Id("select DEPT_ID from WELVALIA_POSITION where P_ID=@pid and POSITION_NAME=@n", new { pid, n = name + "改" }));
            Assert.Contains(name + "改", admin.DirectEvent("SiteManagement/PostManagement/PostManage.aspx", "StorePost.Read")["data"].ToString());

            // DeleteLine takes the selected grid rows as a JSON array of objects carrying P_ID.
            admin.DirectMethod("SiteManagement/PostManagement/PostManage.aspx", "DeleteLine", new object[] { "[{\"P_ID\":\"" + pid + "\"}]" });
            Assert.Equal(0, Count("select count(*) from WELVALIA_POSITION where P_ID=@pid", new { pid }));
        }

        [Fact]
        public void Users_AddWizardEditWindowResetEnableAndDelete()
        {
            // The position, role and both groups are inserted directly with GUID ids so the
            // wizard's tree pickers have known nodes to check. The department is created through
            // the page.
            string dept = NewDepartment("100000", Unique("D")), position = Guid.NewGuid().ToString(), role = Guid.NewGuid().ToString();
            string g1 = Guid.NewGuid().ToString(), g2 = Guid.NewGuid().ToString(), num = Unique("N"), account = Unique("u");
            DbHelper.Execute("insert into WELVALIA_POSITION (P_ID, POSITION_NAME, DEPT_ID) values (@position, 'p', @dept); insert into WELVALIA_ROLE (ROLE_ID, ROLE_NAME) values (@role, 'r'); "
                + "insert into WELVALIA_USERGROUP (USERGROUP_ID, USERGROUP_NAME) values (@g1, 'g1'), (@g2, 'g2')", new { position, dept, role, g1, g2 });
            const string wizard = "SiteManagement/UserManagement/UserTabstripMenu.aspx";
            string now = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            // Basic information is saved first, because every later wizard step needs the new
            // USER_ID in hdUserId.
            admin.DirectEvent(wizard, "SaveBasic.Click", new { UserNum = num, UserAccount = account, UserName = "李四", UserSex = "男", UserMobile = "139", UserEmail = "a@b.c", UserEnable = "是", IsManager = "否", CreateTime = now, ModifyTime = now, UserRemark = "", USERCARD = "" });
            // The lookup also checks how SaveBasic stores its data: the account is upper-cased,
            // the password is set to the MD5 of 123456, and the 男 and 是 choices are stored as 1.
            // If any of these differs, no row matches.
            string id = Id("select USER_ID from WELVALIA_USERINFO where USER_NUM=@num and USER_ACCOUNT=@a and USER_PWD=@pwd and USER_SEX=1 and ENABLE=1", new { num, a = account.ToUpper(), pwd = Md5Helper.MD5("123456", 32) });
            // A user number that already exists is refused, and so is an empty account.
            Assert.Contains("用户编号已存在", SiteClient.Messages(admin.DirectEvent(wizard, "SaveBasic.Click", new { UserNum = num, UserAccount = "x" })));
            Assert.Contains("不能为空", SiteClient.Messages(admin.DirectEvent(wizard, "SaveBasic.Click", new { UserNum = Unique("N"), UserAccount = "" })));
            admin.DirectEvent(wizard, "DepartmentSave.Click", new { hdUserId = id, TreeDepart_checked = position });
            admin.DirectEvent(wizard, "btnRoleManage.Click", new { hdUserId = id, TreeRole_checked = role });
            admin.DirectEvent(wizard, "btnGroupSave.Click", new { hdUserId = id, TreeGroupMain_checked = g1 });
            // The three link-table counts are added together. A total of 3 means position, role
            // and group each stored their one checked node.
            Assert.Equal(3, Count("select (select count(*) from WELVALIA_USER_POSITION where USER_ID=@id) + (select count(*) from WELVALIA_USER_ROLE where USER_ID=@id) + (select count(*) from WELVALIA_USER_GROUP where USER_ID=@id)", new { id }));

            string edit = "SiteManagement/UserManagement/UserEditWinForm.aspx?USER_ID=" + id;
            // The edit changes sex to 女 and IsManager to 是, which the query below expects to read
            // as 0 and 1.
            admin.DirectEvent(edit, "EditUserInfo.Click", new { USER_NUM = num, USER_ACCOUNT = account, USER_NAME = "李四四", USER_SEX = "女", MOBILE = "138", EMAIL = "", USERCARD = "", ENABLE = "是", IsManager = "是", USER_REMARK = "" });
            // Saving with g2 checked replaces g1, and saving roles with an empty checked list must
            // remove the role.
            admin.DirectEvent(edit, "SaveEditGroup.Click", new { hdUserId = id, EditGroupTree_checked = g2 });
            admin.DirectEvent(edit, "SaveEditRole.Click", new { hdUserId = id, EditRoleTree_checked = "" });
            // Expected: the new name, sex 0, manager 1, g2 as the only group, and a role count of
            // 0.
            Assert.Equal("李四四|0|1|" + g2 + "|0", DbHelper.Scalar("select concat_ws('|', USER_NAME, USER_SEX, ISMANAGER, (select group_concat(USERGROUP_ID) from WELVALIA_USER_GROUP where USER_ID=@id), "
                + "(select count(*) from WELVALIA_USER_ROLE where USER_ID=@id)) from WELVALIA_USERINFO where USER_ID=@id", new { id }));
            string form = admin.Get(edit).Content.ReadAsStringAsync().Result;
            // Each entry is field:value. The regex searches from the field's _input element for an
            // option with that value marked selected, without passing a closing select tag, so the
            // edit form must show the stored choices.
            foreach (string chosen in new[] { "USER_SEX:女", "ENABLE:是", "IsManager:是" })
                Assert.Matches("id=\"" + chosen.Split(':')[0] + "_input\"(?:(?!</select>)[\\s\\S])*value=\"" + chosen.Split(':')[1] + "\" selected", form);

            const string list = "SiteManagement/UserManagement/User.aspx";
            string rows = "[{\"USER_ID\":\"" + id + "\"}]";
            // the first of several selected users gets the new password too
            DbHelper.Execute("update WELVALIA_USERINFO set USER_PWD='x' where USER_ID=@id", new { id });
            // rows gets a second object spliced in before its closing bracket, which makes a
            // selection of two users for the reset.
            Assert.Contains("重置密码成功", SiteClient.Messages(admin.DirectMethod(list, "ReptPwsUser", new object[] { rows.Replace("}]", "},{\"USER_ID\":\"6f1c2a3e-5b7d-4e8f-9a0b-1c2d3e4f5a01\"}]") })));
            admin.DirectMethod(list, "EnableChange", new object[] { id, false });
            // One query checks two things: the reset put the password back from x to the MD5 of
            // 123456, and EnableChange false left ENABLE at 0.
            Assert.Equal(Md5Helper.MD5("123456", 32) + "|0", DbHelper.Scalar("select concat_ws('|', USER_PWD, ENABLE) from WELVALIA_USERINFO where USER_ID=@id", new { id }));
            admin.DirectMethod(list, "DeleteUsers", new object[] { rows });
            Assert.Equal(0, Count("select count(*) from WELVALIA_USERINFO where USER_ID=@id", new { id }));
        }

        [Fact]
        public void DisabledUser_CannotSignIn()
        {
            string account = Unique("UD"), id = NewUser(account);
            admin.DirectMethod("SiteManagement/UserManagement/User.aspx", "EnableChange", new object[] { id, false });
            // The test expects SignedIn to throw InvalidOperationException for the disabled
            // account. Re-enabling must then let the same password sign in again.
            Assert.Throws<InvalidOperationException>(() => SiteClient.SignedIn(account, "123456"));
            admin.DirectMethod("SiteManagement/UserManagement/User.aspx", "EnableChange", new object[] { id, true });
            SiteClient.SignedIn(account, "123456");
        }

        [Fact]
        public void OwnProfile_SavesMobileAndEmailButNotForAdmin()
        {
            string account = Unique("UP"), id = NewUser(account);
            const string page = "SiteManagement/LoginUserManagement/LoginUserManage.aspx";
            // The new user edits their own profile. The save must store MOBILE and EMAIL and write
            // exactly one log row of type 102 for that user.
            SiteClient.SignedIn(account, "123456").DirectEvent(page, "btnSave.Click", new { __EVENTTARGET = "", MOBILE = "13900001111", EMAIL = "me@a.com" });
            Assert.Equal("13900001111|me@a.com", DbHelper.Scalar("select concat_ws('|', MOBILE, EMAIL) from WELVALIA_USERINFO where USER_ID=@id", new { id }));
            Assert.Equal(1, Count("select count(*) from WELVALIA_LOG where LOG_TYPE=102 and LOG_USERID=@id", new { id }));
            // For admin the same page must render the save button disabled.
            Assert.Contains("id=\"btnSave\" type=\"button\" disabled", admin.Get(page).Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void Groups_AddEditRolesReorderAndDelete()
        {
            const string path = "SiteManagement/GroupManagement/";
            string name = Unique("G"), role = Guid.NewGuid().ToString();
            // Two groups under the same parent, so that one can later be moved before the other.
            admin.DirectEvent(path + "GroupCreateNew.aspx?ID=100000&NAME=x", "SaveGroup.Click", new { UserGroupCode = "A", UserGroupName = name, cbEnable = "true" });
            admin.DirectEvent(path + "GroupCreateNew.aspx?ID=100000&NAME=x", "SaveGroup.Click", new { UserGroupCode = "B", UserGroupName = name + "B", cbEnable = "true" });
            string g = Id("select USERGROUP_ID from WELVALIA_USERGROUP where USERGROUP_NAME=@name", new { name });
            string gb = Id("select USERGROUP_ID from WELVALIA_USERGROUP where USERGROUP_NAME=@n", new { n = name + "B" });
            admin.DirectEvent(path + "GroupEditWinForm.aspx?ID=" + g, "EditGroup.Click", new { UserGroupCode = "A2", UserGroupName = name, UserGroupRemark = "r" });
            // The expected ENABLE is 0 although the group was created with cbEnable true, because
            // the edit posts no cbEnable.
            Assert.Equal("A2|r|0", DbHelper.Scalar("select concat_ws('|', USERGROUP_CODE, USERGROUP_REMARK, ENABLE) from WELVALIA_USERGROUP where USERGROUP_ID=@g", new { g }));

            DbHelper.Execute("insert into WELVALIA_ROLE (ROLE_ID, ROLE_NAME) values (@role, 'r')", new { role });
            // The role is inserted directly so the group-role tree has a known node to check.
            admin.DirectEvent(path + "GroupOfRole.aspx?ID=" + g, "btnSaveGroupRole.Click", new { GroupOfRoleTree_checked = role });
            Assert.Equal(role, Id("select ROLE_ID from WELVALIA_USERGROUP_ROLE where USERGROUP_ID=@g", new { g }));

            // Moving gb before g must leave g's SEQ exactly one above gb's. Count reads that
            // difference as a number, so 1 means g comes right after gb.
            Assert.True((bool)admin.DirectMethod(path + "Groupbackup.aspx", "ChangeSeq", new object[] { gb, g, "before", "100000", 0, 0 })["result"]);
            Assert.Equal(1, Count("select SEQ - (select SEQ from WELVALIA_USERGROUP where USERGROUP_ID=@gb) from WELVALIA_USERGROUP where USERGROUP_ID=@g", new { g, gb }));
            admin.DirectMethod(path + "Groupbackup.aspx", "DeleteGroup", new object[] { g });
            // Deleting the group must also remove its role links.
            Assert.Equal(0, Count("select count(*) from WELVALIA_USERGROUP_ROLE where USERGROUP_ID=@g", new { g }));
        }

        [Fact]
        public void RolesAndPermissions_SaveRoleMenusAndTreeDefinitions()
        {
            const string page = "SiteManagement/RoleManagement/Role.aspx";
            string name = Unique("角色");
            // An empty hidRoleId makes this save create a new role under the given parent. The
            // lookup also checks that ENABLE was stored as 1.
            admin.DirectEvent(page, "btnSave.Click", new { hidRoleId = "", hidParentId = "100000", txtRoleName = name, cbxEnabled = "true" });
            string role = Id("select ROLE_ID from WELVALIA_ROLE where ROLE_NAME=@name and ENABLE=1", new { name });
            // Selecting the tree node with ROLE_ID as an extra parameter must load the new role
            // into the form updates.
            Assert.Contains(name, admin.DirectEvent(page, "treeNodeConfigList.Select", null, new { ROLE_ID = role })["updates"].ToString());

            // The tree id is the first seven characters of a unique value.
            string perm = "SiteManagement/RoleManagement/RolePermission.aspx?ID=" + role, tree = Unique("T").Substring(0, 7);
            // SaveNode takes the checked menu ids as a JSON array, and the permission page must
            // then render SYS_ROLE as checked.
            Assert.True((bool)admin.DirectMethod(perm, "SaveNode", new object[] { "[\"SYS\",\"SYS_ROLE\"]" }, new { hidRoleId = role })["result"]);
            Assert.Contains("value=\"SYS_ROLE\" checked", admin.Get(perm).Content.ReadAsStringAsync().Result);

            // The tree is defined by a SQL query over departments. The department below is created
            // after the definition is saved, so GetTreeNode must run the query afresh.
            admin.DirectEvent(perm, "btnSaveTree.Click", new { txtTreeId = tree, txtTreeName = "部门树", cbTreeType = "1", txtRootId = "100000", txtRootName = "部门", txtTreeContent = "select ORGANIZATION_ID, PARENT_ID, ORGANIZATION_NAME from WELVALIA_ORGANIZATION" });
            string dept = NewDepartment("100000", Unique("D"));
            Assert.Contains(dept, admin.DirectMethod(perm, "GetTreeNode", new object[] { tree, "部门树", "select ORGANIZATION_ID, PARENT_ID, ORGANIZATION_NAME from WELVALIA_ORGANIZATION", "100000", "部门" }, new { hidRoleId = role })["updates"].ToString());
            // Saving the checked department stores one row for this role and tree, which the next
            // line reads back.
            admin.DirectMethod(perm, "SaveNodeTree", new object[] { "[\"" + dept + "\"]" }, new { hidRoleId = role, hidTreeId = tree });
            Assert.Equal(dept, Id("select NODE_ID from WELVALIA_ROLE_TREE where ROLE_ID=@role and TREE_ID=@tree", new { role, tree }));
            Assert.Contains("删除成功", SiteClient.Messages(admin.DirectMethod(perm, "DeleteTree", new object[] { tree })));

            // Deleting the role must also clear its menu links.
            Assert.True((bool)admin.DirectMethod(page, "DelNode", new object[] { role })["result"]);
            Assert.Equal(0, Count("select count(*) from WELVALIA_ROLE_MENU where ROLE_ID=@role", new { role }));
        }

        [Fact]
        public void Menus_AddEditReorderChooseIconAndDelete()
        {
            const string page = "SiteManagement/MenuManagement/Menu.aspx";
            string name = Unique("菜单");
            // The lookup checks that the new menu was stored with MENU_TYPE 2 and NAVIGATE_TYPE 1.
            admin.DirectEvent(page, "btnSave.Click", new { hidMenuId = "", hidParentId = "SYS", txtMenuName = name, txtMenuUrl = "~/x.aspx", sbxType = "1", cbxEnabled = "true", hidIconName = "16/a.png" });
            string id = Id("select MENU_ID from WELVALIA_MENU where MENU_NAME=@name and MENU_TYPE=2 and NAVIGATE_TYPE=1", new { name });
            Assert.Contains(name, admin.DirectEvent(page, "treeNodeConfigList.Select", null, new { MENU_ID = id })["updates"].ToString());
            // SaveNode renames the menu and changes its url, and replies with a result flag.
            Assert.True((bool)admin.DirectMethod(page, "SaveNode", new object[] { id, name + "改", "SYS", "", "~/y.aspx", "", "1" })["result"]);
            // After the menu is moved before SYS_ORG, the query below expects SYS_ORG's SEQ to be
            // exactly one above the menu's, whatever numbers are passed.
            Assert.True((bool)admin.DirectMethod(page, "ChangeSeq", new object[] { id, "SYS_ORG", "before", "SYS", "SYS", 9, 1 })["result"]);
            Assert.Equal(name + "改|1", DbHelper.Scalar("select concat_ws('|', MENU_NAME, (select SEQ from WELVALIA_MENU where MENU_ID='SYS_ORG') - SEQ) from WELVALIA_MENU where MENU_ID=@id", new { id }));
            // The icon chooser dialog must list existing icons such as 16/add.png.
            string chooser = admin.DirectEvent(page, "btnChooseIcon.Click")["updates"].ToString();
            Assert.Contains("ImgChooserDlg", chooser);
            Assert.Contains("16/add.png", chooser);

            Assert.True((bool)admin.DirectMethod(page, "DelNode", new object[] { id })["result"]);
            Assert.Equal(0, Count("select count(*) from WELVALIA_MENU where MENU_ID=@id", new { id }));
        }

        [Fact]
        public void PageButtons_ListAttachDetachAndDelete()
        {
            string code = Unique("BTN");
            JObject saved = admin.DirectEvent("SiteManagement/MenuManagement/ButtonForm.aspx", "btnSave.Click",
                new { hidIconName = "16/x.png", txtButtonCode = code, txtButtonName = "导出", txtButtonAction = "doExport()", sbxButtonPosition = "1", nfldButtonSeq = "2" });
            Assert.Contains("保存成功", SiteClient.Messages(saved));
            // The lookup checks that position 1 and the 16/x.png image were stored with the code.
            string control = Id("select CONTROL_ID from WELVALIA_PAGECONTROL where CONTROL_CODE=@code and CONTROL_POSITION=1 and CONTROL_IMG='16/x.png'", new { code });
            Assert.Contains(control, admin.DirectEvent("SiteManagement/MenuManagement/Button.aspx", "PageControlStore.Read")["data"].ToString());
            // Opening the form by id must put the stored image back into the hidden icon field.
            Assert.Contains("name=\"hidIconName\" type=\"hidden\" value=\"16/x.png\"", admin.Get("SiteManagement/MenuManagement/ButtonForm.aspx?ID=" + control).Content.ReadAsStringAsync().Result);

            const string list = "SiteManagement/MenuManagement/ButtonList.aspx?ID=SYS_POST";
            Assert.Contains(control, admin.Get(list).Content.ReadAsStringAsync().Result);
            // Attaching the button to SYS_POST with 3 as the last argument creates a MENU_TYPE 3
            // row. That row stores the image without the ../../Themes/Images/ prefix and has SEQ
            // 4, one above the value passed.
            admin.DirectMethod(list, "SaveNode", new object[] { control, "SYS_POST", control, "导出", "../../Themes/Images/16/x.png", "doExport()", 3 });
            string attached = Id("select MENU_ID from WELVALIA_MENU where PARENT_ID='SYS_POST' and MENU_TYPE=3 and SOURCE_CONTROL_ID=@control and MENU_IMG='16/x.png' and SEQ=4", new { control });
            Assert.True((bool)admin.DirectMethod(list, "DeleteNode", new object[] { attached })["result"]);

            // The button is attached again so that DeletePageControl has an attached copy to
            // remove. The final sum checks that both tables are empty for the control.
            admin.DirectMethod(list, "SaveNode", new object[] { control, "SYS_POST", control, "导出", "../../Themes/Images/16/x.png", "doExport()", 0 });
            admin.DirectMethod("SiteManagement/MenuManagement/Button.aspx", "DeletePageControl", new object[] { control });
            Assert.Equal(0, Count("select count(*) from WELVALIA_MENU where SOURCE_CONTROL_ID=@control", new { control }) + Count("select count(*) from WELVALIA_PAGECONTROL where CONTROL_ID=@control", new { control }));
        }

        [Fact]
        public void RolePermissions_ReachUsersHoldingTheRoleDirectlyOrThroughAGroupOnly()
        {
            // Three users: one holds the role directly, one only through a group, and one not at
            // all.
            string role = Guid.NewGuid().ToString(), group = Guid.NewGuid().ToString(), menu = Unique("M"), name = Unique("页面");
            string direct = Unique("RD"), viaGroup = Unique("RG"), other = Unique("RO");
            string directId = NewUser(direct), groupId = NewUser(viaGroup);
            NewUser(other);
            // The menu page gets two button children, BTN_ADD and BTN_DELETE, with ids ending in A
            // and D. The role is then granted only the menu and its A button.
            DbHelper.Execute("insert into WELVALIA_MENU (MENU_ID, PARENT_ID, MENU_NAME, NAVIGATE_URL, MENU_TYPE) values (@menu, 'SYS', @name, '~/SiteManagement/OrganizManagement/Organiza.aspx', 2); "
                + "insert into WELVALIA_MENU (MENU_ID, PARENT_ID, MENU_NAME, MENU_TYPE, SOURCE_CONTROL_ID) values (concat(@menu, 'A'), @menu, '新增', 3, 'BTN_ADD'), (concat(@menu, 'D'), @menu, '删除', 3, 'BTN_DELETE'); "
                + "insert into WELVALIA_ROLE (ROLE_ID, ROLE_NAME) values (@role, 'r'); insert into WELVALIA_USERGROUP (USERGROUP_ID, USERGROUP_NAME) values (@group, 'g'); "
                + "insert into WELVALIA_USER_ROLE values (@directId, @role); insert into WELVALIA_USER_GROUP values (@groupId, @group); insert into WELVALIA_USERGROUP_ROLE values (@group, @role)",
                new { menu, name, role, group, directId, groupId });
            admin.DirectMethod("SiteManagement/RoleManagement/RolePermission.aspx?ID=" + role, "SaveNode", new object[] { "[\"" + menu + "\",\"" + menu + "A\"]" }, new { hidRoleId = role });

            // holds says whether the menu should appear in the accordion and the add button on the
            // page. The test expects the delete button, which no role was granted, only for admin.
            foreach (string account in new[] { direct, viaGroup, other, "admin" })
            {
                SiteClient user = account == "admin" ? admin : SiteClient.SignedIn(account, "123456");
                bool holds = account != other;
                Assert.Equal(holds, user.Get("Frame/DefaultAccordion.aspx").Content.ReadAsStringAsync().Result.Contains(name));
                string tools = user.Get("SiteManagement/OrganizManagement/Organiza.aspx?ID=" + menu).Content.ReadAsStringAsync().Result;
                Assert.Equal(holds, tools.Contains("buttonTools_BTN_ADD"));
                Assert.Equal(account == "admin", tools.Contains("buttonTools_BTN_DELETE"));
            }

            SiteClient clicker = SiteClient.SignedIn(direct, "123456");
            // A button click must write one log row of type 204 whose LOG_APP is the menu name
            // with the menu id in parentheses.
            clicker.DirectMethod("SiteManagement/OrganizManagement/Organiza.aspx?ID=" + menu, "buttonTools.WriteLog", new object[] { menu, directId, "新增(BTN_ADD)点击事件" });
            Assert.Equal(1, Count("select count(*) from WELVALIA_LOG where LOG_TYPE=204 and LOG_USERID=@directId and LOG_APP=@app", new { directId, app = name + "(" + menu + ")" }));
        }
    }
}
