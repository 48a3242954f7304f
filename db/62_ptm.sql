-- ALSAREL 售后管理（PTM）：售后任务单、费用项目、任务费用、备件物料；菜单与种子
-- MariaDB，utf8mb4；可重复执行（CREATE TABLE IF NOT EXISTS，种子数据 INSERT IGNORE）
SET NAMES utf8mb4;

-- 售后任务单（TASK_ID = 'HYPTM' + yyyyMMdd + 5 位序号）
CREATE TABLE IF NOT EXISTS PTM_TASK (
    TASK_ID              VARCHAR(50) NOT NULL,
    BODY_CODE            VARCHAR(50) NULL DEFAULT '0' COMMENT '本体编号',
    CUSTOM_ID            VARCHAR(100) NULL COMMENT '客户',
    CUSTOM_CONTACTOR     VARCHAR(50) NULL,
    CUSTOM_TELPHONE      VARCHAR(50) NULL,
    MATERIAL_ID          VARCHAR(50) NULL,
    MATERIAL_NAME        VARCHAR(200) NULL,
    BATCH_CODE           VARCHAR(50) NULL,
    ORDER_ID             VARCHAR(50) NULL,
    PROBLEM_DSCR         VARCHAR(1000) NULL,
    REASON               VARCHAR(1000) NULL,
    HANDLE_METHOD        VARCHAR(1000) NULL,
    HANDLE_RESULT        VARCHAR(1000) NULL,
    CUSTOMER_EVALUATION  VARCHAR(1000) NULL,
    HANDLE_PERSON        VARCHAR(50) NULL,
    HANDLE_DATE          DATETIME NULL,
    TASK_STATUS          INT NULL DEFAULT 0 COMMENT '0 新建 1 已申请维修 2 物料已提交/审核 3 已放行',
    SATISFACTION_TYPE    INT NULL DEFAULT 0,
    GUARANTEE_FLAG       INT NULL DEFAULT 0,
    CREATE_USER          VARCHAR(50) NULL,
    CREATE_DATE          DATETIME NULL,
    PRIMARY KEY (TASK_ID)
) DEFAULT CHARSET=utf8mb4;

-- 费用项目
CREATE TABLE IF NOT EXISTS PTM_COST_ITEM (
    P_ID            VARCHAR(50) NOT NULL,
    PARENT_ITEM_ID  VARCHAR(50) NULL,
    ITEM_ID         VARCHAR(50) NULL,
    ITEM_NAME       VARCHAR(100) NULL,
    SEQ_NO          INT NULL,
    PRIMARY KEY (P_ID)
) DEFAULT CHARSET=utf8mb4;

-- 任务费用（ITEM_ID 为费用项目 P_ID）
CREATE TABLE IF NOT EXISTS PTM_TASK_COST (
    COST_ID      VARCHAR(50) NOT NULL,
    TASK_ID      VARCHAR(50) NULL,
    ITEM_ID      VARCHAR(50) NULL,
    COST_NUM     INT NULL,
    COST_PERSON  VARCHAR(50) NULL,
    START_DATE   DATETIME NULL,
    END_DATE     DATETIME NULL,
    CREATE_USER  VARCHAR(50) NULL,
    CREATE_DATE  DATETIME NULL,
    PRIMARY KEY (COST_ID)
) DEFAULT CHARSET=utf8mb4;

-- 备件物料
CREATE TABLE IF NOT EXISTS PTM_MATERIAL_BILL (
    P_ID               VARCHAR(50) NOT NULL,
    TASK_ID            VARCHAR(50) NULL,
    MATERIAL_ID        VARCHAR(50) NULL,
    MATERIAL_NAME      VARCHAR(200) NULL,
    SPEC_DSCR          VARCHAR(200) NULL,
    TEXTURE_DSCR       VARCHAR(200) NULL,
    MATERIAL_NUM       INT NULL,
    MATERIAL_PRICE     INT NULL,
    INVENTORY_STATUS   VARCHAR(50) NULL,
    PURCHASE_NUM       DOUBLE NULL,
    BILL_CONFIRM_FLAG  INT NULL DEFAULT 0,
    REMARK             VARCHAR(500) NULL,
    REMARK2            VARCHAR(100) NULL COMMENT '交货日期',
    CREATE_USER        VARCHAR(50) NULL,
    CREATE_DATE        DATETIME NULL,
    MODIFY_USER        VARCHAR(50) NULL,
    MODIFY_DATE        DATETIME NULL,
    PRIMARY KEY (P_ID),
    KEY IX_PTM_MATERIAL_BILL_TASK (TASK_ID)
) DEFAULT CHARSET=utf8mb4;

-- 种子：费用项目
INSERT IGNORE INTO PTM_COST_ITEM (P_ID, PARENT_ITEM_ID, ITEM_ID, ITEM_NAME, SEQ_NO) VALUES
('PTM_COST_TRAVEL', '0', 'CL', '差旅费', 1),
('PTM_COST_LABOR',  '0', 'RG', '人工费', 2);

