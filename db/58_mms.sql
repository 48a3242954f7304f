-- ALSAREL 生产管理（MMS）：生产任务、工序、工序登记、物料预约、检验指令、出库单；菜单与示例任务
-- MariaDB，utf8mb4；可重复执行（CREATE TABLE IF NOT EXISTS，种子数据 INSERT IGNORE）
SET NAMES utf8mb4;

-- 生产任务（STATUS 为生产流程 lib/PeltaroWf/Process/ManufactureProcess.xml 的当前步骤编码）
CREATE TABLE IF NOT EXISTS MMS_ORDER (
    ORDER_ID           VARCHAR(50) NOT NULL COMMENT '任务号',
    BATCH_CODE         VARCHAR(50) NULL COMMENT '批次号',
    PARENT_ID          VARCHAR(50) NULL DEFAULT '100000' COMMENT '上级任务号',
    MATERIAL_ID        VARCHAR(50) NULL,
    MATERIAL_NAME      VARCHAR(200) NULL,
    MATERIAL_NUM       DOUBLE NULL,
    SECTION_ID         VARCHAR(50) NULL COMMENT '工段',
    SPEC_DSCR          VARCHAR(200) NULL,
    TEXTURE_DSCR       VARCHAR(200) NULL,
    STATUS             VARCHAR(10) NULL COMMENT '流程状态编码',
    ORDER_FLAG         DECIMAL(4,0) NULL COMMENT '0 未发送 1 已发送 2 已接收 3 已下达 4 已开工 5 已完工',
    CREATE_DATE        DATETIME NULL,
    CREATE_USER        VARCHAR(50) NULL,
    MKM_ORDER_ID       VARCHAR(50) NULL COMMENT '销售订单号',
    BILL_ID            VARCHAR(50) NULL COMMENT '物料清单行ID',
    REMARK             VARCHAR(500) NULL,
    PLAN_START_DATE    DATETIME NULL,
    PLAN_END_DATE      DATETIME NULL,
    DEPENDS            VARCHAR(200) NULL COMMENT '前置任务（甘特图）',
    SCHEDULE_DATE      DATETIME NULL COMMENT '排产时间',
    ACTUAL_START_DATE  DATETIME NULL,
    ACTUAL_END_DATE    DATETIME NULL,
    SECTION_DURATION   DECIMAL(18,2) NULL COMMENT '工段工期（h）',
    TASK_HOUR          DECIMAL(18,2) NULL COMMENT '总工时（h）',
    PRIMARY KEY (ORDER_ID),
    KEY IX_MMS_ORDER_STATUS (STATUS)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci COMMENT='生产任务';

-- 工序（ORDER_ID：设计时为订单行ID，生产时为任务号）
CREATE TABLE IF NOT EXISTS MMS_ORDER_PROCESS (
    P_ID             VARCHAR(50) NOT NULL,
    ORDER_ID         VARCHAR(50) NULL,
    BILL_P_ID        VARCHAR(50) NULL COMMENT '物料清单行ID',
    SECTION_NAME     VARCHAR(100) NULL,
    PROCESS_NAME     VARCHAR(100) NULL,
    SEQ_NO           DECIMAL(10,0) NOT NULL DEFAULT 0,
    HOUR             DECIMAL(18,2) NOT NULL DEFAULT 0 COMMENT '设计工时（h）',
    HOUR_COST        DECIMAL(18,2) NOT NULL DEFAULT 0,
    REMARK           VARCHAR(500) NULL,
    STATUS           DECIMAL(4,0) NOT NULL DEFAULT 0 COMMENT '0 未完成 1 完成',
    REGISTER_HOUR    DECIMAL(18,2) NULL COMMENT '登记工时（h）',
    PLAN_START_DATE  DATETIME NULL,
    PLAN_END_DATE    DATETIME NULL,
    DEPENDS          VARCHAR(200) NULL,
    PRIMARY KEY (P_ID),
    KEY IX_MMS_ORDER_PROCESS_ORDER (ORDER_ID, BILL_P_ID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci COMMENT='工序';

CREATE TABLE IF NOT EXISTS MMS_ORDER_PROCESS_REGISTER (
    P_ID              VARCHAR(50) NOT NULL,
    PROCESS_P_ID      VARCHAR(50) NOT NULL COMMENT '工序ID',
    REGISTER_CONTENT  VARCHAR(2000) NULL,
    REGISTER_DATE     DATETIME NULL,
    REGISTER_USER     VARCHAR(100) NULL COMMENT '登记人姓名',
    STATUS            DECIMAL(4,0) NOT NULL DEFAULT 0 COMMENT '1 工序完成',
    PRIMARY KEY (P_ID),
    KEY IX_MMS_ORDER_PROCESS_REGISTER_PROCESS (PROCESS_P_ID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci COMMENT='工序登记';

CREATE TABLE IF NOT EXISTS MMS_ORDER_APPOINT (
    P_ID           VARCHAR(50) NOT NULL COMMENT '清单行ID',
    ORDER_ID       VARCHAR(50) NOT NULL COMMENT '任务号',
    MATERIAL_ID    VARCHAR(50) NULL,
    MATERIAL_NAME  VARCHAR(200) NULL,
    SPEC_DSCR      VARCHAR(200) NULL,
    TEXTURE_DSCR   VARCHAR(200) NULL,
    UNIT           VARCHAR(50) NULL,
    BATCH_CODE     VARCHAR(50) NULL,
    REMARK         VARCHAR(500) NULL,
    MATERIAL_NUM   DOUBLE NOT NULL DEFAULT 0,
    APPOINT_NUM    DOUBLE NOT NULL DEFAULT 0,
    LACK_NUM       DOUBLE NOT NULL DEFAULT 0,
    APPOINT_USER   VARCHAR(100) NULL,
    APPOINT_DATE   DATETIME NULL,
    PRIMARY KEY (P_ID, ORDER_ID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci COMMENT='任务物料预约';

-- 检验指令（工序完工登记时生成，ORDER_TYPE 2 生产检验）
CREATE TABLE IF NOT EXISTS QMS_INSTRUCTION (
    P_ID           VARCHAR(50) NOT NULL,
    ITEM_ID        VARCHAR(50) NULL COMMENT '工序ID',
    ORDER_ID       VARCHAR(50) NULL,
    MATERIAL_ID    VARCHAR(50) NULL,
    MATERIAL_NAME  VARCHAR(200) NULL,
    MATERIAL_NUM   DOUBLE NULL,
    TEST_NUM       DOUBLE NULL,
    TEXTURE_DSCR   VARCHAR(200) NULL,
    SPEC_DSCR      VARCHAR(200) NULL,
    ORDER_TYPE     DECIMAL(4,0) NULL,
    SEQ_NO         DECIMAL(10,0) NULL,
    STATUS         DECIMAL(4,0) NULL DEFAULT 0 COMMENT '0 未检验',
    CREATE_DATE    DATETIME NULL,
    CREATE_USER    VARCHAR(50) NULL,
    PRIMARY KEY (P_ID),
    KEY IX_QMS_INSTRUCTION_ORDER (ORDER_ID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci COMMENT='检验指令';

-- 出库单（ORDER_TYPE 0 生产预约出库）
CREATE TABLE IF NOT EXISTS WMS_OUTBOUND_ORDER (
    P_ID           VARCHAR(50) NOT NULL,
    ORDER_ID       VARCHAR(50) NOT NULL,
    RESOURCE_ID    VARCHAR(50) NULL,
    MATERIAL_ID    VARCHAR(50) NULL,
    MATERIAL_NAME  VARCHAR(200) NULL,
    MATERIAL_NUM   DOUBLE NULL,
    OUTBOUND_NUM   DOUBLE NULL,
    ORDER_TYPE     INT NOT NULL DEFAULT 0,
    STATUS         INT NOT NULL DEFAULT 0 COMMENT '0 未出库',
    SEQ_NO         INT NULL,
    CREATE_DATE    DATETIME NULL,
    CREATE_USER    VARCHAR(50) NULL,
    REMARK         VARCHAR(500) NULL,
    PRIMARY KEY (P_ID, ORDER_ID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci COMMENT='出库单';

ALTER TABLE WMS_INVENTORY ADD COLUMN IF NOT EXISTS DISTRIBUTE_NUM DOUBLE NOT NULL DEFAULT 0 COMMENT '已分配（预约）量';

-- 菜单
INSERT IGNORE INTO WELVALIA_MENU (MENU_ID, PARENT_ID, MENU_NAME, MENU_TITLE, NAVIGATE_URL, NAVIGATE_TYPE, MENU_IMG, MENU_TYPE, SEQ, ENABLE, CREATE_USERID) VALUES
('MMS',              '100000', '生产管理', '生产管理', '', 0, '', 1, 40, 1, 'admin'),
('MMS_DESIGN',       'MMS', '工艺设计', '工艺设计', '~/MMS/TechnologyDesign.aspx', 0, '', 2, 0, 1, 'admin'),
('MMS_BILLCONFIRM',  'MMS', '料单确认', '料单确认', '~/MMS/BillConfirm.aspx',      0, '', 2, 0, 1, 'admin'),
('MMS_TASK',         'MMS', '任务拆分', '任务拆分', '~/MMS/TaskSplit.aspx',        0, '', 2, 1, 1, 'admin'),
('MMS_SCHEDULE',     'MMS', '任务排产', '任务排产', '~/MMS/TaskShowSchedule.aspx', 0, '', 2, 1, 1, 'admin'),
('MMS_GANTT',        'MMS', '排产下达', '排产下达', '~/MMS/TaskGantt.aspx',        0, '', 2, 2, 1, 'admin'),
('MMS_SHOWGANTT',    'MMS', '排产查看', '排产查看', '~/MMS/TaskShowGantt.aspx',    0, '', 2, 3, 1, 'admin'),
('MMS_ACCEPT',       'MMS', '任务接受', '任务接受', '~/MMS/ManufactureOrder.aspx', 0, '', 2, 4, 1, 'admin'),
('MMS_APPOINT',      'MMS', '物料预约', '物料预约', '~/MMS/MaterialAppoint.aspx',  0, '', 2, 5, 1, 'admin'),
('MMS_REGISTER',     'MMS', '工序登记', '工序登记', '~/MMS/ProcessRegister.aspx',  0, '', 2, 6, 1, 'admin'),
('MMS_ORDERS',       'MMS', '近期订单', '近期订单', '~/MMS/OrderList.aspx',        0, '', 2, 8, 1, 'admin'),
('MMS_VIEWPROCESS',  'MMS', '订单流程', '订单流程', '~/MMS/ViewProcess.aspx',      0, '', 2, 9, 1, 'admin');

-- 示例任务：两个处于拆分排产（J2）的任务及其生产流程实例，第一个带两道工序
-- （工序设计挂在订单行 L2026001 的清单行 BL2026001 上，任务复制一份）
INSERT IGNORE INTO MMS_ORDER (ORDER_ID, BATCH_CODE, PARENT_ID, MATERIAL_ID, MATERIAL_NAME, MATERIAL_NUM, SECTION_ID, SPEC_DSCR, TEXTURE_DSCR, STATUS, ORDER_FLAG, CREATE_DATE, CREATE_USER, BILL_ID) VALUES
('P20260101001', 'B2026001', '100000', 'CP-001', '换热器', 10, 'S02', 'DN800', '', 'J2', 1, NOW(), 'admin', 'BL2026001'),
('P20260101002', 'B2026001', '100000', 'BCP-001', '筒体', 20, 'S01', 'DN800', 'Q235B', 'J2', 1, NOW(), 'admin', 'BL2026002');
INSERT IGNORE INTO MMS_ORDER_PROCESS (P_ID, ORDER_ID, BILL_P_ID, SECTION_NAME, PROCESS_NAME, SEQ_NO, HOUR, HOUR_COST, STATUS) VALUES
('L2026001-1', 'L2026001', 'BL2026001', '下料', '切割', 1, 4, 50, 0),
('L2026001-2', 'L2026001', 'BL2026001', '焊接', '组焊', 2, 6, 60, 0),
('P20260101001-1', 'P20260101001', 'BL2026001', '下料', '切割', 1, 4, 50, 0),
('P20260101001-2', 'P20260101001', 'BL2026001', '焊接', '组焊', 2, 6, 60, 0);
INSERT INTO WfProcessInstance (ProcessGUID, ProcessName, AppName, RecordGUID, ProcessState, ActivityGUID, ActivityCode, ActivityName, CreatedByUserID, CreatedByUserName, CreatedDateTime, LastUpdatedDateTime)
SELECT '5fc37c06-f2c8-40cf-8c1f-607d1be73719', '生产流程', CONCAT('生产任务', o.ORDER_ID), o.ORDER_ID, 1, '26e83fb2-76a8-48e7-ab04-ebf9f701a262', 'J2', '拆分排产', '0', '系统管理员', NOW(), NOW()
FROM MMS_ORDER o WHERE o.ORDER_ID IN ('P20260101001', 'P20260101002')
  AND NOT EXISTS (SELECT 1 FROM WfProcessInstance w WHERE w.RecordGUID = o.ORDER_ID AND w.ProcessGUID = '5fc37c06-f2c8-40cf-8c1f-607d1be73719');
INSERT INTO WfActivityInstance (ProcessInstanceID, ActivityGUID, ActivityCode, ActivityName, ActivityState, FromActivityInstanceID, CreatedDateTime, EndedByUserID, EndedByUserName, EndedDateTime)
SELECT w.ID, 'eb3d1587-0540-4abe-b6d4-d3619417919d', 'G0', '新建任务', 4, NULL, NOW(), '0', '系统管理员', NOW()
FROM WfProcessInstance w WHERE w.RecordGUID IN ('P20260101001', 'P20260101002') AND w.ProcessGUID = '5fc37c06-f2c8-40cf-8c1f-607d1be73719'
  AND NOT EXISTS (SELECT 1 FROM WfActivityInstance a WHERE a.ProcessInstanceID = w.ID);
INSERT INTO WfActivityInstance (ProcessInstanceID, ActivityGUID, ActivityCode, ActivityName, ActivityState, FromActivityInstanceID, CreatedDateTime)
SELECT w.ID, '26e83fb2-76a8-48e7-ab04-ebf9f701a262', 'J2', '拆分排产', 1, a.ID, NOW()
FROM WfProcessInstance w JOIN WfActivityInstance a ON a.ProcessInstanceID = w.ID AND a.ActivityCode = 'G0'
WHERE w.RecordGUID IN ('P20260101001', 'P20260101002') AND w.ProcessGUID = '5fc37c06-f2c8-40cf-8c1f-607d1be73719'
  AND NOT EXISTS (SELECT 1 FROM WfActivityInstance b WHERE b.ProcessInstanceID = w.ID AND b.ActivityCode = 'J2');
