-- 销售管理（MKM）：客户、收货地址、投标费用、合同、销售订单与备件、出货指示、发货费用与资料传递；菜单
-- MariaDB，utf8mb4；可重复执行（CREATE TABLE IF NOT EXISTS，种子数据 INSERT IGNORE）
SET NAMES utf8mb4;

-- 客户
CREATE TABLE IF NOT EXISTS MKM_CUSTOMER (
    CUSTOM_ID          VARCHAR(50) NOT NULL COMMENT '客户编码',
    CUSTOMER_CH_NAME   VARCHAR(200) NULL COMMENT '中文名称',
    CUSTOMER_CH_ALIAS  VARCHAR(100) NULL COMMENT '中文简称',
    CUSTOMER_CONTACTOR VARCHAR(50) NULL COMMENT '联系人',
    CUSTOMER_ZIPCODE   VARCHAR(20) NULL COMMENT '邮编',
    CUSTOMER_TEL       VARCHAR(50) NULL COMMENT '电话',
    CUSTOMER_COUNTRY   VARCHAR(50) NULL COMMENT '国家',
    AREA               VARCHAR(50) NULL COMMENT '地区',
    CUSTOMER_TRADE     VARCHAR(50) NULL COMMENT '行业',
    CUSTOMER_ADDRESS   VARCHAR(500) NULL COMMENT '地址',
    CREATE_USER        VARCHAR(50) NULL,
    CREATE_DATE        DATETIME NULL,
    PRIMARY KEY (CUSTOM_ID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci COMMENT='客户';

-- 客户收货地址（每个客户至多一个 DEFAULT_FLAG=1）
CREATE TABLE IF NOT EXISTS MKM_CUSTOMER_ADDRESS (
    P_ID            VARCHAR(50) NOT NULL,
    CUSTOMER_ID     VARCHAR(50) NOT NULL COMMENT '客户编码',
    RECEIVE_ADDRESS VARCHAR(500) NULL COMMENT '收货地址',
    RECEIVER        VARCHAR(50) NULL COMMENT '收货人',
    TELEPHONE       VARCHAR(50) NULL COMMENT '电话',
    ZIPCODE         VARCHAR(20) NULL COMMENT '邮编',
    DEFAULT_FLAG    INT NOT NULL DEFAULT 0 COMMENT '默认地址：1 是 0 否',
    CREATE_USER     VARCHAR(50) NULL,
    CREATE_DATE     DATETIME NULL,
    PRIMARY KEY (P_ID),
    KEY IX_MKM_CUSTOMER_ADDRESS_CUSTOMER (CUSTOMER_ID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci COMMENT='客户收货地址';

-- 销售订单（STATUS 1 有效 0 作废；START_FLAG 0 新建 1 已发行设计通知单 2 已发行生产通知单 4 直接发货）
CREATE TABLE IF NOT EXISTS MKM_ORDER (
    ORDER_ID           VARCHAR(50) NOT NULL COMMENT '订单号',
    BATCH_CODE         VARCHAR(50) NULL COMMENT '批次号',
    PROJECT_ID         VARCHAR(50) NULL,
    PROJECT_NAME       VARCHAR(200) NULL,
    STATUS             VARCHAR(10) NULL DEFAULT '1',
    PACKING_TYPE       VARCHAR(50) NULL COMMENT '包装方式',
    TRANSPORT_TYPE     VARCHAR(50) NULL COMMENT '运输方式',
    CUSTOMER           VARCHAR(200) NULL,
    CONTACTOR          VARCHAR(50) NULL,
    TELPHONE           VARCHAR(50) NULL,
    CONTRACT_ID        VARCHAR(50) NULL COMMENT '合同（CTM_CONTRACT.P_ID）',
    CREATE_USER        VARCHAR(50) NULL,
    CREATE_DATE        DATETIME NULL,
    REMARK             VARCHAR(1000) NULL,
    PRODUCT_REMARK     VARCHAR(1000) NULL,
    APPINSTANCE_ID     VARCHAR(50) NULL,
    DESIGN_USER        VARCHAR(50) NULL,
    ORDER_AMOUNT       DECIMAL(18,2) NULL,
    DESIGN_TYPE        DECIMAL(4,0) NULL COMMENT '1 方案 2 标书',
    PLAN_DELIVERY_DATE DATETIME NULL,
    INVOICE_FLAG       INT NULL DEFAULT 0 COMMENT '已开发票',
    START_FLAG         INT NOT NULL DEFAULT 0,
    PRIMARY KEY (ORDER_ID),
    KEY IX_MKM_ORDER_USER (CREATE_USER, CREATE_DATE)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci COMMENT='销售订单';

-- 订单行：已完工入库数量、发货状态（0 未发 1 已下出货指示）
ALTER TABLE MKM_ORDER_DETAIL ADD COLUMN IF NOT EXISTS FINISH_NUM DOUBLE NULL COMMENT '完工入库数量';
ALTER TABLE MKM_ORDER_DETAIL ADD COLUMN IF NOT EXISTS DELIVERY_STATUS INT NOT NULL DEFAULT 0 COMMENT '0 未发 1 已下出货指示';

-- 订单备件（STATUS 0 未发 1 已下出货指示）
CREATE TABLE IF NOT EXISTS MKM_ORDER_ACCESSORY (
    P_ID          VARCHAR(50) NOT NULL,
    ORDER_ID      VARCHAR(50) NOT NULL,
    MATERIAL_ID   VARCHAR(50) NULL,
    MATERIAL_NAME VARCHAR(200) NULL,
    SPEC_DSCR     VARCHAR(500) NULL,
    MATERIAL_NUM  DOUBLE NULL,
    REMARK        VARCHAR(500) NULL,
    STATUS        INT NOT NULL DEFAULT 0,
    CREATE_USER   VARCHAR(50) NULL,
    CREATE_DATE   DATETIME NULL,
    PRIMARY KEY (P_ID),
    KEY IX_MKM_ORDER_ACCESSORY_ORDER (ORDER_ID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci COMMENT='订单备件';

-- 投标费用（每个订单一条）
CREATE TABLE IF NOT EXISTS MKM_BIDING (
    P_ID                VARCHAR(50) NOT NULL,
    ORDER_ID            VARCHAR(50) NOT NULL,
    DOCUMENT_COST       DECIMAL(18,2) NULL COMMENT '标书费',
    BID_BOND            DECIMAL(18,2) NULL COMMENT '投标保证金',
    SERVICE_CHARGE      DECIMAL(18,2) NULL COMMENT '中标服务费',
    BOND_RETURN_DATE    DATETIME NULL,
    INVOICE_ACCEPT_DATE DATETIME NULL,
    REMARK              VARCHAR(500) NULL,
    CREATE_USER         VARCHAR(50) NULL,
    CREATE_DATE         DATETIME NULL,
    PRIMARY KEY (P_ID),
    UNIQUE KEY UX_MKM_BIDING_ORDER (ORDER_ID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci COMMENT='投标费用';

-- 合同
CREATE TABLE IF NOT EXISTS CTM_CONTRACT (
    P_ID           VARCHAR(50) NOT NULL,
    CONTRACT_ID    VARCHAR(50) NULL COMMENT '合同编号',
    SHELF_CODE     VARCHAR(50) NULL COMMENT '存放位置',
    PROJECT_NAME   VARCHAR(200) NULL,
    CUSTOMER_NAME  VARCHAR(200) NULL,
    OWNER_NAME     VARCHAR(200) NULL,
    CONTRACT_TYPE  INT NULL,
    CONTRACT_DATE  DATETIME NULL,
    CONTRACT_PRICE DECIMAL(18,2) NULL,
    CONTRACT_UNIT  VARCHAR(20) NULL,
    PAYMENT_DSCR   VARCHAR(500) NULL,
    REMARK         VARCHAR(500) NULL,
    CREATE_USER    VARCHAR(50) NULL,
    CREATE_DATE    DATETIME NULL,
    PRIMARY KEY (P_ID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci COMMENT='合同';

-- 出货指示明细（DELIVERY_TYPE 1 产品 2 备件 100 售后备件）
CREATE TABLE IF NOT EXISTS MKM_DELIVERY_LIST (
    P_ID          VARCHAR(50) NOT NULL,
    DELIVERY_NO   VARCHAR(50) NOT NULL,
    MKM_ORDER_ID  VARCHAR(50) NULL,
    BATCH_CODE    VARCHAR(50) NULL,
    MATERIAL_ID   VARCHAR(50) NULL,
    MATERIAL_NAME VARCHAR(200) NULL,
    SPEC_DSCR     VARCHAR(500) NULL,
    TEXTURE_DSCR  VARCHAR(200) NULL,
    ORDER_ID      VARCHAR(50) NULL COMMENT '来源行 P_ID',
    DELIVERY_NUM  DOUBLE NULL,
    DELIVERY_TYPE INT NULL,
    CREATE_USER   VARCHAR(50) NULL,
    CREATE_DATE   DATETIME NULL,
    INSTRUCT_USER VARCHAR(50) NULL,
    INTRUCT_DATE  DATETIME NULL,
    PRIMARY KEY (P_ID),
    KEY IX_MKM_DELIVERY_LIST_NO (DELIVERY_NO)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci COMMENT='出货指示明细';

-- 发货费用
CREATE TABLE IF NOT EXISTS MKM_DELIVERY_COST (
    P_ID              VARCHAR(50) NOT NULL,
    DELIVERY_NO       VARCHAR(50) NOT NULL,
    LOGISTICS_COMPANY VARCHAR(200) NULL,
    WAYBILL_NO        VARCHAR(50) NULL,
    COST              DECIMAL(18,2) NULL,
    SEND_DATE         DATETIME NULL,
    REMARK            VARCHAR(500) NULL,
    CREATE_USER       VARCHAR(50) NULL,
    CREATE_DATE       DATETIME NULL,
    PRIMARY KEY (P_ID),
    KEY IX_MKM_DELIVERY_COST_NO (DELIVERY_NO)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci COMMENT='发货费用';

-- 发货费用所含的出货明细
CREATE TABLE IF NOT EXISTS MKM_DELIVERY_COST_LIST (
    COST_PID VARCHAR(50) NOT NULL,
    LIST_PID VARCHAR(50) NOT NULL,
    PRIMARY KEY (COST_PID, LIST_PID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci COMMENT='发货费用与出货明细';

-- 发货资料传递记录
CREATE TABLE IF NOT EXISTS MKM_FILE_TRANSFER_RECORD (
    P_ID          VARCHAR(50) NOT NULL,
    DELIVERY_NO   VARCHAR(50) NOT NULL,
    FILE_NAME     VARCHAR(200) NULL,
    RECEIVER      VARCHAR(50) NULL,
    TRANSFER_DATE DATETIME NULL,
    REMARK        VARCHAR(500) NULL,
    CREATE_USER   VARCHAR(50) NULL,
    CREATE_DATE   DATETIME NULL,
    PRIMARY KEY (P_ID),
    KEY IX_MKM_FILE_TRANSFER_RECORD_NO (DELIVERY_NO)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci COMMENT='发货资料传递记录';

-- 种子：订单明细的附加属性功能
INSERT IGNORE INTO WELVALIA_APPEND_FUNCTION (PROPERTY_FUNCTION_ID, PROPERTY_FUCTION_NAME, PROPERTY_FUCTION_REMARK) VALUES
('MKM_ORDER_DETAIL', '销售订单明细', '订单产品行的附加属性');

-- 种子：销售管理菜单；子页面（ENABLE=0，不在菜单中显示）挂在列表菜单下，供 GetSubPageMenuID 查找
INSERT IGNORE INTO WELVALIA_MENU (MENU_ID, PARENT_ID, MENU_NAME, MENU_TITLE, NAVIGATE_URL, NAVIGATE_TYPE, MENU_IMG, MENU_TYPE, SEQ, ENABLE, CREATE_USERID) VALUES
('MKM', '100000', '销售管理', '销售管理', '', 0, '', 1, 30, 1, 'admin'),
('MKM_CUSTOMER',  'MKM', '客户管理',     '客户管理',     '~/MKM/CustomerManage/CustomerList.aspx',           0, '', 2, 1, 1, 'admin'),
('MKM_BIDING',    'MKM', '投标费用',     '投标费用',     '~/MKM/FinanceManage/BidingList.aspx',              0, '', 2, 2, 1, 'admin'),
('MKM_CONTRACT',  'MKM', '合同管理',     '合同管理',     '~/MKM/FinanceManage/ContractList.aspx',            0, '', 2, 3, 1, 'admin'),
('MKM_INVOICE',   'MKM', '发票管理',     '发票管理',     '~/MKM/FinanceManage/InvoiceList.aspx',             0, '', 2, 4, 1, 'admin'),
('MKM_PAYMENT',   'MKM', '回款管理',     '回款管理',     '~/MKM/FinanceManage/MoneyPaymentList.aspx',        0, '', 2, 5, 1, 'admin'),
('MKM_ORDER',     'MKM', '订单录入',     '订单录入',     '~/MKM/OrderReceive/OrderList.aspx',                0, '', 2, 6, 1, 'admin'),
('MKM_PREPARE',   'MKM', '生产通知',     '生产通知',     '~/MKM/OrderReceive/OrderPrepareList.aspx',         0, '', 2, 7, 1, 'admin'),
('MKM_DISCARD',   'MKM', '作废订单',     '作废订单',     '~/MKM/OrderReceive/OrderDiscardList.aspx',         0, '', 2, 8, 1, 'admin'),
('MKM_QUERY',     'MKM', '订单查询',     '订单查询',     '~/MKM/OrderReceive/OrderInformationQuery.aspx',    0, '', 2, 9, 1, 'admin'),
('MKM_SEND',      'MKM', '出货指示',     '出货指示',     '~/MKM/ProductSend/ProductSendInstructionList.aspx', 0, '', 2, 10, 1, 'admin'),
('MKM_RECORD',    'MKM', '发货记录',     '发货记录',     '~/MKM/ProductSend/DeliveryRecordList.aspx',        0, '', 2, 11, 1, 'admin'),
('MKM_CUSTOMER_EDIT',  'MKM_CUSTOMER', '客户编辑', '客户编辑', '~/MKM/CustomerManage/CustomerEdit.aspx',       0, '', 2, 1, 0, 'admin'),
('MKM_CUSTOMER_ADDR',  'MKM_CUSTOMER', '收货地址', '收货地址', '~/MKM/CustomerManage/ReceiveAddressEdit.aspx', 0, '', 2, 2, 0, 'admin'),
('MKM_BIDING_EDIT',    'MKM_BIDING',   '投标费用编辑', '投标费用编辑', '~/MKM/FinanceManage/BidingEdit.aspx',  0, '', 2, 1, 0, 'admin'),
('MKM_CONTRACT_EDIT',  'MKM_CONTRACT', '合同编辑', '合同编辑', '~/MKM/FinanceManage/ContractEdit.aspx',        0, '', 2, 1, 0, 'admin'),
('MKM_ORDER_EDIT',     'MKM_ORDER',    '订单编辑', '订单编辑', '~/MKM/OrderReceive/OrderEdit.aspx',            0, '', 2, 1, 0, 'admin'),
('MKM_PREPARE_VIEW',   'MKM_PREPARE',  '订单查看', '订单查看', '~/MKM/OrderReceive/OrderView2.aspx',           0, '', 2, 1, 0, 'admin'),
('MKM_SEND_EDIT',      'MKM_SEND',     '出货指示编辑', '出货指示编辑', '~/MKM/ProductSend/FinishedOrderList.aspx', 0, '', 2, 1, 0, 'admin');
