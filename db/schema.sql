-- Schema of the suite's MariaDB databases (the MySQL path of MineVo and GalnoTor).
CREATE DATABASE IF NOT EXISTS selnorex_main CHARACTER SET utf8mb4;
CREATE DATABASE IF NOT EXISTS selnorex_user CHARACTER SET utf8mb4;
CREATE DATABASE IF NOT EXISTS selnorex_usericon CHARACTER SET utf8mb4;
CREATE DATABASE IF NOT EXISTS selnorex_msg CHARACTER SET utf8mb4;
CREATE DATABASE IF NOT EXISTS selnorex_test CHARACTER SET utf8mb4;
CREATE USER IF NOT EXISTS 'selnorex'@'127.0.0.1' IDENTIFIED BY 'selnorex';
CREATE USER IF NOT EXISTS 'selnorex'@'localhost' IDENTIFIED BY 'selnorex';
GRANT ALL ON `selnorex\_%`.* TO 'selnorex'@'127.0.0.1';
GRANT ALL ON `selnorex\_%`.* TO 'selnorex'@'localhost';

-- Tables. One schema for the MySQL/MariaDB path; every table and column the servers' (021 GalnoTor,
-- 027 BribeLix, 029 IxvaVio) and pages' (004-009, 014) SQL uses. Types follow the values written
-- and read: ints, 'yyyy-MM-dd HH:mm:ss' datetimes, text, blobs for icons/messages/files.

-- Main database (Config.xml MainServerSQLConnStr)
USE selnorex_main;
CREATE TABLE IF NOT EXISTS SubServerList (
  SubServerId VARCHAR(50) NOT NULL PRIMARY KEY,
  SubServerName VARCHAR(100),
  SubServerKeys VARCHAR(100),
  SubServerNetAddress VARCHAR(200),
  SubServerAddress VARCHAR(500),
  SubServerState INT NOT NULL DEFAULT 0
);
CREATE TABLE IF NOT EXISTS DocumentServerList (
  DServerId VARCHAR(50),
  DServerName VARCHAR(100),
  DServerAddress VARCHAR(200),
  DServerState INT NOT NULL DEFAULT 1
);
CREATE TABLE IF NOT EXISTS MappingPortServerList (
  MId VARCHAR(50),
  MappingServerDetail VARCHAR(500),
  MappingServerAddress VARCHAR(200),
  MappingState INT NOT NULL DEFAULT 0
);
CREATE TABLE IF NOT EXISTS SystemMsgTable (
  MsgId VARCHAR(50),
  MsgTitle VARCHAR(500),
  MsgDetail TEXT,
  MsgDateTime DATETIME,
  MsgType INT,
  SubServerName VARCHAR(100)
);
CREATE TABLE IF NOT EXISTS LinkLabelTable (
  LId VARCHAR(50),
  LTitle VARCHAR(200),
  LLinkAddress VARCHAR(1000),
  LIcon LONGBLOB,
  LSort INT,
  LType INT,
  LNewWindow INT,
  SubServerName VARCHAR(100),
  LLinkType INT
);

