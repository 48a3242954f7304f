-- 综合统计（CS）与财务（FMS）：入库/出库/库存查询读取 WMS 表（见 10_frame_admin.sql、54_wms.sql）
SET NAMES utf8mb4;

-- 种子：一条入库明细、一条出库明细
INSERT IGNORE INTO wms_rkstorage (rk_id, rkcode, rktype, status, createuser_id, createtime) VALUES (9001, 'RK-CS-SEED', 1, 1, 'admin', '2026-01-05 09:00:00');
INSERT IGNORE INTO WMS_STORAGE (P_ID, ORDER_ID, rk_id, MATERIAL_ID, MATERIAL_NAME, STORAGE_NUM, STORAGE_DATE, create_user_name) VALUES
('CS-SEED-RK', 'RK-CS-SEED', 9001, 'GB_6_Q235', '钢板', 20, '2026-01-05 09:00:00', '管理员');
INSERT IGNORE INTO wms_ckstorage (ck_id, ckcode, cktype, status, createuser, createtime) VALUES (9001, 'CK-CS-SEED', 1, 1, 'admin', '2026-01-06 10:00:00');
INSERT IGNORE INTO WMS_OUTBOUND (P_ID, ORDER_ID, ck_id, MATERIAL_ID, MATERIAL_NAME, OUTBOUND_NUM, OUTBOUND_DATE, create_user_name) VALUES
('CS-SEED-CK', 'CK-CS-SEED', 9001, 'GB_6_Q235', '钢板', 5, '2026-01-06 10:00:00', '管理员');

-- 菜单
INSERT IGNORE INTO WELVALIA_MENU (MENU_ID, PARENT_ID, MENU_NAME, MENU_TITLE, NAVIGATE_URL, NAVIGATE_TYPE, MENU_IMG, MENU_TYPE, SEQ, ENABLE, CREATE_USERID) VALUES
('CS',               '100000', '综合统计', '综合统计', '', 0, '', 1, 90, 1, 'admin'),
('CS_INNUM',         'CS', '入库数量', '入库数量', '~/CS/INVENTORY_innum.aspx',  0, '', 2, 1, 1, 'admin'),
('CS_NUM',           'CS', '库存量',   '库存量',   '~/CS/INVENTORY_num.aspx',    0, '', 2, 2, 1, 'admin'),
('CS_NUMN',          'CS', '当前库存', '当前库存', '~/CS/INVENTORY_numN.aspx',   0, '', 2, 3, 1, 'admin'),
('CS_OUTNUM',        'CS', '出库数量', '出库数量', '~/CS/INVENTORY_outnum.aspx', 0, '', 2, 4, 1, 'admin');
