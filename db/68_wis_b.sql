-- 生产报工 B：看板（读 70_wis_wpc.sql 的报工表 WIS_bg）、派工、工单打印、平板（WIS_pad）
-- MariaDB，utf8mb4；可重复执行（CREATE TABLE IF NOT EXISTS，种子数据 INSERT IGNORE）

-- 种子：菜单
INSERT IGNORE INTO WELVALIA_MENU (MENU_ID, PARENT_ID, MENU_NAME, MENU_TITLE, NAVIGATE_URL, NAVIGATE_TYPE, MENU_IMG, MENU_TYPE, SEQ, ENABLE, CREATE_USERID) VALUES
('WIS_DASHBOARD',  'WIS', '车间看板',     '车间看板',     '~/WIS/Report/dashboard.aspx',  0, '', 2, 22, 1, 'admin'),
('WIS_DASHBOARD2', 'WIS', '车间看板 2',   '车间看板 2',   '~/WIS/Report/dashboard2.aspx', 0, '', 2, 23, 1, 'admin'),
('WIS_PAD',        'WIS', '平板报工登录', '平板报工登录', '~/WIS_pad/login.aspx',         0, '', 2, 30, 1, 'admin');