-- User database (UserDataBaseSQLConnStr)
USE selnorex_user;
CREATE TABLE IF NOT EXISTS UserList (
  UserId VARCHAR(100),
  UserNo VARCHAR(100) NOT NULL PRIMARY KEY,
  UserPass VARCHAR(100),
  UserTName VARCHAR(100),
  UserSex INT,
  UserAge INT,
  UserZW VARCHAR(100),
  UserState INT NOT NULL DEFAULT 0,
  UserLevel VARCHAR(50),
  UserRemark VARCHAR(1000),
  UserTel VARCHAR(100),
  UserMobile VARCHAR(100),
  UserEmail VARCHAR(200),
  UserWebSite VARCHAR(500),
  UserAddress VARCHAR(500),
  UserDetail VARCHAR(1000),
  UserIcon VARCHAR(100),
  UserRestrict VARCHAR(1000),
  UserRole VARCHAR(50) DEFAULT 'Users',
  PatternLock VARCHAR(100)
);
CREATE TABLE IF NOT EXISTS UserOnlineList (
  UId VARCHAR(100),
  UserNo VARCHAR(100),
  UserOnline INT,
  UserMAC VARCHAR(100),
  SubServerName VARCHAR(100),
  UserAtServerName VARCHAR(100),
  UserTcpAddress VARCHAR(100),
  UserLoginDateTime DATETIME,
  UserLastDateTime DATETIME,
  UserClientVesion VARCHAR(50),
  UserComputerName VARCHAR(200)
);
CREATE TABLE IF NOT EXISTS UserFriendList (
  cid VARCHAR(200),
  UserNo VARCHAR(100),
  FriendId VARCHAR(100),
  FriendGroupId VARCHAR(200),
  FriendRemarkName VARCHAR(100),
  OnlinePrompt INT,
  StopMessage INT,
  CreateDateTime DATETIME
);
CREATE TABLE IF NOT EXISTS UserFriendGroupList (
  UserNo VARCHAR(100),
  FriendGroupId VARCHAR(200),
  PFriendGroupId VARCHAR(200),
  FriendGroupName VARCHAR(200),
  FriendGroupSort INT
);
CREATE TABLE IF NOT EXISTS WorkGroup (
  WorkGroupId VARCHAR(50) NOT NULL PRIMARY KEY,
  PWorkGroupId VARCHAR(50),
  WorkGroupName VARCHAR(200),
  WorkGroupRemark VARCHAR(1000),
  SortNum INT NOT NULL DEFAULT 0,
  WorkGroupRestrict VARCHAR(1000),
  WorkGroupLatitude VARCHAR(50),
  WorkGroupLongitude VARCHAR(50)
);
CREATE TABLE IF NOT EXISTS WorkGroupUserList (
  WId VARCHAR(50) NOT NULL PRIMARY KEY,
  UserNo VARCHAR(100),
  WorkGroupId VARCHAR(50)
);
CREATE TABLE IF NOT EXISTS RoleTable (
  RoleId VARCHAR(50) NOT NULL PRIMARY KEY,
  RoleName VARCHAR(100),
  IsDefault INT NOT NULL DEFAULT 0
);
CREATE TABLE IF NOT EXISTS RoleTableItem (
  RId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  RoleId VARCHAR(50),
  RoleItemName VARCHAR(100),
  RoleItemValue VARCHAR(500)
);
CREATE TABLE IF NOT EXISTS MsgGroupList (
  MsgGroupId VARCHAR(50),
  MsgGroupName VARCHAR(200),
  MsgGroupDetail VARCHAR(1000),
  MsgGroupType INT,
  MsgGroupLevel INT NOT NULL DEFAULT 0,
  MsgGroupRemark VARCHAR(1000),
  MsgGroupCreateTime DATETIME
);
CREATE TABLE IF NOT EXISTS MsgGroupUserList (
  MsgGroupId VARCHAR(50),
  UserNo VARCHAR(100),
  IsAdmin INT NOT NULL DEFAULT 0,
  MsgGroupUserName VARCHAR(500),
  MsgGroupState INT NOT NULL DEFAULT 0
);
CREATE TABLE IF NOT EXISTS UserConfigTable (
  CId VARCHAR(50),
  UserNo VARCHAR(100),
  ConfigItem VARCHAR(100),
  ConfigItemValue TEXT
);
CREATE TABLE IF NOT EXISTS UserSigninTypeTable (
  Sid VARCHAR(50),
  SName VARCHAR(100),
  StartTime VARCHAR(20),
  EndTime VARCHAR(20),
  SSort INT
);
CREATE TABLE IF NOT EXISTS UserSigninTypeUserList (
  Sid VARCHAR(50),
  UserNo VARCHAR(100)
);
CREATE TABLE IF NOT EXISTS UserSigninTable (
  Cid VARCHAR(50),
  Sid VARCHAR(50),
  UserNo VARCHAR(100),
  SigninState VARCHAR(50),
  SigninPositionUp VARCHAR(200),
  SigninDetailUp VARCHAR(1000),
  SigninDateTimeUp DATETIME,
  SigninPositionDown VARCHAR(200),
  SigninDetailDown VARCHAR(1000),
  SigninDateTimeDown DATETIME,
  SigninIPDown VARCHAR(100),
  CreateTime DATETIME
);

-- User icon database (UserIconDataBaseSQLConnStr)
USE selnorex_usericon;
CREATE TABLE IF NOT EXISTS UserIconList (
  UserNo VARCHAR(100),
  UserIcon LONGBLOB,
  UserPhoto LONGBLOB
);

