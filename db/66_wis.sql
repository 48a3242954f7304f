-- ALSAREL 生产报工（WIS）：异常与处理流程、不良原因、检验项目与工序检验参数、BOM 版本与组成、工艺路线与工艺文件、
-- 生产计划与工单
-- MariaDB，utf8mb4；可重复执行（CREATE TABLE IF NOT EXISTS，种子数据 INSERT IGNORE）
SET NAMES utf8mb4;

-- 异常（安灯）类型
CREATE TABLE IF NOT EXISTS WIS_alert (
    alert_id    INT NOT NULL AUTO_INCREMENT,
    alert_type  VARCHAR(200) NULL COMMENT '异常名称',
    PRIMARY KEY (alert_id)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci COMMENT='异常类型';

-- 异常处理流程：每个处理人一行，未解决时按 flow_num 报后续处理人
CREATE TABLE IF NOT EXISTS WIS_alertflow (
    flow_id          INT NOT NULL AUTO_INCREMENT,
    alter_id         INT NOT NULL COMMENT '异常类型ID',
    flow_num         INT NOT NULL DEFAULT 1 COMMENT '处理顺序',
    flow_username    VARCHAR(100) NULL COMMENT '处理人姓名',
    flow_userid      VARCHAR(50) NULL COMMENT '处理人工号',
    flow_msg         VARCHAR(500) NULL COMMENT '通知内容',
    permission_time  INT NOT NULL DEFAULT 0 COMMENT '允许处理时间（分钟）',
    create_username  VARCHAR(100) NULL,
    create_userid    VARCHAR(50) NULL,
    create_time      DATETIME NULL,
    PRIMARY KEY (flow_id),
    KEY IX_WIS_alertflow_alert (alter_id, flow_num)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci COMMENT='异常处理流程';

-- 异常处理记录：某次异常在某一处理人处的状态
CREATE TABLE IF NOT EXISTS WIS_alertop (
    alertop_id      INT NOT NULL AUTO_INCREMENT,
    alert_id        INT NOT NULL COMMENT '异常类型ID',
    flow_num        INT NOT NULL DEFAULT 1 COMMENT '处理顺序',
    flow_username   VARCHAR(100) NULL COMMENT '处理人姓名',
    flow_userid     VARCHAR(50) NULL COMMENT '处理人工号',
    flow_msg        VARCHAR(500) NULL COMMENT '通知内容',
    start_username  VARCHAR(100) NULL COMMENT '发起人',
    current_state   VARCHAR(50) NULL COMMENT '已启动、正在解决中、已解决、未解决，报后续处理人；空为未启动',
    start_time      DATETIME NULL,
    dispose_time    DATETIME NULL,
    dispos_num      INT NULL COMMENT '处理用时（分钟）',
    PRIMARY KEY (alertop_id),
    KEY IX_WIS_alertop_alert (alert_id, flow_num)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci COMMENT='异常处理记录';

-- 不良原因
CREATE TABLE IF NOT EXISTS WIS_ngreason (
    ng_id     INT NOT NULL AUTO_INCREMENT,
    ngcode    VARCHAR(50) NULL COMMENT '编号（数字）',
    ngreason  VARCHAR(500) NULL COMMENT '不良原因',
    PRIMARY KEY (ng_id)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci COMMENT='不良原因';

-- 检验项目类型
CREATE TABLE IF NOT EXISTS WIS_checktype (
    checktype_id  VARCHAR(50) NOT NULL,
    typecode      VARCHAR(50) NULL,
    typename      VARCHAR(200) NULL,
    PRIMARY KEY (checktype_id)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci COMMENT='检验项目类型';

-- 工序检验参数
CREATE TABLE IF NOT EXISTS WIS_checkprocess (
    ckp_id      VARCHAR(50) NOT NULL,
    probill_id  INT NOT NULL COMMENT '工序ID',
    typecode    VARCHAR(50) NULL,
    typename    VARCHAR(200) NULL,
    unit        VARCHAR(50) NULL,
    stdvalue    DOUBLE NULL COMMENT '标准值',
    big         DOUBLE NULL COMMENT '上限',
    small       DOUBLE NULL COMMENT '下限',
    note        VARCHAR(500) NULL,
    PRIMARY KEY (ckp_id),
    KEY IX_WIS_checkprocess_probill (probill_id)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci COMMENT='工序检验参数';

-- BOM 版本：每个物料一个默认版本
CREATE TABLE IF NOT EXISTS WIS_bomversion (
    bomver_id        INT NOT NULL AUTO_INCREMENT,
    material_id      VARCHAR(50) NOT NULL,
    version          VARCHAR(50) NULL,
    isdefault        INT NULL DEFAULT 0 COMMENT '1 默认',
    create_userid    VARCHAR(50) NULL,
    create_username  VARCHAR(100) NULL,
    create_time      DATETIME NULL,
    update_userid    VARCHAR(50) NULL,
    update_username  VARCHAR(100) NULL,
    update_time      DATETIME NULL,
    PRIMARY KEY (bomver_id),
    KEY IX_WIS_bomversion_material (material_id)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci COMMENT='BOM 版本';

-- BOM 组成：版本 bomver_id 下父物料 parent_id 的子物料
CREATE TABLE IF NOT EXISTS WIS_bombill (
    bombill_id   INT NOT NULL AUTO_INCREMENT,
    bomver_id    INT NOT NULL,
    parent_id    VARCHAR(50) NULL COMMENT '父物料',
    material_id  VARCHAR(50) NULL,
    single_num   DOUBLE NOT NULL DEFAULT 1 COMMENT '组成数量',
    PRIMARY KEY (bombill_id),
    KEY IX_WIS_bombill_version (bomver_id, parent_id)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci COMMENT='BOM 组成';

-- 工艺路线：版本下的工序
CREATE TABLE IF NOT EXISTS WIS_processbill (
    probill_id    INT NOT NULL AUTO_INCREMENT,
    bomver_id     INT NOT NULL,
    material_id   VARCHAR(50) NULL,
    process_id    VARCHAR(50) NULL,
    process_code  VARCHAR(50) NULL COMMENT '工序号',
    process_name  VARCHAR(200) NULL,
    process_dscr  VARCHAR(500) NULL,
    dept_id       VARCHAR(50) NULL,
    dept_name     VARCHAR(100) NULL,
    hour          VARCHAR(50) NULL COMMENT '单位工时',
    hourunit      VARCHAR(20) NULL COMMENT '小时、分钟、秒',
    standhour     DOUBLE NULL COMMENT '标准工时（秒）',
    ischeck       INT NOT NULL DEFAULT 0,
    isprepare     INT NOT NULL DEFAULT 0,
    PRIMARY KEY (probill_id),
    KEY IX_WIS_processbill_version (bomver_id)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci COMMENT='工艺路线工序';

-- 工序文件（附件 OBJECT_ID = <物料>_probill<工序>_profid<文件>，类型 20）
CREATE TABLE IF NOT EXISTS WIS_processfile (
    prof_id          INT NOT NULL AUTO_INCREMENT,
    material_id      VARCHAR(50) NULL,
    probill_id       INT NULL,
    version          VARCHAR(50) NULL,
    isdefault        INT NULL DEFAULT 0,
    typeid           INT NULL COMMENT '1 工艺图档 2 操作说明 3 检验说明',
    create_userid    VARCHAR(50) NULL,
    create_username  VARCHAR(100) NULL,
    update_userid    VARCHAR(50) NULL,
    update_username  VARCHAR(100) NULL,
    create_time      DATETIME NULL,
    update_time      DATETIME NULL,
    PRIMARY KEY (prof_id),
    KEY IX_WIS_processfile_probill (probill_id)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci COMMENT='工序文件';

-- 生产计划
CREATE TABLE IF NOT EXISTS WIS_pplan (
    pplan_id               INT NOT NULL AUTO_INCREMENT,
    pplan_code             VARCHAR(50) NOT NULL COMMENT '计划号',
    typeid                 INT NOT NULL DEFAULT 1 COMMENT '1 未下达 2 已下达 3 已完成 4 已作废 6 已停用',
    pgtypeid               INT NOT NULL DEFAULT 0 COMMENT '0 未派工 1 已派工',
    pplan_num              INT NOT NULL DEFAULT 0,
    jh_material_id         VARCHAR(50) NULL,
    jh_material_name       VARCHAR(200) NULL,
    jh_material_sort       VARCHAR(100) NULL,
    jh_material_unit       VARCHAR(50) NULL,
    jh_material_type       VARCHAR(10) NULL COMMENT '3 成品 2 半成品 1 原材料',
    xs_code                VARCHAR(50) NULL COMMENT '销售订单号',
    jh_MATERIAL_DSCR       VARCHAR(500) NULL,
    jh_material_SPEC_DSCR  VARCHAR(500) NULL,
    pp_begin               DATETIME NULL,
    pp_complete            DATETIME NULL,
    INVENTORY_NUM          INT NOT NULL DEFAULT 0,
    pp_create_username     VARCHAR(100) NULL,
    pp_create_userid       VARCHAR(50) NULL,
    pp_create_time         DATETIME NULL,
    pp_update_username     VARCHAR(100) NULL,
    pp_update_userid       VARCHAR(50) NULL,
    pp_update_time         DATETIME NULL,
    notes                  VARCHAR(1000) NULL,
    org_id                 VARCHAR(50) NULL COMMENT '生产车间',
    releasedate            DATETIME NULL COMMENT '下达时间',
    PRIMARY KEY (pplan_id),
    UNIQUE KEY UX_WIS_pplan_code (pplan_code)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci COMMENT='生产计划';

-- 工单（派工单）
CREATE TABLE IF NOT EXISTS WIS_pg (
    pg_id               INT NOT NULL AUTO_INCREMENT,
    pg_code             VARCHAR(50) NULL,
    batch_code          VARCHAR(50) NULL,
    pplan_id            INT NULL,
    pplan_code          VARCHAR(50) NULL,
    pplan_num1          INT NULL,
    jh_material_id      VARCHAR(50) NULL,
    jh_material_name    VARCHAR(200) NULL,
    bomver_id           VARCHAR(50) NULL,
    version             VARCHAR(50) NULL,
    pg_material_id      VARCHAR(50) NULL,
    pg_material_name    VARCHAR(200) NULL,
    probill_id          INT NULL,
    process_code        VARCHAR(50) NULL,
    last_process_code   VARCHAR(50) NULL,
    process_name        VARCHAR(200) NULL,
    process_dscr        VARCHAR(500) NULL,
    pg_num              INT NOT NULL DEFAULT 0,
    hour                DOUBLE NULL,
    standhour           DOUBLE NULL,
    hourunit            VARCHAR(20) NULL,
    ischeck             INT NOT NULL DEFAULT 0,
    isprepare           INT NOT NULL DEFAULT 0,
    dept_id             VARCHAR(50) NULL,
    dept_name           VARCHAR(100) NULL,
    bg_userid           VARCHAR(50) NULL,
    bg_user_num         VARCHAR(50) NULL,
    bg_username         VARCHAR(100) NULL,
    pg_device_id        VARCHAR(50) NULL,
    pg_device_no        VARCHAR(50) NULL,
    pg_device_name      VARCHAR(200) NULL,
    pg_user_id          VARCHAR(50) NULL,
    pg_user_num         VARCHAR(50) NULL,
    pg_username         VARCHAR(100) NULL,
    pg_time             DATETIME NULL,
    pg_typeid           INT NOT NULL DEFAULT 1 COMMENT '1 正常 2 返工',
    pgtype              INT NOT NULL DEFAULT 0 COMMENT '0 待加工 1 加工中 2 暂停中 3 已完工',
    check_id            INT NULL,
    check_code          VARCHAR(50) NULL,
    oldpg_code          VARCHAR(50) NULL,
    fix_level           INT NULL,
    fix_source_bg_code  VARCHAR(50) NULL,
    fix_source_pg_code  VARCHAR(50) NULL,
    PRIMARY KEY (pg_id),
    KEY IX_WIS_pg_pplan (pplan_code)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci COMMENT='工单';

-- 种子：生产车间
INSERT IGNORE INTO WELVALIA_ORGANIZATION (ORGANIZATION_ID, PARENT_ID, ORGANIZATION_CODE, ORGANIZATION_NAME, SEQ, ENABLE, ISSCDEPT, CREATE_USERID, CREATE_DATE) VALUES
('WIS_MACHINING', '100000', 'JJ', '机加车间', 1, 1, 1, 'admin', NOW()),
('WIS_ASSEMBLY',  '100000', 'ZP', '装配车间', 2, 1, 1, 'admin', NOW());

-- 种子：菜单
INSERT IGNORE INTO WELVALIA_MENU (MENU_ID, PARENT_ID, MENU_NAME, MENU_TITLE, NAVIGATE_URL, NAVIGATE_TYPE, MENU_IMG, MENU_TYPE, SEQ, ENABLE, CREATE_USERID) VALUES
('WIS',            '100000', '生产报工', '生产报工', '', 0, '', 1, 60, 1, 'admin'),
('WIS_ALERT',      'WIS', '异常设置',     '异常设置',     '~/WIS/AlertSet.aspx',                 0, '', 2, 1, 1, 'admin'),
('WIS_ALERTOP',    'WIS', '异常处理',     '异常处理',     '~/WIS/AlertManager.aspx',             0, '', 2, 2, 1, 'admin'),
('WIS_NGREASON',   'WIS', '不良原因设置', '不良原因设置', '~/WIS/BadReasonSet.aspx',             0, '', 2, 3, 1, 'admin'),
('WIS_CHECKTYPE',  'WIS', '检验项目设置', '检验项目设置', '~/WIS/QualityInspectionSetting.aspx', 0, '', 2, 4, 1, 'admin'),
('WIS_PARAMETER',  'WIS', '工序检验参数', '工序检验参数', '~/WIS/ParameterSet.aspx',             0, '', 2, 5, 1, 'admin'),
('WIS_PROCESS',    'WIS', '工艺路线',     '工艺路线',     '~/WIS/ProcessControl.aspx',           0, '', 2, 6, 1, 'admin'),
('WIS_BOMVERSION', 'WIS', 'BOM 版本',     'BOM 版本',     '~/WIS/WisBomVersion.aspx',            0, '', 2, 7, 1, 'admin'),
('WIS_BOMDOC',     'WIS', '产品图档',     '产品图档',     '~/WIS/UploadBomDoc.aspx',             0, '', 2, 8, 1, 'admin'),
('WIS_ARCHIVES',   'WIS', '产品档案',     '产品档案',     '~/WIS/UploadArchives.aspx',           0, '', 2, 8, 1, 'admin'),
('WIS_PPLAN',      'WIS', '生产计划管理', '生产计划管理', '~/WIS/ProductPlan.aspx',              0, '', 2, 9, 1, 'admin'),
('WIS_WHOLESET',   'WIS', '齐套率',       '齐套率',       '~/WIS/ProductWholeSetRatio.aspx',     0, '', 2, 10, 1, 'admin');

INSERT IGNORE INTO WELVALIA_MENU (MENU_ID, PARENT_ID, MENU_NAME, MENU_TITLE, NAVIGATE_URL, NAVIGATE_TYPE, MENU_IMG, MENU_TYPE, SEQ, ENABLE, SOURCE_CONTROL_ID, CREATE_USERID)
SELECT CONCAT(m.MENU_ID, '_', c.CONTROL_CODE), m.MENU_ID, c.CONTROL_NAME, c.CONTROL_NAME, c.CONTROL_ACTION, 0, c.CONTROL_IMG, 3, c.SEQ, 1, c.CONTROL_ID, 'admin'
FROM WELVALIA_MENU m JOIN WELVALIA_PAGECONTROL c ON c.CONTROL_ID IN ('BTN_ADD', 'BTN_EDIT', 'BTN_DELETE')
WHERE m.MENU_ID IN ('WIS_ALERT', 'WIS_NGREASON', 'WIS_CHECKTYPE', 'WIS_PPLAN');
