-- 综合统计（CS）与财务（FMS）：入库/出库/库存查询读取 WMS 表（见 10_frame_admin.sql、54_wms.sql）
SET NAMES utf8mb4;

-- 综合查询：查询配置与参数；PARA_TYPE 4 的 DATASOURCE 为存储过程 PROC(:A,:B)，A、B 为其他参数行的 P_ID
CREATE TABLE IF NOT EXISTS CS_QUERY (
    P_ID         VARCHAR(50) NOT NULL,
    QUERY_ID     VARCHAR(50) NOT NULL COMMENT '查询标识（FLAG）',
    QUERY_NAME   VARCHAR(200) NULL,
    QUERY_URL    VARCHAR(500) NULL,
    LAYOUT       VARCHAR(50) NULL,
    MARGIN       DECIMAL(10,0) NULL,
    PADDING      DECIMAL(10,0) NULL,
    REMARK       VARCHAR(500) NULL,
    CREATE_USER  VARCHAR(50) NULL,
    CREATE_DATE  DATETIME NULL,
    MODIFY_USER  VARCHAR(50) NULL,
    MODIFY_DATE  DATETIME NULL,
    PRIMARY KEY (P_ID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci COMMENT='综合查询';

CREATE TABLE IF NOT EXISTS CS_QUERY_DETAIL (
    P_ID          VARCHAR(50) NOT NULL,
    QUERY_P_ID    VARCHAR(50) NULL COMMENT 'CS_QUERY.P_ID',
    PARA_NAME     VARCHAR(200) NULL,
    PARA_TYPE     DECIMAL(2,0) NULL COMMENT '0 数字 1 文本 2 选项 3 日期 4 存储过程',
    IO_TYPE       DECIMAL(2,0) NULL COMMENT '0 输入 1 输出',
    DATASOURCE    VARCHAR(2000) NULL,
    MARGIN        DECIMAL(10,0) NULL,
    COLUMN_WIDTH  DECIMAL(10,2) NULL,
    WIDTH         DECIMAL(10,2) NULL,
    SEQ           DECIMAL(10,0) NULL,
    CREATE_USER   VARCHAR(50) NULL,
    CREATE_DATE   DATETIME NULL,
    PRIMARY KEY (P_ID),
    KEY IX_CS_QUERY_DETAIL_QUERY (QUERY_P_ID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci COMMENT='综合查询参数';

-- 种子：库存查询 KCCX（物品名称、库房 → 过程 CS_KCCX）
DELIMITER //
CREATE OR REPLACE PROCEDURE CS_KCCX(IN P_NAME VARCHAR(200), IN P_WAREHOUSE VARCHAR(50))
BEGIN
    SELECT i.MATERIAL_CODE 物品编号, i.MATERIAL_NAME 物品名称, i.SPEC_DSCR 规格, i.TEXTURE_DSCR 材质, i.AMOUNT 库存量, w.WAREHOUSE_NAME 库房
    FROM WMS_INVENTORY i LEFT JOIN WMS_WAREHOUSE w ON w.WAREHOUSE_ID = i.WAREHOUSE_ID
    WHERE (P_NAME = '' OR i.MATERIAL_NAME LIKE CONCAT('%', P_NAME, '%')) AND (P_WAREHOUSE = '' OR i.WAREHOUSE_ID = P_WAREHOUSE)
    ORDER BY i.MATERIAL_CODE;
END //
DELIMITER ;
INSERT IGNORE INTO CS_QUERY (P_ID, QUERY_ID, QUERY_NAME, QUERY_URL, LAYOUT, MARGIN, PADDING, CREATE_USER, CREATE_DATE) VALUES
('CS-KCCX', 'KCCX', '库存查询', '~/CS/ComprehensiveStatistics.aspx?FLAG=KCCX', 'column', 5, 5, 'admin', now());
INSERT IGNORE INTO CS_QUERY_DETAIL (P_ID, QUERY_P_ID, PARA_NAME, PARA_TYPE, IO_TYPE, DATASOURCE, MARGIN, COLUMN_WIDTH, WIDTH, SEQ, CREATE_USER, CREATE_DATE) VALUES
('KCCX_NAME', 'CS-KCCX', '物品名称', 1, 0, NULL, 5, 0.3, 200, 1, 'admin', now()),
('KCCX_WH', 'CS-KCCX', '库房', 2, 0, 'SELECT WAREHOUSE_NAME TEXT, WAREHOUSE_ID VALUE FROM WMS_WAREHOUSE', 5, 0.3, 200, 2, 'admin', now()),
('KCCX_PROC', 'CS-KCCX', '库存', 4, 1, 'CS_KCCX(:KCCX_NAME,:KCCX_WH)', 0, 1, 0, 3, 'admin', now());

-- 收付款记录（PAY_TYPE 1 收款：销售单 MKM_ORDER；2 付款：采购单 PMS_ORDER）
CREATE TABLE IF NOT EXISTS FMS_RECEIPT (
    P_ID         VARCHAR(50) NOT NULL,
    ORDER_ID     VARCHAR(50) NULL,
    PAY_DATE     DATETIME NULL,
    AMOUNT       DECIMAL(18,2) NULL,
    SUM_AMOUNT   DECIMAL(18,2) NULL COMMENT '单据总金额',
    PAY_TYPE     INT NULL,
    REMARK       VARCHAR(500) NULL,
    CREATE_USER  VARCHAR(50) NULL,
    CREATE_DATE  DATETIME NULL,
    PRIMARY KEY (P_ID),
    KEY IX_FMS_RECEIPT_ORDER (ORDER_ID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci COMMENT='收付款记录';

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
('CS_OUTNUM',        'CS', '出库数量', '出库数量', '~/CS/INVENTORY_outnum.aspx', 0, '', 2, 4, 1, 'admin'),
('CS_QUERY',         'CS', '查询配置', '查询配置', '~/CS/QueryConfiguration.aspx', 0, '', 2, 5, 1, 'admin'),
('CS_KCCX',          'CS', '库存查询', '库存查询', '~/CS/ComprehensiveStatistics.aspx?FLAG=KCCX', 0, '', 2, 6, 1, 'admin');
INSERT IGNORE INTO WELVALIA_MENU (MENU_ID, PARENT_ID, MENU_NAME, MENU_TITLE, NAVIGATE_URL, NAVIGATE_TYPE, MENU_IMG, MENU_TYPE, SEQ, ENABLE, CREATE_USERID) VALUES
('FMS',              '100000', '财务管理', '财务管理', '', 0, '', 1, 95, 1, 'admin'),
('FMS_RECEIPT',      'FMS', '收款管理', '收款管理', '~/FMS/ReceiptManagement.aspx', 0, '', 2, 1, 1, 'admin'),
('FMS_PAYMENT',      'FMS', '付款管理', '付款管理', '~/FMS/Payment.aspx',           0, '', 2, 2, 1, 'admin');