-- Message database (UserMsgDataBaseSQLConnStr)
USE selnorex_msg;
CREATE TABLE IF NOT EXISTS MsgTempTable (
  MsgId VARCHAR(50),
  UserNo VARCHAR(100),
  Sender VARCHAR(100),
  MsgDetail LONGBLOB,
  MsgCreateTime DATETIME
);
CREATE TABLE IF NOT EXISTS MsgTempRecordTable (
  MsgId VARCHAR(50),
  UserNo VARCHAR(100),
  Sender VARCHAR(100),
  MsgDetail LONGBLOB,
  MsgCreateTime DATETIME,
  MsgType INT
);
CREATE TABLE IF NOT EXISTS MsgGroupMessageTable (
  MsgId VARCHAR(50),
  MsgGroupId VARCHAR(50),
  MsgSender VARCHAR(100),
  MsgDetail LONGBLOB,
  MsgDataTime DATETIME,
  MsgType INT,
  MsgDataTimeStr VARCHAR(50)
);
CREATE TABLE IF NOT EXISTS MsgGroupMessageUserList (
  MsgGroupId VARCHAR(50),
  UserNo VARCHAR(100),
  MsgIdList VARCHAR(100),
  MsgIdListPro VARCHAR(100)
);
CREATE TABLE IF NOT EXISTS AddFriendRequest (
  Cid VARCHAR(50),
  CDetail VARCHAR(1000),
  CRemarkName VARCHAR(100),
  CFriendGroupId VARCHAR(200),
  UserNo VARCHAR(100),
  ToUserNo VARCHAR(100),
  CState INT NOT NULL DEFAULT 0,
  CFinish INT NOT NULL DEFAULT 0,
  CCreateTime DATETIME,
  CToUserNoDetail VARCHAR(1000)
);
CREATE TABLE IF NOT EXISTS AddMsgGroupRequest (
  CId VARCHAR(50),
  MsgGroupId VARCHAR(50),
  CDetail VARCHAR(1000),
  UserNo VARCHAR(100),
  AdminUserNo VARCHAR(100),
  CState INT NOT NULL DEFAULT 0,
  CCreateTime DATETIME
);
CREATE TABLE IF NOT EXISTS NotifyTable (
  NotifyId VARCHAR(50),
  NotifyTitle VARCHAR(500),
  NotifyDetail LONGBLOB,
  NotifyFiles TEXT,
  NotifyTo TEXT,
  NotifyType INT,
  NotifyDateTime DATETIME,
  NotifyAddrss VARCHAR(500),
  NotifySender VARCHAR(100),
  NotifyForce INT,
  NotifyReaderList TEXT
);
CREATE TABLE IF NOT EXISTS PlugInMsgTable (
  PlugMsgId VARCHAR(50),
  PlugId VARCHAR(100),
  PlugMsgDetail LONGBLOB,
  PlugMsgDateTime DATETIME,
  PlugMsgToUserNo VARCHAR(100)
);
CREATE TABLE IF NOT EXISTS RecordSoundTempTable (
  RecordSender VARCHAR(100),
  RecordToUserNo VARCHAR(100),
  Record LONGBLOB,
  RecordDateTime DATETIME,
  IsMobileSend VARCHAR(100),
  IsMobileRecv VARCHAR(100),
  IsComputRecv VARCHAR(100),
  RecordPath VARCHAR(200)
);
CREATE TABLE IF NOT EXISTS SendFileTempTable (
  FId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  SendFileId VARCHAR(50),
  UserNo VARCHAR(100),
  FromUserNo VARCHAR(100),
  SendedTime DATETIME,
  ShowText TEXT,
  SendFileCount INT,
  SendIsFile INT,
  SendType INT DEFAULT 0,
  SendIdGroup VARCHAR(50),
  SendFileState INT NOT NULL DEFAULT 0
);

-- Seed rows (kept on reload).
-- Sub-server SelnoRexSub1 with keys "sub1key": SubServerKeys is what GalnoTor's SubServerValidate
-- compares, CysabexJM.MD5String(ServerName + ServerKeys + "<SUB_SERVER_KEY_SALT>", true).
USE selnorex_main;
INSERT IGNORE INTO SubServerList(SubServerId,SubServerName,SubServerKeys,SubServerNetAddress,SubServerAddress,SubServerState)
  VALUES ('sub1','SelnoRexSub1',MD5(CONCAT('SelnoRexSub1','sub1key','<SUB_SERVER_KEY_SALT>')),'127.0.0.1','',0);
-- The default role, a work group and two users (UserPass = CysabexJM.MD5String(password, true)):
-- test1 / 123456, test2 / 123456.
USE selnorex_user;
INSERT IGNORE INTO RoleTable(RoleId,RoleName,IsDefault) VALUES ('Users','Users',1);
INSERT IGNORE INTO WorkGroup(WorkGroupId,PWorkGroupId,WorkGroupName,WorkGroupRemark,SortNum) VALUES ('wg0001','1','SelnoRex','',0);
INSERT IGNORE INTO UserList(UserId,UserNo,UserPass,UserTName,UserSex,UserAge,UserZW,UserState,UserLevel,UserRole)
  VALUES ('test1','test1',MD5('123456'),'Test One',1,30,'',1,'5','Users'),
         ('test2','test2',MD5('123456'),'Test Two',0,30,'',1,'5','Users');
INSERT IGNORE INTO WorkGroupUserList(WId,UserNo,WorkGroupId) VALUES ('wgu-test1','test1','wg0001'),('wgu-test2','test2','wg0001');
-- The items of role 'Users' that the client checks (SelnoRex_UserRole_Class); each is added when missing.
INSERT INTO RoleTableItem(RoleId,RoleItemName,RoleItemValue)
  SELECT 'Users',t.n,t.v FROM (SELECT '组织架构' n,'True' v UNION ALL SELECT '在线人员','True' UNION ALL SELECT '禁止隐身','False'
    UNION ALL SELECT '修改个人资料','True' UNION ALL SELECT '修改密码','True' UNION ALL SELECT '发送文件','True'
    UNION ALL SELECT '文件发送限制大小','10000' UNION ALL SELECT '群发','True' UNION ALL SELECT '创建群组','True'
    UNION ALL SELECT '创建多人通讯','True' UNION ALL SELECT '共享目录','True' UNION ALL SELECT '语音视频','True'
    UNION ALL SELECT '远程协助','True' UNION ALL SELECT '公告-用户','True' UNION ALL SELECT '公告-部门','True'
    UNION ALL SELECT '公告-全部组织','True') t
  WHERE NOT EXISTS (SELECT 1 FROM RoleTableItem r WHERE r.RoleId='Users' AND r.RoleItemName=t.n);
