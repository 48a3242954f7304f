-- 车间终端报工（WIS_WPC）与报工报表（WIS_report）
-- MariaDB，utf8mb4；可重复执行（CREATE TABLE IF NOT EXISTS，种子数据 INSERT IGNORE）

-- 报工单
CREATE TABLE IF NOT EXISTS WIS_bg (
    bg_id             INT NOT NULL AUTO_INCREMENT,
    bg_code           VARCHAR(50) NOT NULL,
    pg_id             INT NOT NULL,
    pg_code           VARCHAR(50) NULL,
    pplan_id          INT NULL,
    pplan_code        VARCHAR(50) NULL,
    batch_code        VARCHAR(50) NULL,
    pg_typeid         INT NOT NULL DEFAULT 1,
    pg_material_id    VARCHAR(50) NULL,
    pg_material_name  VARCHAR(200) NULL,
    process_code      VARCHAR(50) NULL,
    process_name      VARCHAR(200) NULL,
    bg_userid         VARCHAR(50) NULL,
    bg_username       VARCHAR(100) NULL,
    bg_begin          DATETIME NULL,
    bg_end            DATETIME NULL,
    bg_num            INT NOT NULL DEFAULT 0,
    good_num          INT NOT NULL DEFAULT 0,
    material_dust     INT NOT NULL DEFAULT 0,
    process_dust      INT NOT NULL DEFAULT 0,
    fix_num           INT NOT NULL DEFAULT 0,
    ischecked         INT NOT NULL DEFAULT 0 COMMENT '0 待检验 1 已检验',
    PRIMARY KEY (bg_id),
    UNIQUE KEY UX_WIS_bg_code (bg_code),
    KEY IX_WIS_bg_pg (pg_id)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci COMMENT='报工单';

-- 工单的最后报工时间
ALTER TABLE WIS_pg ADD COLUMN IF NOT EXISTS bg_time DATETIME NULL COMMENT '最后报工时间';

-- 种子：终端卡号、已下达的计划与派给张三的工单（10 工序无检验，20 工序需检验）
ALTER TABLE WELVALIA_USERINFO ADD COLUMN IF NOT EXISTS DEPT_ID VARCHAR(50) NULL COMMENT '所在车间（终端刷卡登录）';
UPDATE WELVALIA_USERINFO SET USERCARD='0001001', DEPT_ID='WIS_MACHINING' WHERE USER_ID='6f1c2a3e-5b7d-4e8f-9a0b-1c2d3e4f5a01' AND USERCARD IS NULL;
INSERT IGNORE INTO WIS_pplan (pplan_id, pplan_code, typeid, pgtypeid, pplan_num, jh_material_id, jh_material_name, xs_code, org_id, releasedate, pp_begin, pp_create_time)
VALUES (7001, 'JH-WPC-001', 2, 1, 10, 'CP-001', '加热器', 'XS-001', 'WIS_MACHINING', NOW(), CURDATE(), NOW());
INSERT IGNORE INTO WIS_pg (pg_id, pg_code, batch_code, pplan_id, pplan_code, jh_material_id, jh_material_name, pg_material_id, pg_material_name, process_code, process_name, pg_num, hour, hourunit, ischeck, dept_id, dept_name, bg_userid, bg_user_num, bg_username, pg_user_id, pg_username, pg_time, pg_typeid, pgtype)
VALUES (7001, 'PG-WPC-001', 'PC-WPC-001', 7001, 'JH-WPC-001', 'CP-001', '加热器', 'CP-001', '加热器', '10', '下料', 10, 5, '分钟', 0, 'WIS_MACHINING', '机加车间', '6f1c2a3e-5b7d-4e8f-9a0b-1c2d3e4f5a01', '1001', '张三', 'admin', '系统管理员', NOW(), 1, 0),
       (7002, 'PG-WPC-002', 'PC-WPC-001', 7001, 'JH-WPC-001', 'CP-001', '加热器', 'CP-001', '加热器', '20', '装配', 10, 10, '分钟', 1, 'WIS_MACHINING', '机加车间', '6f1c2a3e-5b7d-4e8f-9a0b-1c2d3e4f5a01', '1001', '张三', 'admin', '系统管理员', NOW(), 1, 0);

-- 种子：菜单
INSERT IGNORE INTO WELVALIA_MENU (MENU_ID, PARENT_ID, MENU_NAME, MENU_TITLE, NAVIGATE_URL, NAVIGATE_TYPE, MENU_IMG, MENU_TYPE, SEQ, ENABLE, CREATE_USERID) VALUES
('WIS_WPC',           'WIS', '车间终端', '车间终端', '~/WIS_WPC/login.aspx',         0, '', 2, 20, 1, 'admin'),
('WIS_REPORT',        '100000', '报工报表', '报工报表', '',                          0, '', 1, 61, 1, 'admin'),
('WIS_REPORT_BG',     'WIS_REPORT', '报工明细', '报工明细', '~/WIS_report/WISbgdetail.aspx',   0, '', 2, 1, 1, 'admin'),
('WIS_REPORT_PG',     'WIS_REPORT', '派工明细', '派工明细', '~/WIS_report/Wispgdetail.aspx',   0, '', 2, 2, 1, 'admin'),
('WIS_REPORT_BF',     'WIS_REPORT', '报废统计', '报废统计', '~/WIS_report/Wisbfquery.aspx',    0, '', 2, 3, 1, 'admin'),
('WIS_REPORT_FG',     'WIS_REPORT', '返工统计', '返工统计', '~/WIS_report/Wisfgquery.aspx',    0, '', 2, 4, 1, 'admin');
INSERT IGNORE INTO WELVALIA_MENU (MENU_ID, PARENT_ID, MENU_NAME, MENU_TITLE, NAVIGATE_URL, NAVIGATE_TYPE, MENU_IMG, MENU_TYPE, SEQ, ENABLE, CREATE_USERID) VALUES
('WIS_REPORT_CHECK',  'WIS_REPORT', '质检结果', '质检结果', '~/WIS_report/WIScheck.aspx',      0, '', 2, 5, 1, 'admin'),
('WIS_REPORT_HGL',    'WIS_REPORT', '合格率',   '合格率',   '~/WIS_report/Wishgl.aspx',        0, '', 2, 6, 1, 'admin'),
('WIS_REPORT_PERSON', 'WIS_REPORT', '员工业绩', '员工业绩', '~/WIS_report/Wispersonment.aspx', 0, '', 2, 7, 1, 'admin'),
('WIS_REPORT_PLAN',   'WIS_REPORT', '加工进度', '加工进度', '~/WIS_report/Wisplandetail.aspx', 0, '', 2, 8, 1, 'admin'),
('WIS_REPORT_YIELD',  'WIS_REPORT', '车间产量', '车间产量', '~/WIS_report/Workyieldbydep.aspx',0, '', 2, 9, 1, 'admin');

-- 领料申请单（车间终端）
CREATE TABLE IF NOT EXISTS WIS_ll (
    ll_id      VARCHAR(50) NOT NULL,
    ll_code    VARCHAR(50) NOT NULL,
    pg_id      INT NOT NULL,
    ll_date    DATETIME NULL,
    ll_deptid  VARCHAR(50) NULL,
    ll_userid  VARCHAR(50) NULL,
    PRIMARY KEY (ll_id),
    KEY IX_WIS_ll_pg (pg_id)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci COMMENT='领料申请单';

-- 领料申请明细
CREATE TABLE IF NOT EXISTS WIS_llm (
    llm_id       VARCHAR(50) NOT NULL,
    ll_id        VARCHAR(50) NOT NULL,
    material_id  VARCHAR(100) NULL,
    sl_num       DOUBLE NOT NULL DEFAULT 0 COMMENT '应领数量',
    ll_num       DOUBLE NOT NULL DEFAULT 0 COMMENT '申领数量',
    seq          INT NOT NULL DEFAULT 0,
    PRIMARY KEY (llm_id),
    KEY IX_WIS_llm_ll (ll_id)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci COMMENT='领料申请明细';

-- 种子：张三工单的 BOM 版本（加热器由 2 件筒体组成，领料申请据此算应领数量）
INSERT IGNORE INTO WIS_bomversion (bomver_id, material_id, version, isdefault, create_userid, create_time) VALUES (7001, 'CP-001', 'WPC', 0, 'admin', NOW());
INSERT IGNORE INTO WIS_bombill (bombill_id, bomver_id, parent_id, material_id, single_num) VALUES (7001, 7001, 'CP-001', 'BCP-001', 2);
UPDATE WIS_pg SET bomver_id='7001', version='WPC' WHERE pg_id IN (7001, 7002) AND bomver_id IS NULL;
