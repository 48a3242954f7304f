-- 工作流引擎（lib/PeltaroWf）：流程实例、步骤实例、任务，以及待办视图。
-- 流程定义不在数据库中：见 lib/PeltaroWf/Process/*.xml。
-- 状态值（三张表共用）：1 运行中/待办，4 已完成/已办，5 已退回，7 已撤销。可重复执行。

CREATE TABLE IF NOT EXISTS WfProcessInstance (
  ID INT NOT NULL AUTO_INCREMENT,
  ProcessGUID VARCHAR(36) NOT NULL,
  ProcessName VARCHAR(100) NOT NULL,
  AppName VARCHAR(200) NULL,
  RecordGUID VARCHAR(100) NOT NULL COMMENT '业务记录主键',
  ProcessState INT NOT NULL,
  ActivityGUID VARCHAR(36) NULL COMMENT '当前步骤',
  ActivityCode VARCHAR(50) NULL,
  ActivityName VARCHAR(100) NULL,
  CreatedByUserID VARCHAR(50) NOT NULL COMMENT '启动人 USER_NUM',
  CreatedByUserName VARCHAR(50) NULL,
  CreatedDateTime DATETIME NOT NULL,
  LastUpdatedDateTime DATETIME NOT NULL,
  PRIMARY KEY (ID),
  KEY IX_WfProcessInstance_Record (ProcessGUID, RecordGUID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS WfActivityInstance (
  ID INT NOT NULL AUTO_INCREMENT,
  ProcessInstanceID INT NOT NULL,
  ActivityGUID VARCHAR(36) NOT NULL,
  ActivityCode VARCHAR(50) NOT NULL,
  ActivityName VARCHAR(100) NOT NULL,
  ActivityState INT NOT NULL,
  FromActivityInstanceID INT NULL COMMENT '由哪个步骤实例流转而来，退回沿此回到上一步',
  CreatedDateTime DATETIME NOT NULL,
  EndedByUserID VARCHAR(50) NULL,
  EndedByUserName VARCHAR(50) NULL,
  EndedDateTime DATETIME NULL,
  PRIMARY KEY (ID),
  KEY IX_WfActivityInstance_Process (ProcessInstanceID),
  CONSTRAINT FK_WfActivityInstance_Process FOREIGN KEY (ProcessInstanceID) REFERENCES WfProcessInstance (ID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS WfTasks (
  ID INT NOT NULL AUTO_INCREMENT,
  ProcessInstanceID INT NOT NULL,
  ActivityInstanceID INT NOT NULL,
  AssignedToUserID VARCHAR(50) NOT NULL COMMENT '办理人 USER_NUM',
  AssignedToUserName VARCHAR(50) NULL,
  TaskState INT NOT NULL,
  CreatedDateTime DATETIME NOT NULL,
  EndedByUserID VARCHAR(50) NULL,
  EndedByUserName VARCHAR(50) NULL,
  EndedDateTime DATETIME NULL,
  PRIMARY KEY (ID),
  KEY IX_WfTasks_User (AssignedToUserID, TaskState),
  KEY IX_WfTasks_Activity (ActivityInstanceID),
  CONSTRAINT FK_WfTasks_Activity FOREIGN KEY (ActivityInstanceID) REFERENCES WfActivityInstance (ID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE OR REPLACE SQL SECURITY INVOKER VIEW vwWfActivityInstanceTasks AS
SELECT t.ID AS TaskID, t.AssignedToUserID, t.AssignedToUserName, t.TaskState, t.CreatedDateTime AS TACreatedDateTime,
       a.ID AS ActivityInstanceID, a.ActivityGUID, a.ActivityCode, a.ActivityName,
       p.ID AS ProcessInstanceID, p.ProcessGUID, p.ProcessName, p.AppName, p.RecordGUID
FROM WfTasks t
JOIN WfActivityInstance a ON a.ID = t.ActivityInstanceID
JOIN WfProcessInstance p ON p.ID = a.ProcessInstanceID;
