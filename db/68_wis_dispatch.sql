-- 生产报工：看板（读 70_wis_wpc.sql 的报工表 WIS_bg）、派工、工单打印、平板（WIS_pad）
-- MariaDB，utf8mb4；可重复执行（CREATE TABLE IF NOT EXISTS，种子数据 INSERT IGNORE）

-- 种子：菜单
INSERT IGNORE INTO WELVALIA_MENU (MENU_ID, PARENT_ID, MENU_NAME, MENU_TITLE, NAVIGATE_URL, NAVIGATE_TYPE, MENU_IMG, MENU_TYPE, SEQ, ENABLE, CREATE_USERID) VALUES
('WIS_DASHBOARD',  'WIS', '车间看板',     '车间看板',     '~/WIS/Report/dashboard.aspx',  0, '', 2, 22, 1, 'admin'),
('WIS_DASHBOARD2', 'WIS', '车间看板 2',   '车间看板 2',   '~/WIS/Report/dashboard2.aspx', 0, '', 2, 23, 1, 'admin'),
('WIS_PAD',        'WIS', '平板报工登录', '平板报工登录', '~/WIS_pad/login.aspx',         0, '', 2, 30, 1, 'admin');

-- 平板检验：报工检验记录、返修单
CREATE TABLE IF NOT EXISTS WIS_processCheck (
    guid             VARCHAR(50) NOT NULL,
    bg_id            INT NOT NULL,
    bg_code          VARCHAR(50) NULL,
    ng_type          INT NOT NULL COMMENT '1 良品 2 报废 3 返修',
    ng_reason        VARCHAR(200) NULL,
    ng_num           INT NOT NULL DEFAULT 0,
    check_user_id    VARCHAR(50) NULL,
    check_user_name  VARCHAR(100) NULL,
    check_time       DATETIME NULL,
    PRIMARY KEY (guid),
    KEY IX_WIS_processCheck_bg (bg_id)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci COMMENT='报工检验记录';

CREATE TABLE IF NOT EXISTS WIS_repaireRecord (
    guid               VARCHAR(50) NOT NULL,
    repaire_code       VARCHAR(50) NULL,
    source_bg_id       INT NOT NULL,
    source_batch_code  VARCHAR(50) NULL,
    source_pg_id       INT NULL,
    repaire_num        INT NOT NULL DEFAULT 0,
    status             INT NOT NULL DEFAULT 0 COMMENT '0 待派工 1 已派工',
    check_time         DATETIME NULL,
    check_user         VARCHAR(50) NULL,
    record_time        DATETIME NULL,
    new_batch_code     VARCHAR(50) NULL COMMENT '返工批次',
    pg_user_id         VARCHAR(50) NULL COMMENT '派工人',
    PRIMARY KEY (guid)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci COMMENT='返修单';

INSERT IGNORE INTO WELVALIA_MENU (MENU_ID, PARENT_ID, MENU_NAME, MENU_TITLE, NAVIGATE_URL, NAVIGATE_TYPE, MENU_IMG, MENU_TYPE, SEQ, ENABLE, CREATE_USERID) VALUES
('WIS_PAD_CHECK', 'WIS', '平板报工检验', '平板报工检验', '~/WIS_pad/processCheck.aspx', 0, '', 2, 31, 1, 'admin'),
('WIS_PAD_FIX',   'WIS', '平板返修单',   '平板返修单',   '~/WIS_pad/FixList.aspx',      0, '', 2, 32, 1, 'admin');

-- 打印：流转单、生产入库单（派工单打印由派工页打开）
INSERT IGNORE INTO WELVALIA_MENU (MENU_ID, PARENT_ID, MENU_NAME, MENU_TITLE, NAVIGATE_URL, NAVIGATE_TYPE, MENU_IMG, MENU_TYPE, SEQ, ENABLE, CREATE_USERID) VALUES
('WIS_PRINTLZD', 'WIS', '流转单打印', '流转单打印', '~/WIS/printlzd.aspx', 0, '', 2, 24, 1, 'admin'),
('WIS_PRINTRKD', 'WIS', '入库单打印', '入库单打印', '~/WIS/PrintRKD.aspx', 0, '', 2, 25, 1, 'admin');

-- 派工：计划的工艺与 BOM 副本（计划第一次展开时从默认工艺、默认 BOM 复制；编号由页面取最大值 + 1）
CREATE TABLE IF NOT EXISTS WIS_proprocessversion (
    proprover_id     INT NOT NULL,
    pplan_id         INT NOT NULL,
    pplan_code       VARCHAR(50) NULL,
    prover_id        INT NULL COMMENT '工艺版本 WIS_bomversion.bomver_id',
    probomver_id     INT NULL,
    material_id      VARCHAR(50) NULL,
    version          VARCHAR(50) NULL,
    isdefault        INT NULL DEFAULT 0,
    create_userid    VARCHAR(50) NULL,
    create_username  VARCHAR(100) NULL,
    create_time      DATETIME NULL,
    update_userid    VARCHAR(50) NULL,
    update_username  VARCHAR(100) NULL,
    update_time      DATETIME NULL,
    PRIMARY KEY (proprover_id),
    KEY IX_WIS_proprocessversion_pplan (pplan_id)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci COMMENT='计划的工艺版本';

CREATE TABLE IF NOT EXISTS WIS_proprocessbill (
    proprobill_id  INT NOT NULL,
    proprover_id   INT NOT NULL,
    material_id    VARCHAR(50) NULL,
    probill_id     INT NULL,
    prover_id      INT NULL,
    process_id     VARCHAR(50) NULL,
    process_code   VARCHAR(50) NULL,
    process_name   VARCHAR(200) NULL,
    process_dscr   VARCHAR(500) NULL,
    hour           VARCHAR(50) NULL,
    hourunit       VARCHAR(20) NULL,
    ischeck        INT NOT NULL DEFAULT 0,
    isprepare      INT NOT NULL DEFAULT 0,
    PRIMARY KEY (proprobill_id),
    KEY IX_WIS_proprocessbill_version (proprover_id)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci COMMENT='计划的工艺工序';

CREATE TABLE IF NOT EXISTS WIS_probomversion (
    probomver_id              INT NOT NULL,
    pplan_id                  INT NOT NULL,
    pplan_code                VARCHAR(50) NULL,
    pg_material_id            VARCHAR(50) NULL,
    pg_material_name          VARCHAR(200) NULL,
    pg_material_sort          VARCHAR(50) NULL,
    pg_material_sortname      VARCHAR(200) NULL,
    pg_material_type          VARCHAR(10) NULL,
    pg_material_resource      VARCHAR(10) NULL,
    pg_material_unit          VARCHAR(50) NULL,
    pg_MATERIAL_DSCR          VARCHAR(500) NULL,
    pg_material_TEXTURE_DSCR  VARCHAR(500) NULL,
    pg_material_SPEC_DSCR     VARCHAR(500) NULL,
    bomber_id                 INT NULL COMMENT 'BOM 版本 WIS_bomversion.bomver_id',
    version                   VARCHAR(50) NULL,
    isdefault                 INT NULL DEFAULT 0,
    create_userid             VARCHAR(50) NULL,
    create_username           VARCHAR(100) NULL,
    create_time               DATETIME NULL,
    PRIMARY KEY (probomver_id),
    KEY IX_WIS_probomversion_pplan (pplan_code, pg_material_id)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci COMMENT='计划的 BOM 版本';

CREATE TABLE IF NOT EXISTS WIS_probombill (
    probombill_id          INT NOT NULL,
    probomver_id           INT NOT NULL,
    parent_id              VARCHAR(50) NULL,
    material_id            VARCHAR(50) NULL,
    bomver_id              INT NULL,
    bombill_id             INT NULL,
    single_num             INT NULL,
    level_num              INT NULL COMMENT '计划数量 × 组成数量',
    material_name          VARCHAR(200) NULL,
    material_sort          VARCHAR(50) NULL,
    material_sortname      VARCHAR(200) NULL,
    material_type          VARCHAR(10) NULL,
    material_resource      VARCHAR(10) NULL,
    material_unit          VARCHAR(50) NULL,
    MATERIAL_DSCR          VARCHAR(500) NULL,
    material_TEXTURE_DSCR  VARCHAR(500) NULL,
    material_SPEC_DSCR     VARCHAR(500) NULL,
    PRIMARY KEY (probombill_id),
    KEY IX_WIS_probombill_version (probomver_id)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci COMMENT='计划的 BOM 组成';

INSERT IGNORE INTO WELVALIA_MENU (MENU_ID, PARENT_ID, MENU_NAME, MENU_TITLE, NAVIGATE_URL, NAVIGATE_TYPE, MENU_IMG, MENU_TYPE, SEQ, ENABLE, CREATE_USERID) VALUES
('WIS_DISPATCH',         'WIS', '派工管理',     '派工管理',     '~/WIS/WisTaskDispatchingTest.aspx', 0, '', 2, 11, 1, 'admin'),
('WIS_DISPATCH_PLAN',    'WIS', '计划派工总览', '计划派工总览', '~/WIS/WIS_TaskDispatching.aspx',    0, '', 2, 12, 1, 'admin'),
('WIS_DISPATCH_SUMMARY', 'WIS', '任务汇总',     '任务汇总',     '~/WIS/WisTasDispatchings.aspx',     0, '', 2, 13, 1, 'admin');

-- 平板检验（首检、巡检、完工检）：检验单、不良记录、检验明细
CREATE TABLE IF NOT EXISTS WIS_check (
    check_id        INT NOT NULL AUTO_INCREMENT,
    check_code      VARCHAR(50) NULL,
    typeid          INT NOT NULL COMMENT '2 首检 3 巡检 4 完工检',
    pplan_id        INT NULL,
    pg_id           INT NOT NULL,
    check_num       INT NOT NULL DEFAULT 0 COMMENT '质检数',
    good_num        INT NOT NULL DEFAULT 0,
    ng_num          INT NOT NULL DEFAULT 0,
    check_username  VARCHAR(100) NULL,
    check_user_id   VARCHAR(50) NULL,
    check_time      DATETIME NULL,
    pg_material_id  VARCHAR(50) NULL,
    process_name    VARCHAR(200) NULL,
    dept_id         VARCHAR(50) NULL,
    dept_name       VARCHAR(100) NULL,
    PRIMARY KEY (check_id),
    KEY IX_WIS_check_pg (pg_id)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci COMMENT='平板检验单';

CREATE TABLE IF NOT EXISTS WIS_ngdate (
    ngdate_id       INT NOT NULL AUTO_INCREMENT,
    check_id        INT NOT NULL,
    check_code      VARCHAR(50) NULL,
    ng_typeid       INT NOT NULL DEFAULT 0 COMMENT '0 无 1 可返工 2 工废 3 料废',
    ngtype          VARCHAR(20) NULL,
    ng_reason       VARCHAR(500) NULL,
    ng_num          INT NOT NULL DEFAULT 0,
    bg_userid       VARCHAR(50) NULL,
    bg_user_num     VARCHAR(50) NULL,
    bg_username     VARCHAR(100) NULL,
    check_time      DATETIME NULL,
    check_username  VARCHAR(100) NULL,
    check_userid    VARCHAR(50) NULL,
    check_user_num  VARCHAR(50) NULL,
    pplan_id        INT NULL,
    pg_id           INT NULL,
    pg_material_id  VARCHAR(50) NULL,
    process_name    VARCHAR(200) NULL,
    dept_id         VARCHAR(50) NULL,
    dept_name       VARCHAR(100) NULL,
    PRIMARY KEY (ngdate_id),
    KEY IX_WIS_ngdate_check (check_id)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci COMMENT='检验不良记录';

CREATE TABLE IF NOT EXISTS WIS_checkdetail (
    checkdetail_id  VARCHAR(50) NOT NULL,
    ngdate_id       INT NOT NULL DEFAULT 0,
    pg_id           INT NOT NULL,
    ckp_id          VARCHAR(50) NULL COMMENT '检验项目',
    probill_id      INT NULL,
    typecode        VARCHAR(50) NULL,
    typename        VARCHAR(200) NULL,
    unit            VARCHAR(50) NULL,
    stdvalue        DECIMAL(18,4) NULL,
    big             DECIMAL(18,4) NULL,
    small           DECIMAL(18,4) NULL,
    note            VARCHAR(500) NULL,
    checkvalue      DECIMAL(18,4) NULL COMMENT '检验值',
    memo            VARCHAR(500) NULL,
    seq             INT NULL,
    ck_type         INT NOT NULL DEFAULT 0 COMMENT '0 不合格 1 合格',
    PRIMARY KEY (checkdetail_id),
    KEY IX_WIS_checkdetail_pg (pg_id)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci COMMENT='检验明细（测量值）';

-- 种子：装配车间的装配工岗位（派工时按部门选报工人）
INSERT IGNORE INTO WELVALIA_POSITION (P_ID, POSITION_NAME, DEPT_ID) VALUES ('WIS_ASSEMBLER', '装配工', 'WIS_ASSEMBLY');
INSERT IGNORE INTO WELVALIA_USER_POSITION (P_ID, POSITION_ID, USER_ID) VALUES ('WIS_ASSEMBLER_ZHANGSAN', 'WIS_ASSEMBLER', '6f1c2a3e-5b7d-4e8f-9a0b-1c2d3e4f5a01');