-- 种子：售后管理菜单；子页面（ENABLE=0）挂在列表菜单下
INSERT IGNORE INTO WELVALIA_MENU (MENU_ID, PARENT_ID, MENU_NAME, MENU_TITLE, NAVIGATE_URL, NAVIGATE_TYPE, MENU_IMG, MENU_TYPE, SEQ, ENABLE, CREATE_USERID) VALUES
('PTM', '100000', '售后管理', '售后管理', '', 0, '', 1, 35, 1, 'admin'),
('PTM_TASK',           'PTM',           '售后任务单',   '售后任务单',   '~/PTM/AfterSalesManage.aspx',          0, '', 2, 1, 1, 'admin'),
('PTM_TASK_NEW',       'PTM_TASK',      '新建任务单',   '新建任务单',   '~/PTM/CreateAfterSales.aspx',          0, '', 2, 1, 0, 'admin'),
('PTM_TASK_EDIT',      'PTM_TASK',      '修改任务单',   '修改任务单',   '~/PTM/Manage/EditAfterSales.aspx',     0, '', 2, 2, 0, 'admin'),
('PTM_TASK_VIEW',      'PTM_TASK',      '查看任务单',   '查看任务单',   '~/PTM/Manage/AfterSalesFilter.aspx',   0, '', 2, 3, 0, 'admin'),
('PTM_TASK_FILE',      'PTM_TASK',      '任务单附件',   '任务单附件',   '~/PTM/Manage/AfterSalesFile.aspx',     0, '', 2, 4, 0, 'admin'),
('PTM_MATERIAL',       'PTM',           '售后备件',     '售后备件',     '~/PTM/CostMaterial/CostMaterialPage.aspx', 0, '', 2, 2, 1, 'admin'),
('PTM_MATERIAL_ADD',   'PTM_MATERIAL',  '添加备件',     '添加备件',     '~/PTM/CostMaterial/AddCostMaterial.aspx',  0, '', 2, 1, 0, 'admin'),
('PTM_MATERIAL_EDIT',  'PTM_MATERIAL',  '修改备件',     '修改备件',     '~/PTM/CostMaterial/EditCostMaterial.aspx', 0, '', 2, 2, 0, 'admin'),
('PTM_MATERIAL_FLOW',  'PTM_MATERIAL',  '备件库存确认', '备件库存确认', '~/PTM/CostMaterial/PTMMATERIAL.aspx',     0, '', 2, 3, 0, 'admin'),
('PTM_COST_ITEM',      'PTM',           '费用项目',     '费用项目',     '~/PTM/CostItems/CostItemsManage.aspx', 0, '', 2, 5, 1, 'admin'),
('PTM_COST_ITEM_FORM', 'PTM_COST_ITEM', '费用项目编辑', '费用项目编辑', '~/PTM/CostItems/EditCostItems.aspx',  0, '', 2, 1, 0, 'admin');

-- 种子：列表页工具栏按钮（动作为各页面脚本函数 doAdd()、doEdit()、doDelete()）
INSERT IGNORE INTO WELVALIA_MENU (MENU_ID, PARENT_ID, MENU_NAME, MENU_TITLE, NAVIGATE_URL, NAVIGATE_TYPE, MENU_IMG, MENU_TYPE, SEQ, ENABLE, SOURCE_CONTROL_ID, CREATE_USERID)
SELECT CONCAT(m.MENU_ID, '_', c.CONTROL_CODE), m.MENU_ID, c.CONTROL_NAME, c.CONTROL_NAME, c.CONTROL_ACTION, 0, c.CONTROL_IMG, 3, c.SEQ, 1, c.CONTROL_ID, 'admin'
FROM WELVALIA_MENU m JOIN WELVALIA_PAGECONTROL c ON c.CONTROL_ID IN ('BTN_ADD', 'BTN_EDIT', 'BTN_DELETE')
WHERE m.MENU_ID IN ('PTM_TASK', 'PTM_COST_ITEM');

-- 示例：售后选用的销售订单（批号 B2026001，生产任务见 58_mms.sql）及其订单行 L2026001
INSERT IGNORE INTO MKM_ORDER (ORDER_ID, BATCH_CODE, PROJECT_NAME, CUSTOMER, CONTACTOR, TELPHONE, CREATE_USER, CREATE_DATE, START_FLAG) VALUES
('XS2026PTM01', 'B2026001', '换热器项目', '乙公司', '李四', '0571-88886666', 'admin', NOW(), 2);
INSERT IGNORE INTO MKM_ORDER_DETAIL (P_ID, ORDER_ID, MATERIAL_ID, MATERIAL_NAME, MATERIAL_NUM, CREATE_USER, CREATE_DATE) VALUES
('L2026001', 'XS2026PTM01', 'CP-001', '换热器', 10, 'admin', NOW());
-- 订单行 L2026001 清单中的在库备件（售后可从订单物料清单选择）
INSERT IGNORE INTO MMS_ORDER_BILL (P_ID, ORDER_ID, PARENT_ID, PARENT_MATERIAL_ID, MATERIAL_ID, MATERIAL_NAME, SPEC_DSCR, MATERIAL_NUM, ACTIVE_FLAG, INSTOCK_FLAG, SEQ_NO) VALUES
('BL2026001-PTM', 'L2026001', 'BL2026001', 'CP-001', 'PTM-SEAL', '密封圈', 'DN800', 4, 1, 1, 9);
