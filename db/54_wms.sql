-- 仓储（WMS）：仓库、储位、计量单位、库管员、入库单/出库单及明细、单据流水号、领料申请
-- 仓库表 WMS_WAREHOUSE、库存表 WMS_INVENTORY 见 10_frame_admin.sql，计量单位表 WELVALIA_UNIT 见 50_bom.sql

ALTER TABLE WMS_WAREHOUSE ADD COLUMN IF NOT EXISTS Warehouse_code VARCHAR(50) NULL;
ALTER TABLE WMS_WAREHOUSE ADD COLUMN IF NOT EXISTS Warehouse_remark VARCHAR(500) NULL;
ALTER TABLE WMS_WAREHOUSE ADD COLUMN IF NOT EXISTS create_user VARCHAR(50) NULL;
ALTER TABLE WMS_WAREHOUSE ADD COLUMN IF NOT EXISTS create_date DATETIME NULL;
ALTER TABLE WMS_WAREHOUSE ADD COLUMN IF NOT EXISTS update_user VARCHAR(50) NULL;
ALTER TABLE WMS_WAREHOUSE ADD COLUMN IF NOT EXISTS update_date DATETIME NULL;

CREATE TABLE IF NOT EXISTS WMS_WAREHOUSE_POSITION (
    Position_id                INT NOT NULL,
    Warehouse_id               INT NOT NULL,
    Position_code              VARCHAR(50) NOT NULL,
    Position_desr              VARCHAR(200) NULL,
    Position_type              VARCHAR(50) NULL,
    Position_capacity          VARCHAR(50) NULL,
    Position_capacity_unit_id  VARCHAR(50) NULL,
    Position_remark            VARCHAR(500) NULL,
    enable                     INT NOT NULL DEFAULT 0 COMMENT '0 启用',
    create_user                VARCHAR(50) NULL,
    create_date                DATETIME NULL,
    update_user                VARCHAR(50) NULL,
    update_date                DATETIME NULL,
    PRIMARY KEY (Position_id),
    UNIQUE KEY UX_WMS_POSITION_CODE (Position_code)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci COMMENT='储位';

ALTER TABLE WELVALIA_UNIT ADD COLUMN IF NOT EXISTS UNIT_DSCR VARCHAR(200) NULL;
ALTER TABLE WELVALIA_UNIT ADD COLUMN IF NOT EXISTS UNIT_TYPE VARCHAR(50) NULL;
ALTER TABLE WELVALIA_UNIT ADD COLUMN IF NOT EXISTS enable INT NOT NULL DEFAULT 0 COMMENT '0 启用';

CREATE TABLE IF NOT EXISTS WMS_KGY (
    kgy_id         VARCHAR(50) NOT NULL,
    Warehouse_id   INT NOT NULL,
    user_id        VARCHAR(50) NULL,
    user_name      VARCHAR(100) NULL,
    note           VARCHAR(500) NULL,
    create_userid  VARCHAR(50) NULL,
    create_time    DATETIME NULL,
    PRIMARY KEY (kgy_id)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci COMMENT='库管员';

CREATE TABLE IF NOT EXISTS wms_rkstorage (
    rk_id          INT NOT NULL AUTO_INCREMENT,
    rkcode         VARCHAR(50) NOT NULL,
    rktype         INT NOT NULL COMMENT '1 采购入库 2 生产入库 3 物料退库 4 其他入库',
    status         INT NOT NULL DEFAULT 0 COMMENT '0 未确认 1 已确认',
    pg_id          INT NULL COMMENT '工单',
    createuser_id  VARCHAR(50) NULL,
    createtime     DATETIME NULL,
    custmer        VARCHAR(200) NULL COMMENT '供应商',
    cg_userid      VARCHAR(50) NULL COMMENT '采购员',
    cgtime         DATETIME NULL,
    rk_userid      VARCHAR(50) NULL COMMENT '入库人',
    note           VARCHAR(500) NULL,
    SYNC_STATUS    VARCHAR(10) NULL COMMENT '下发到 WMS：2 成功 -1 失败 9 无需下发',
    PRIMARY KEY (rk_id),
    UNIQUE KEY UX_WMS_RKCODE (rkcode)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci COMMENT='入库单';

CREATE TABLE IF NOT EXISTS WMS_STORAGE (
    P_ID              VARCHAR(50) NOT NULL,
    ORDER_ID          VARCHAR(50) NULL COMMENT '入库单号',
    rk_id             INT NULL,
    MATERIAL_ID       VARCHAR(100) NULL,
    MATERIAL_NAME     VARCHAR(200) NULL,
    APPOINT_NUM       DOUBLE NULL,
    STORAGE_NUM       DOUBLE NULL,
    STORAGE_DATE      DATETIME NULL,
    STORAGE_USER      VARCHAR(50) NULL,
    remark            VARCHAR(500) NULL,
    create_user_id    VARCHAR(50) NULL,
    create_user_name  VARCHAR(100) NULL,
    parent_GUID       VARCHAR(50) NULL COMMENT '领料申请',
    ROWID             VARCHAR(50) NULL,
    SYNC_STATUS       VARCHAR(10) NULL,
    WMS_ORDER_NO      VARCHAR(50) NULL COMMENT 'WMS 单号',
    PRIMARY KEY (P_ID),
    KEY IX_WMS_STORAGE_ORDER (ORDER_ID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci COMMENT='入库明细';

CREATE TABLE IF NOT EXISTS wms_ckstorage (
    ck_id       INT NOT NULL AUTO_INCREMENT,
    ckcode      VARCHAR(50) NOT NULL,
    cktype      INT NOT NULL COMMENT '1 领料出库 2 产品出库 3 其他出库',
    status      INT NOT NULL DEFAULT 0 COMMENT '0 未确认 1 已确认',
    pg_id       INT NULL,
    ll_id       VARCHAR(50) NULL COMMENT '领料申请',
    createuser  VARCHAR(50) NULL,
    createtime  DATETIME NULL,
    custmer     VARCHAR(200) NULL COMMENT '客户',
    ly_userid   VARCHAR(50) NULL COMMENT '领用人',
    note        VARCHAR(500) NULL,
    PRIMARY KEY (ck_id),
    UNIQUE KEY UX_WMS_CKCODE (ckcode)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci COMMENT='出库单';

CREATE TABLE IF NOT EXISTS WMS_OUTBOUND (
    P_ID              VARCHAR(50) NOT NULL,
    ORDER_ID          VARCHAR(50) NULL COMMENT '出库单号',
    ck_id             INT NULL,
    MATERIAL_ID       VARCHAR(100) NULL,
    MATERIAL_NAME     VARCHAR(200) NULL,
    OUTBOUND_NUM      DOUBLE NULL,
    APPOINT_NUM       DOUBLE NULL,
    OUTBOUND_DATE     DATETIME NULL,
    OUTBOUND_USER     VARCHAR(50) NULL,
    llm_id            VARCHAR(50) NULL COMMENT '领料申请明细',
    create_user_id    VARCHAR(50) NULL,
    create_user_name  VARCHAR(100) NULL,
    parent_GUID       VARCHAR(50) NULL COMMENT '领料申请',
    ROWID             VARCHAR(50) NULL,
    SYNC_STATUS       VARCHAR(10) NULL,
    WMS_ORDER_NO      VARCHAR(50) NULL COMMENT 'WMS 单号',
    PRIMARY KEY (P_ID),
    KEY IX_WMS_OUTBOUND_ORDER (ORDER_ID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci COMMENT='出库明细';

-- 库存盘点（按盘点批次 PID、仓库）与专用件领用；入库、出库订单表 WMS_STORAGE_ORDER、WMS_OUTBOUND_ORDER 见 64_qms.sql、58_mms.sql
CREATE TABLE IF NOT EXISTS WMS_INVENTORY_CORRECTION (
    P_ID             VARCHAR(50) NOT NULL,
    PID              VARCHAR(50) NULL COMMENT '盘点批次',
    Warehouse_id     INT NULL,
    MATERIAL_ID      VARCHAR(100) NULL,
    INVENTORY_NUM    DOUBLE NULL COMMENT '账面数',
    C_INVENTORY_NUM  DOUBLE NULL COMMENT '实盘数',
    REMARK           VARCHAR(500) NULL,
    isSubmit         INT NOT NULL DEFAULT 0,
    CREATE_USER      VARCHAR(50) NULL,
    CREATE_DATE      DATETIME NULL,
    PRIMARY KEY (P_ID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci COMMENT='库存盘点';

CREATE TABLE IF NOT EXISTS WMS_RECIPIENT (
    P_ID         VARCHAR(50) NOT NULL,
    MATERIAL_ID  VARCHAR(100) NULL,
    NUM          DOUBLE NULL,
    REMARK       VARCHAR(500) NULL,
    CREATE_USER  VARCHAR(50) NULL,
    CREATE_DATE  DATETIME NULL,
    PRIMARY KEY (P_ID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci COMMENT='专用件领用';

-- 单据流水号（CKDJID 出库单、RKDJID 入库单、WLTKID 物料退库、PRKDJID 生产入库/领料出库）
CREATE TABLE IF NOT EXISTS WMS_SYSID (
    SYS_KEY    VARCHAR(50) NOT NULL,
    SYS_VALUE  INT NOT NULL DEFAULT 0,
    PRIMARY KEY (SYS_KEY)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci COMMENT='单据流水号';

-- 种子：一个库管员（张三管原材料库）、储位、库存
INSERT IGNORE INTO WMS_KGY (kgy_id, Warehouse_id, user_id, user_name, note, create_userid, create_time) VALUES
('KGY-SEED-1', 1, '6f1c2a3e-5b7d-4e8f-9a0b-1c2d3e4f5a01', '张三', '', 'admin', now());
UPDATE WMS_WAREHOUSE SET Warehouse_code = concat('WH', WAREHOUSE_ID) WHERE Warehouse_code IS NULL;
INSERT IGNORE INTO WMS_WAREHOUSE_POSITION (Position_id, Warehouse_id, Position_code, Position_desr, Position_type, Position_capacity, Position_capacity_unit_id, enable, create_user, create_date) VALUES
(1, 1, 'A-01-01', '原材料 A 区 1 排 1 层', '货架', '100', 'ZHANG', 0, 'admin', now());
INSERT IGNORE INTO WMS_INVENTORY (P_ID, MATERIAL_ID, MATERIAL_CODE, MATERIAL_NAME, SPEC_DSCR, TEXTURE_DSCR, WAREHOUSE_ID, AMOUNT) VALUES
('INV-GB_6_Q235', 'GB_6_Q235', 'GB_6_Q235', '钢板', '6mm', 'Q235B', '1', 50);

-- 菜单
INSERT IGNORE INTO WELVALIA_MENU (MENU_ID, PARENT_ID, MENU_NAME, MENU_TITLE, NAVIGATE_URL, NAVIGATE_TYPE, MENU_IMG, MENU_TYPE, SEQ, ENABLE, CREATE_USERID) VALUES
('WMS',              '100000', '仓储管理',   '仓储管理',   '', 0, '', 1, 60, 1, 'admin'),
('WMS_WAREHOUSE',    'WMS', '仓库',         '仓库',         '~/WMS/WmsStorage.aspx',                 0, '', 2, 1, 1, 'admin'),
('WMS_POSITION',     'WMS', '储位',         '储位',         '~/WMS/WMSPosition/WMSPosition.aspx',    0, '', 2, 2, 1, 'admin'),
('WMS_UNIT',         'WMS', '计量单位',     '计量单位',     '~/WMS/Unit/UnitSetting.aspx',           0, '', 2, 3, 1, 'admin'),
('WMS_STOREKEEPER',  'WMS', '库管员',       '库管员',       '~/WMS/WMSStoreKeeper.aspx',             0, '', 2, 4, 1, 'admin'),
('WMS_RK_PURCHASE',  'WMS', '采购入库',     '采购入库',     '~/WMS/Wms_RkStorage.aspx?rktype=1',     0, '', 2, 5, 1, 'admin'),
('WMS_RK_RETURN',    'WMS', '物料退库',     '物料退库',     '~/WMS/Wms_RkStorage.aspx?rktype=3',     0, '', 2, 6, 1, 'admin'),
('WMS_RK_OTHER',     'WMS', '其他入库',     '其他入库',     '~/WMS/Wms_OtherRkStorage.aspx',         0, '', 2, 7, 1, 'admin'),
('WMS_CK_PRODUCT',   'WMS', '产品出库',     '产品出库',     '~/WMS/Wms_CkStorage.aspx',              0, '', 2, 8, 1, 'admin'),
('WMS_CK_OTHER',     'WMS', '其他出库',     '其他出库',     '~/WMS/Wms_OtherCkStorage.aspx',         0, '', 2, 9, 1, 'admin'),
('WMS_RK_PRODUCTION', 'WMS', '生产入库',    '生产入库',     '~/WMS/ProductionRK.aspx',               0, '', 2, 10, 1, 'admin');

-- 领料申请（按工单的物料清单，current_num 为尚可领数量，applied_num 为已领数量）
CREATE TABLE IF NOT EXISTS WMS_ApplyMaterial (
    GUID              VARCHAR(50) NOT NULL,
    status            INT NOT NULL DEFAULT 0 COMMENT '0 领料中 1 已完成',
    pplan_code        VARCHAR(50) NULL,
    batch_code        VARCHAR(50) NULL,
    pg_material_id    VARCHAR(100) NULL,
    pg_material_name  VARCHAR(200) NULL,
    pg_num            INT NOT NULL DEFAULT 0,
    bom_version       VARCHAR(50) NULL,
    create_time       DATETIME NULL,
    PRIMARY KEY (GUID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci COMMENT='领料申请';

CREATE TABLE IF NOT EXISTS WMS_ApplyMaterialList (
    Guid           VARCHAR(50) NOT NULL,
    Parent_Guid    VARCHAR(50) NOT NULL,
    material_id    VARCHAR(100) NULL,
    material_name  VARCHAR(200) NULL,
    total_num      DOUBLE NOT NULL DEFAULT 0,
    current_num    DOUBLE NOT NULL DEFAULT 0,
    applied_num    DOUBLE NOT NULL DEFAULT 0,
    PRIMARY KEY (Guid),
    KEY IX_WMS_APPLY_PARENT (Parent_Guid)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci COMMENT='领料申请明细';

-- 种子：一份换热器工单的领料申请（2 套，每套钢板 3 张）
INSERT IGNORE INTO WMS_ApplyMaterial (GUID, status, pplan_code, batch_code, pg_material_id, pg_material_name, pg_num, create_time) VALUES
('APPLY-SEED-1', 0, 'PP-SEED-1', 'GDPC-SEED-1', 'CP-001', '换热器', 2, now());
INSERT IGNORE INTO WMS_ApplyMaterialList (Guid, Parent_Guid, material_id, material_name, total_num, current_num, applied_num) VALUES
('APPLY-SEED-1-1', 'APPLY-SEED-1', 'GB_6_Q235', '钢板', 6, 6, 0);
INSERT IGNORE INTO WELVALIA_MENU (MENU_ID, PARENT_ID, MENU_NAME, MENU_TITLE, NAVIGATE_URL, NAVIGATE_TYPE, MENU_IMG, MENU_TYPE, SEQ, ENABLE, CREATE_USERID) VALUES
('WMS_APPLY', 'WMS', '生产领料', '生产领料', '~/WMS/GettingMaterial.aspx', 0, '', 2, 11, 1, 'admin'),
('WMS_PICK',  'WMS', '领料出库', '领料出库', '~/WMS/Wms_Lldck.aspx',      0, '', 2, 12, 1, 'admin');
