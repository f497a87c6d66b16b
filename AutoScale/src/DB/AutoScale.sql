-- The program's database schema, in SQL that SQL Server and the MariaDB stand-in both take.

-- User groups (roles): UserAuthority.DAL.D_User
CREATE TABLE [t_SYS_UserGroup] (
    [id] INT NULL,
    [UserGroupNo] NVARCHAR(50) NOT NULL PRIMARY KEY,
    [UserGroupName] NVARCHAR(100) NULL,
    [UserGroupNameText] NVARCHAR(100) NULL,
    [Notes] NVARCHAR(200) NULL,
    [CreateTime] DATETIME NULL,
    [UpdateTime] DATETIME NULL,
    [IsValid] BIT NULL,
    [IsDefault] BIT NOT NULL DEFAULT 0
);

-- The program's start and the Modbus TCP interface (App.xaml.cs, Business.ModbusServer):
-- program parameters: AutoScale.BLL.Forms.B_AppConfig.GetAppConfigList
CREATE TABLE [t_AppConfig] (
    [ConfigKey] NVARCHAR(50) NOT NULL PRIMARY KEY,
    [ConfigValue] NVARCHAR(200) NULL,
    [Notes] NVARCHAR(200) NULL
);
-- bucket stock ("NO.01"..., Qty in kg) and the material a bucket holds: AutoScale.BLL.Forms.B_MaterialAndBucket,
-- B_BucketStockAdjust
CREATE TABLE [t_Bucket] (
    [BucketNo] NVARCHAR(20) NOT NULL PRIMARY KEY,
    [Qty] DECIMAL(18,3) NOT NULL DEFAULT 0,
    [PartNo] NVARCHAR(50) NULL,
    [EditTime] DATETIME NULL,
    [id] INT NULL,
    [MachineID] NVARCHAR(20) NULL
);
-- work orders: AutoScale.BLL.Forms.B_WorkOrder (OrderState 0 new, 1 running, 2 started, 3 finished;
-- weights in kg; BucketStockState: the stock stage B_WorkOrder.BucketStockWorkOrder records)
CREATE TABLE [t_WorkOrder] (
    [id] INT NULL,
    [WorkOrderNo] NVARCHAR(50) NOT NULL PRIMARY KEY,
    [FormulaCode] NVARCHAR(50) NULL,
    [TargetBatchNum] INT NULL,
    [FormDate] DATETIME NULL,
    [ProductNo] NVARCHAR(50) NULL,
    [FormulaGUID] NVARCHAR(50) NULL,
    [OrderBatchNum] INT NULL,
    [FinishBatchNum] INT NOT NULL DEFAULT 0,
    [OrderWeight] DECIMAL(18,4) NULL,
    [FinishWeight] DECIMAL(18,4) NOT NULL DEFAULT 0,
    [RejectsWeight] DECIMAL(18,4) NOT NULL DEFAULT 0,
    [MachineID] INT NULL,
    [MachineCode] INT NULL,
    [OrderState] INT NOT NULL DEFAULT 0,
    [BucketStockState] INT NULL,
    [StartTime] DATETIME NULL,
    [FinishTime] DATETIME NULL,
    [CreateTime] DATETIME NULL,
    [UpdateTime] DATETIME NULL,
    -- schedule of the PC manual scale (AutoScale.BLL.ManualPC): rush orders (IsJump 1) first, then by Sort
    [IsJump] BIT NOT NULL DEFAULT 0,
    [Sort] INT NOT NULL DEFAULT 0
);

-- Word codes and their groups (control name -> word code per screen): AutoScale.BLL.B_WordBank,
-- read by LoadDeviceXml at start (PLC access layer)
CREATE TABLE [t_SYS_WordCode] (
    [Code] NVARCHAR(50) NOT NULL,
    [LanguageCode] NVARCHAR(20) NOT NULL,
    [LanguageText] NVARCHAR(500) NULL,
    PRIMARY KEY ([Code], [LanguageCode])
);
CREATE TABLE [t_SYS_WordCodeGroup] (
    [GroupName] NVARCHAR(100) NOT NULL,
    [ControlName] NVARCHAR(100) NOT NULL,
    [Code] NVARCHAR(50) NOT NULL,
    PRIMARY KEY ([GroupName], [ControlName])
);

-- Users, groups, rights, menus and words: UserAuthority (part 017, D_User and the B_ classes).
-- Users; the sa group's user (UserName LanteBex) is the super user.
CREATE TABLE [t_SYS_User] (
    [id] INT NULL,
    [UserNo] NVARCHAR(50) NULL,
    [UserName] NVARCHAR(50) NOT NULL PRIMARY KEY,
    [Password] NVARCHAR(100) NULL,
    [UserNickName] NVARCHAR(100) NULL,
    [UserGroupNo] NVARCHAR(50) NULL,
    [CardNo] NVARCHAR(50) NULL,
    [Notes] NVARCHAR(200) NULL,
    [CreateTime] DATETIME NULL,
    [UpdateTime] DATETIME NULL,
    [IsValid] BIT NULL
);
-- The groups a user holds rights through.
CREATE TABLE [t_SYS_UserGroupMapping] (
    [id] INT NULL,
    [UserName] NVARCHAR(50) NOT NULL,
    [UserGroupNo] NVARCHAR(50) NOT NULL,
    [CreateTime] DATETIME NULL,
    [UpdateTime] DATETIME NULL,
    PRIMARY KEY ([UserName], [UserGroupNo])
);
-- Menus. IsDefaultEnable 0: open to everyone, logged in or not (the rights editor shows it grey
-- and only grants it); 1: open to the groups that hold it.
CREATE TABLE [t_SYS_Menu] (
    [MenuNo] NVARCHAR(50) NOT NULL PRIMARY KEY,
    [ParentMenuNo] NVARCHAR(50) NOT NULL,
    [MenuText] NVARCHAR(100) NULL,
    [SortNo] INT NULL,
    [IsDefaultEnable] INT NOT NULL DEFAULT 1
);
-- Rights items: functions of a menu (AuthType 0), users (1) and groups (2) a group may manage.
CREATE TABLE [t_SYS_UserAuthority] (
    [id] INT NULL,
    [AuthNo] NVARCHAR(50) NOT NULL,
    [Notes] NVARCHAR(200) NULL,
    [WordCode] NVARCHAR(50) NULL,
    [AuthType] INT NOT NULL,
    [CreateTime] DATETIME NULL,
    [UpdateTime] DATETIME NULL
);
-- The rights items of each menu, as a tree under ParentAuthNo ('0' is the top).
CREATE TABLE [t_SYS_MenuAuthority] (
    [id] INT NULL,
    [MenuNo] NVARCHAR(50) NOT NULL,
    [AuthNo] NVARCHAR(50) NOT NULL,
    [ParentAuthNo] NVARCHAR(50) NOT NULL DEFAULT '0',
    [AuthType] INT NOT NULL,
    [CreateTime] DATETIME NULL
);
-- What each group holds: AuthNo '0' is the menu itself, other rows are rights items of the menu.
CREATE TABLE [t_SYS_UserGroupAuthority] (
    [id] INT NULL,
    [UserGroupNo] NVARCHAR(50) NOT NULL,
    [MenuNo] NVARCHAR(50) NOT NULL,
    [AuthNo] NVARCHAR(50) NOT NULL,
    [ParentAuthNo] NVARCHAR(50) NOT NULL DEFAULT '0',
    [AuthType] INT NOT NULL,
    [Notes] NVARCHAR(200) NULL,
    [CreateTime] DATETIME NULL
);
-- Enrolled fingerprints; id numbers the rows.
CREATE SEQUENCE [seq_SYS_UserFinger] START WITH 1 INCREMENT BY 1;
CREATE TABLE [t_SYS_UserFinger] (
    [id] INT NOT NULL DEFAULT (NEXT VALUE FOR [seq_SYS_UserFinger]) PRIMARY KEY,
    [UserNo] NVARCHAR(50) NULL,
    [FingerFPID] INT NOT NULL,
    [FingerTemplate] NVARCHAR(4000) NULL,
    [Notes] NVARCHAR(200) NULL,
    [CreateTime] DATETIME NULL
);
-- A fresh installation: the sa group (the default group) and its super user (password 123456,
-- changed through M022), the menus, the main screen's function rights, sa holding every right.
INSERT INTO [t_SYS_UserGroup] ([UserGroupNo], [UserGroupName], [UserGroupNameText], [Notes], [CreateTime], [UpdateTime], [IsValid], [IsDefault])
VALUES ('sa', 'sa', N'超级管理员', NULL, getdate(), getdate(), 1, 1);
INSERT INTO [t_SYS_User] ([UserNo], [UserName], [Password], [UserNickName], [UserGroupNo], [CreateTime], [UpdateTime], [IsValid])
VALUES ('sa', 'LanteBex', '123456', 'sa', 'sa', getdate(), getdate(), 1);
INSERT INTO [t_SYS_UserGroupMapping] ([UserName], [UserGroupNo], [CreateTime], [UpdateTime]) VALUES ('LanteBex', 'sa', getdate(), getdate());
INSERT INTO [t_SYS_Menu] ([MenuNo], [ParentMenuNo], [MenuText], [SortNo], [IsDefaultEnable]) VALUES
('M001', '0', N'基础数据', 1, 0),
('M003', 'M001', N'物料及桶号', 2, 1),
('M046', 'M001', N'物料管理', 3, 1),
('M004', 'M001', N'配方维护', 4, 1),
('M043', 'M001', N'配方组维护', 5, 1),
('M051', 'M001', N'班组管理', 6, 1),
('M052', 'M001', N'班次管理', 7, 1),
('M005', 'M001', N'退出系统', 8, 0),
('M021', '0', N'条码工具', 9, 1),
('M006', 'M021', N'条码复称', 10, 1),
('M007', 'M021', N'物料条码对照', 11, 1),
('M008', 'M021', N'库存调整', 12, 1),
('M041', 'M021', N'储罐入库', 13, 1),
('M056', 'M021', N'条码打印', 14, 1),
('M023', '0', N'生产作业', 15, 1),
('M010', 'M023', N'工单安排', 16, 1),
('M011', 'M023', N'完成工单', 17, 1),
('M009', 'M023', N'清除桶内', 18, 1),
('M060', 'M023', N'机台参数', 19, 1),
('M068', 'M023', N'流量监控', 20, 1),
('M037', 'M023', N'主画面按钮', 21, 1),
('M033', '0', N'报表统计', 22, 1),
('M012', 'M033', N'消耗统计报表', 23, 1),
('M013', 'M033', N'称量记录查询', 24, 1),
('M014', 'M033', N'称量条码查询', 25, 1),
('M015', 'M033', N'报警日志查询', 26, 1),
('M016', 'M033', N'库存调整查询', 27, 1),
('M017', 'M033', N'工单成本分析', 28, 1),
('M018', 'M033', N'原料条码入桶查询', 29, 1),
('M019', 'M033', N'物料消耗查询', 30, 1),
('M020', 'M033', N'手工称料查询', 31, 1),
('M040', 'M033', N'批报表', 32, 1),
('M047', 'M033', N'资料分析', 33, 1),
('M054', 'M033', N'空桶校秤记录', 34, 1),
('M058', 'M033', N'自动校秤记录', 35, 1),
('M055', 'M033', N'报表查看', 36, 1),
('M071', 'M033', N'生产统计', 37, 1),
('M072', 'M033', N'操作日志', 38, 1),
('M044', 'M033', N'MES接口记录', 39, 1),
('M036', '0', N'系统维护', 40, 0),
('M022', 'M036', N'修改操作员密码', 41, 1),
('M024', 'M036', N'简体中文', 42, 0),
('M025', 'M036', N'繁體中文', 43, 0),
('M026', 'M036', N'English', 44, 0),
('M027', 'M036', N'Bahasa Indonesia', 45, 0),
('M028', 'M036', N'Tiếng Việt', 46, 0),
('M053', 'M036', N'ภาษาไทย', 47, 0),
('M061', 'M036', N'한국어', 48, 0),
('M062', 'M036', N'Español', 49, 0),
('M029', 'M036', N'系统共用参数配置', 50, 1),
('M030', 'M036', N'工厂参数及通讯配置', 51, 1),
('M032', 'M036', N'登录', 52, 0),
('M031', 'M036', N'注销', 53, 0),
('M034', 'M036', N'用户组', 54, 1),
('M035', 'M036', N'用户组权限', 55, 1),
('M038', 'M036', N'用户资料', 56, 1),
('M039', 'M036', N'用户组指派', 57, 1),
('M069', 'M036', N'用户指纹', 58, 1),
('M042', 'M036', N'权限管理初始化', 59, 1),
('M045', 'M036', N'数据备份还原', 60, 1),
('M050', 'M036', N'数据清除', 61, 1),
('M063', 'M036', N'远程协助', 62, 1),
('M064', 'M036', N'打开文件', 63, 1),
('M065', 'M036', N'网络连接', 64, 1),
('M066', 'M036', N'开始菜单', 65, 1),
('M067', 'M036', N'注销Windows', 66, 1);
INSERT INTO [t_SYS_UserAuthority] ([AuthNo], [Notes], [WordCode], [AuthType], [CreateTime]) VALUES
('Reset', N'复位', NULL, 0, getdate()), ('Switch', N'跳单', NULL, 0, getdate()), ('Finish', N'结束工单', NULL, 0, getdate()),
('AM', N'自动/手动', NULL, 0, getdate()), ('WMonit', N'液位监控', NULL, 0, getdate()), ('FMonit', N'流量监控', NULL, 0, getdate()),
('FD', N'配方明细', NULL, 0, getdate());
INSERT INTO [t_SYS_MenuAuthority] ([MenuNo], [AuthNo], [ParentAuthNo], [AuthType], [CreateTime]) VALUES
('M037', 'Reset', '0', 0, getdate()), ('M037', 'Switch', '0', 0, getdate()), ('M037', 'Finish', '0', 0, getdate()),
('M037', 'AM', '0', 0, getdate()), ('M037', 'WMonit', '0', 0, getdate()), ('M037', 'FMonit', '0', 0, getdate()),
('M010', 'FD', '0', 0, getdate());
INSERT INTO [t_SYS_UserGroupAuthority] ([UserGroupNo], [MenuNo], [AuthNo], [ParentAuthNo], [AuthType], [CreateTime])
SELECT 'sa', [MenuNo], '0', '0', 0, getdate() FROM [t_SYS_Menu]
UNION ALL SELECT 'sa', [MenuNo], [AuthNo], [ParentAuthNo], [AuthType], getdate() FROM [t_SYS_MenuAuthority];
-- Word codes: a menu's code is its MenuNo; messages the forms read by ControlName (group = form name).
INSERT INTO [t_SYS_WordCode] ([Code], [LanguageCode], [LanguageText]) VALUES
('M001', 'en-US', N'Basic Data'),
('M003', 'en-US', N'Materials and Buckets'),
('M046', 'en-US', N'Materials'),
('M004', 'en-US', N'Formulas'),
('M043', 'en-US', N'Formula Groups'),
('M051', 'en-US', N'Teams'),
('M052', 'en-US', N'Shifts'),
('M005', 'en-US', N'Exit'),
('M021', 'en-US', N'Barcode Tools'),
('M006', 'en-US', N'Barcode Re-weighing'),
('M007', 'en-US', N'Material Barcodes'),
('M008', 'en-US', N'Stock Adjustment'),
('M041', 'en-US', N'Tank Stock-in'),
('M056', 'en-US', N'Barcode Printing'),
('M023', 'en-US', N'Production'),
('M010', 'en-US', N'Work Orders'),
('M011', 'en-US', N'Finished Work Orders'),
('M009', 'en-US', N'Clear Buckets'),
('M060', 'en-US', N'Machine Parameters'),
('M068', 'en-US', N'Flow Monitor'),
('M037', 'en-US', N'Main Screen Buttons'),
('M033', 'en-US', N'Reports'),
('M012', 'en-US', N'Consumption Statistics'),
('M013', 'en-US', N'Weighing Records'),
('M014', 'en-US', N'Weighing Barcodes'),
('M015', 'en-US', N'Alarm Log'),
('M016', 'en-US', N'Stock Adjustments'),
('M017', 'en-US', N'Work Order Cost Analysis'),
('M018', 'en-US', N'Barcode Bucket-in Records'),
('M019', 'en-US', N'Material Consumption'),
('M020', 'en-US', N'Manual Weighing Records'),
('M040', 'en-US', N'Batch Report'),
('M047', 'en-US', N'Data Analysis'),
('M054', 'en-US', N'Empty Bucket Scale Checks'),
('M058', 'en-US', N'Automatic Scale Checks'),
('M055', 'en-US', N'Report Viewer'),
('M071', 'en-US', N'Production Statistics'),
('M072', 'en-US', N'Operation Log'),
('M044', 'en-US', N'MES Interface Log'),
('M036', 'en-US', N'System'),
('M022', 'en-US', N'Change Password'),
('M029', 'en-US', N'System Parameters'),
('M030', 'en-US', N'Factory Parameters'),
('M032', 'en-US', N'Log In'),
('M031', 'en-US', N'Log Out'),
('M034', 'en-US', N'User Groups'),
('M035', 'en-US', N'Group Rights'),
('M038', 'en-US', N'Users'),
('M039', 'en-US', N'User Group Assignment'),
('M069', 'en-US', N'User Fingerprints'),
('M042', 'en-US', N'Rights Initialisation'),
('M045', 'en-US', N'Backup and Restore'),
('M050', 'en-US', N'Data Clearing'),
('M063', 'en-US', N'Remote Assistance'),
('M064', 'en-US', N'Open File'),
('M065', 'en-US', N'Network Connections'),
('M066', 'en-US', N'Start Menu'),
('M067', 'en-US', N'Windows Log Off'),
('W0237', 'zh-CN', N'确定删除?'),
('W0237', 'en-US', N'Delete?'),
('W1173', 'zh-CN', N'指纹设备连接成功'),
('W1173', 'en-US', N'Fingerprint reader connected'),
('W1174', 'zh-CN', N'指纹设备连接失败'),
('W1174', 'en-US', N'Fingerprint reader not connected'),
('W1176', 'zh-CN', N'当前指纹质量不合格'),
('W1176', 'en-US', N'Poor fingerprint quality'),
('W1182', 'zh-CN', N'指纹登记开始,请按压{0}次指纹'),
('W1182', 'en-US', N'Enrolment started, press the finger {0} times'),
('W1183', 'zh-CN', N'已登记{1}次,需再按指纹{2}次'),
('W1183', 'en-US', N'{2} presses done, {1} more needed'),
('W1184', 'zh-CN', N'登记失败,{0}次登记的指纹不一致'),
('W1184', 'en-US', N'Enrolment failed, the {0} presses do not match'),
('W1185', 'zh-CN', N'登记成功'),
('W1185', 'en-US', N'Enrolled'),
('W1186', 'zh-CN', N'登记失败'),
('W1186', 'en-US', N'Enrolment failed'),
('W1187', 'zh-CN', N'当前指纹已登记,用户编号[{0}],指纹编号[{1}]'),
('W1187', 'en-US', N'This fingerprint is already enrolled, user [{0}], fingerprint [{1}]'),
('W1188', 'zh-CN', N'登记失败,指纹模板为空'),
('W1188', 'en-US', N'Enrolment failed, empty template'),
('W2001', 'zh-CN', N'请输入编号'),
('W2001', 'en-US', N'Please enter the number'),
('W2002', 'zh-CN', N'编号已存在'),
('W2002', 'en-US', N'The number already exists'),
('W2003', 'zh-CN', N'保存失败'),
('W2003', 'en-US', N'Save failed'),
('W2004', 'zh-CN', N'两次输入的新密码不一致'),
('W2004', 'en-US', N'The new passwords do not match'),
('W2005', 'zh-CN', N'请先登录'),
('W2005', 'en-US', N'Please log in first'),
('W2006', 'zh-CN', N'密码修改成功'),
('W2006', 'en-US', N'Password changed'),
('W2007', 'zh-CN', N'原密码错误'),
('W2007', 'en-US', N'Wrong old password'),
('W2008', 'zh-CN', N'用户名或密码错误'),
('W2008', 'en-US', N'Wrong user name or password');
INSERT INTO [t_SYS_WordCodeGroup] ([GroupName], [ControlName], [Code]) VALUES
('frm_FingerRegister', 'W1173', 'W1173'),
('frm_FingerRegister', 'W1174', 'W1174'),
('frm_FingerRegister', 'W1176', 'W1176'),
('frm_FingerRegister', 'W1182', 'W1182'),
('frm_FingerRegister', 'W1183', 'W1183'),
('frm_FingerRegister', 'W1184', 'W1184'),
('frm_FingerRegister', 'W1185', 'W1185'),
('frm_FingerRegister', 'W1186', 'W1186'),
('frm_FingerRegister', 'W1187', 'W1187'),
('frm_FingerRegister', 'W1188', 'W1188'),
('frm_UserFingerManage', 'W0237', 'W0237'),
('frm_UserGroup', 'W0237', 'W0237'),
('frm_UserGroup', 'W2001', 'W2001'),
('frm_UserGroup', 'W2002', 'W2002'),
('frm_UserGroup', 'W2003', 'W2003'),
('frm_User', 'W0237', 'W0237'),
('frm_User', 'W2001', 'W2001'),
('frm_User', 'W2002', 'W2002'),
('frm_User', 'W2003', 'W2003'),
('frm_UserGroupMapping', 'W0237', 'W0237'),
('frm_UserChangePassword', 'W2004', 'W2004'),
('frm_UserChangePassword', 'W2005', 'W2005'),
('frm_UserChangePassword', 'W2006', 'W2006'),
('frm_UserChangePassword', 'W2007', 'W2007'),
('frm_Login', 'W2008', 'W2008');

-- Operation log of the forms (who changed which field of what, old and new value):
-- AutoScale.BLL.Forms.B_OperationLog; form/type/field hold word codes (e.g. W0098)
CREATE TABLE [t_OperationLog] (
    [Operator] NVARCHAR(100) NULL,
    [OperatingForm] NVARCHAR(50) NULL,
    [OperatingType] NVARCHAR(50) NULL,
    [OperatingObject] NVARCHAR(200) NULL,
    [OperatingTime] DATETIME NULL,
    [Field] NVARCHAR(200) NULL,
    [OldValue] NVARCHAR(500) NULL,
    [NewValue] NVARCHAR(500) NULL
);

-- Bin feeding (inverter/angle) parameters, one row per channel, and the factory values the
-- reset puts back: AutoScale.BLL.Forms.B_MachineVATParameters (frm_MachineVATFrequencyparametersEdit,
-- frm_MachineVATparametersEdit, frm_updateMachineVATparameters)
CREATE TABLE [t_MachineVATParameters] (
    [Corp] NVARCHAR(50) NULL,
    [MachineID] INT NULL,
    [MachineCode] INT NULL,
    [ChannelNo] NVARCHAR(20) NOT NULL PRIMARY KEY,
    [BigMotorRPM] INT NULL,
    [BigMotorHighFreouency] INT NULL,
    [BigMotorLowFreouency] INT NULL,
    [BigMotorReductionRatio] INT NULL,
    [BigMotorAngle] DECIMAL(18,4) NULL,
    [SmallMotorRPM] INT NULL,
    [SmallMotorFreouency] INT NULL,
    [SmallMotorReductionRatio] INT NULL,
    [FirstSpeed] DECIMAL(18,4) NULL,
    [SecondSpeed] DECIMAL(18,4) NULL,
    [ThirdSpeed] DECIMAL(18,4) NULL,
    [InchingSpeed] DECIMAL(18,4) NULL,
    [FirstAngle] DECIMAL(18,4) NULL,
    [SecondAngle] DECIMAL(18,4) NULL,
    [ThirdAngle] DECIMAL(18,4) NULL,
    [SecondTime] DECIMAL(18,4) NULL,
    [ThirdTime] DECIMAL(18,4) NULL,
    [InchingTime] DECIMAL(18,4) NULL,
    [FirstInertia] DECIMAL(18,4) NULL,
    [SecondInertia] DECIMAL(18,4) NULL,
    [ThirdInertia] DECIMAL(18,4) NULL,
    [InchingInertia] DECIMAL(18,4) NULL
);
CREATE TABLE [t_MachineVATParametersDefault] (
    [Corp] NVARCHAR(50) NULL,
    [MachineID] INT NULL,
    [MachineCode] INT NULL,
    [ChannelNo] NVARCHAR(20) NOT NULL PRIMARY KEY,
    [BigMotorRPM] INT NULL,
    [BigMotorHighFreouency] INT NULL,
    [BigMotorLowFreouency] INT NULL,
    [BigMotorReductionRatio] INT NULL,
    [BigMotorAngle] DECIMAL(18,4) NULL,
    [SmallMotorRPM] INT NULL,
    [SmallMotorFreouency] INT NULL,
    [SmallMotorReductionRatio] INT NULL,
    [FirstSpeed] DECIMAL(18,4) NULL,
    [SecondSpeed] DECIMAL(18,4) NULL,
    [ThirdSpeed] DECIMAL(18,4) NULL,
    [InchingSpeed] DECIMAL(18,4) NULL,
    [FirstAngle] DECIMAL(18,4) NULL,
    [SecondAngle] DECIMAL(18,4) NULL,
    [ThirdAngle] DECIMAL(18,4) NULL,
    [SecondTime] DECIMAL(18,4) NULL,
    [ThirdTime] DECIMAL(18,4) NULL,
    [InchingTime] DECIMAL(18,4) NULL,
    [FirstInertia] DECIMAL(18,4) NULL,
    [SecondInertia] DECIMAL(18,4) NULL,
    [ThirdInertia] DECIMAL(18,4) NULL,
    [InchingInertia] DECIMAL(18,4) NULL
);

-- Shift groups (crews): AutoScale.BLL.Forms.B_Groups (frm_GroupsAdd; the shift forms pick from them)
CREATE TABLE [t_Groups] (
    [GroupNo] NVARCHAR(50) NOT NULL PRIMARY KEY,
    [Notes] NVARCHAR(200) NULL
);

-- Machine IO/parameter settings, one PLC address a row, in groups (INCH_ON_T, INCH_OFF_T, S_OV_T,
-- OTHER...): AutoScale.BLL.Forms.B_SystemConfig (frm_SystemConfig)
CREATE TABLE [t_IO_Config] (
    [id] INT NOT NULL PRIMARY KEY,
    [MachineCode] NVARCHAR(20) NULL,
    [IOGroup] NVARCHAR(50) NULL,
    [IOName] NVARCHAR(100) NULL,
    [IOAddress] NVARCHAR(20) NULL,
    [IOValue] NVARCHAR(50) NULL,
    [UpdateTime] DATETIME NULL
);

-- Materials (parts): AutoScale.BLL.Forms.B_MaterialAndBucket (frm_Material_Add)
CREATE TABLE [t_Parts] (
    [PartNo] NVARCHAR(50) NOT NULL PRIMARY KEY,
    [PartName] NVARCHAR(100) NULL,
    [PartClass] NVARCHAR(20) NULL,
    [Units] NVARCHAR(20) NULL,
    [BarcodeFormat] NVARCHAR(100) NULL,
    [UnitBagWeight] DECIMAL(18,4) NULL,
    [UnitBarcodeWeight] DECIMAL(18,4) NULL,
    [UsefulLife] INT NULL,
    [Notes] NVARCHAR(200) NULL,
    [id] INT NULL,
    [ValidFlag] BIT NOT NULL DEFAULT 1
);

-- Business layer of the forms (AutoScale.BLL.Forms): stock adjustments of the buckets (B_BucketStockAdjust,
-- Qty in kg, AdjustFlag -1 down 1 up) and the weighing parameters of a work order per chute (B_ModifyParameter, kg)
CREATE TABLE [t_BucketStockAdjust] (
    [BucketNo] NVARCHAR(20) NULL,
    [PartNo] NVARCHAR(50) NULL,
    [Qty] DECIMAL(18,4) NULL,
    [AdjustFlag] INT NULL,
    [Operator] NVARCHAR(100) NULL,
    [AdjustTime] DATETIME NULL
);
CREATE TABLE [t_WorkOrderParameter] (
    [WorkOrderNo] NVARCHAR(50) NOT NULL,
    [ChannelNo] INT NOT NULL,
    [MaterialNo] NVARCHAR(50) NULL,
    [MaterialWeight] DECIMAL(18,4) NULL,
    [Speed2] DECIMAL(18,4) NULL,
    [Speed3] DECIMAL(18,4) NULL,
    [Inching] DECIMAL(18,4) NULL,
    [DropDiff] DECIMAL(18,4) NULL,
    [Tolerance] DECIMAL(18,4) NULL,
    PRIMARY KEY ([WorkOrderNo], [ChannelNo])
);
-- Formulas (recipes): AutoScale.BLL.Forms.B_Formula, B_WorkOrder. Header (ReviewState 1 = verified), materials
-- with their weighing parameters (BucketNo empty = weighed by hand), groups; weights in kg (the forms show g)
CREATE TABLE [t_FormulaGroup] (
    [id] INT NULL,
    [GroupNo] NVARCHAR(50) NOT NULL PRIMARY KEY,
    [CreateTime] DATETIME NULL,
    [UpdateTime] DATETIME NULL
);
CREATE TABLE [t_Formula] (
    [id] INT NULL,
    [GUID] NVARCHAR(50) NOT NULL PRIMARY KEY,
    [FormulaCode] NVARCHAR(50) NOT NULL,
    [FormulaName] NVARCHAR(100) NULL,
    [FormulaGroupNo] NVARCHAR(50) NULL,
    [FormulaVersion] NVARCHAR(20) NULL,
    [MaterialTotalWeight] DECIMAL(18,4) NULL,
    [MachineCode] NVARCHAR(20) NULL,
    [ReviewState] INT NOT NULL DEFAULT 0,
    [ReviewTime] DATETIME NULL,
    [CreateTime] DATETIME NULL,
    [UpdateTime] DATETIME NULL
);
CREATE TABLE [t_FormulaEntry] (
    [EntryID] INT NOT NULL PRIMARY KEY,
    [ParamID] INT NULL,
    [MFormulaGUID] NVARCHAR(50) NOT NULL,
    [MachineCode] INT NULL,
    [BucketNo] NVARCHAR(20) NULL,
    [MaterialNo] NVARCHAR(50) NULL,
    [MaterialWeight] DECIMAL(18,4) NULL,
    [Speed2] DECIMAL(18,4) NULL,
    [Speed3] DECIMAL(18,4) NULL,
    [Inching] DECIMAL(18,4) NULL,
    [DropDiff] DECIMAL(18,4) NULL,
    [Tolerance] DECIMAL(18,4) NULL,
    [CreateTime] DATETIME NULL,
    [UpdateTime] DATETIME NULL
);
-- Word lists of the combo boxes (units, date ranges) per language: AutoScale.BLL.B_WordBank.GetWords
CREATE TABLE [t_Words] (
    [WordType] NVARCHAR(50) NOT NULL,
    [WordClass] INT NOT NULL,
    [WordCode] NVARCHAR(50) NOT NULL,
    [LanguageCode] NVARCHAR(20) NOT NULL,
    [WordName] NVARCHAR(100) NULL,
    [SortNo] INT NULL,
    PRIMARY KEY ([WordType], [WordClass], [WordCode], [LanguageCode])
);
INSERT INTO [t_Words] ([WordType], [WordClass], [WordCode], [LanguageCode], [WordName], [SortNo]) VALUES
('Units', 3, 'kg', 'zh-CN', N'kg', 1), ('Units', 3, 'g', 'zh-CN', N'g', 2),
('Units', 3, 'kg', 'en-US', N'kg', 1), ('Units', 3, 'g', 'en-US', N'g', 2),
-- the quick date ranges of M011, M013, M040, M056: WordCode = the days up to today
('DateRange', 3, '1', 'zh-CN', N'今天', 1), ('DateRange', 3, '3', 'zh-CN', N'近3天', 2),
('DateRange', 3, '7', 'zh-CN', N'近7天', 3), ('DateRange', 3, '30', 'zh-CN', N'近30天', 4),
('DateRange', 3, '1', 'en-US', N'Today', 1), ('DateRange', 3, '3', 'en-US', N'Last 3 days', 2),
('DateRange', 3, '7', 'en-US', N'Last 7 days', 3), ('DateRange', 3, '30', 'en-US', N'Last 30 days', 4);
-- Shifts and their time spans (times "HH:mm" and minutes from 0:00, +1440 on the next day): AutoScale.BLL.Forms.B_Shifts
CREATE TABLE [t_Shifts] (
    [Guid] NVARCHAR(50) NOT NULL PRIMARY KEY,
    [ShiftNo] NVARCHAR(50) NOT NULL,
    [IsDefault] BIT NOT NULL DEFAULT 0,
    [IsEffect] BIT NOT NULL DEFAULT 0,
    [Notes] NVARCHAR(200) NULL,
    [CreateTime] DATETIME NULL,
    [UpdateTime] DATETIME NULL
);
CREATE TABLE [t_ShiftEntry] (
    [id] INT NOT NULL PRIMARY KEY,
    [ShiftGuid] NVARCHAR(50) NOT NULL,
    [ShiftName] NVARCHAR(50) NULL,
    [StartTime] NVARCHAR(5) NULL,
    [EndTime] NVARCHAR(5) NULL,
    [StartTimeMinutes] INT NOT NULL,
    [EndTimeMinutes] INT NOT NULL,
    [IsMorrow] BIT NOT NULL DEFAULT 0,
    [GroupNo] NVARCHAR(50) NULL,
    [CreateTime] DATETIME NULL,
    [UpdateTime] DATETIME NULL
);
-- Weighing records, one per work order, batch and channel (kg; IsOutside 1: weighed by hand outside the
-- buckets): AutoScale.BLL.Forms.B_WeighingRecord (FileFunction exports a finished order's records)
CREATE TABLE [t_WeighingRecord] (
    [WorkOrderNo] NVARCHAR(50) NOT NULL,
    [Batch] INT NOT NULL,
    [ChannelNo] NVARCHAR(20) NULL,
    [ChannelNo_Sort] INT NULL,
    [MaterialNo] NVARCHAR(50) NULL,
    [MaterialName] NVARCHAR(100) NULL,
    [SetValue] DECIMAL(18,4) NULL,
    [WeighingValue] DECIMAL(18,4) NULL,
    [IsError] INT NULL,
    [IsOutside] INT NOT NULL DEFAULT 0,
    [Barcode] NVARCHAR(100) NULL,
    [WeighingTime] DATETIME NULL
);
-- Alarms (AlarmCode: alarm type, AlarmMsg: word code of its text): AutoScale.BLL.Forms.B_Alarm, B_MainForm.AddAlarmLog;
-- feeding process values per bin and discharge (HGroup = channel-start time) while an order runs: B_Flow
CREATE TABLE [t_AlarmLog] (
    [AlarmCode] NVARCHAR(20) NULL,
    [AlarmMsg] NVARCHAR(50) NULL,
    [AlarmNote] NVARCHAR(500) NULL,
    [AlarmGroup] NVARCHAR(20) NULL,
    [WorkOrderNo] NVARCHAR(50) NULL,
    [Batch] INT NULL,
    [AlarmTime] DATETIME NULL
);
CREATE TABLE [t_WorkOrderElmeRen] (
    [HGroup] NVARCHAR(50) NULL,
    [WorkOrderNo] NVARCHAR(50) NULL,
    [Batch] INT NULL,
    [ChannelNo] NVARCHAR(20) NULL,
    [Speed] INT NULL,
    [RealTimeValue] DECIMAL(18,4) NULL
);
-- Line control of part 006 (CustomScale): real-time weighings per bucket (kg; B_WeighingRecord.AddRealTimeWeighingRecord),
-- scale checks (B_WeighingRecord.SaveScaleCheckDataToDB), batch barcode serial numbers per key (B_WeighingRecord.GetBarcode,
-- empty head) and label serial numbers per content and day head (B_WeighingRecord.GetPrintBarcode), material barcodes scanned into a bucket (B_MainForm.AddBarcodeToBucket)
CREATE TABLE [t_RealTimeWeighingRecord] (
    [WorkOrderNo] NVARCHAR(50) NULL,
    [Batch] INT NULL,
    [ChannelNo] NVARCHAR(20) NULL,
    [MaterialNo] NVARCHAR(50) NULL,
    [WeighingValue] DECIMAL(18,4) NULL,
    [WeighingTime] DATETIME NULL
);
CREATE TABLE [t_ScaleCheck] (
    [ScaleNo] NVARCHAR(20) NULL,
    [Tolerance] NVARCHAR(20) NULL,
    [StandardValue] NVARCHAR(20) NULL,
    [RealValue] NVARCHAR(20) NULL,
    [StartTime] DATETIME NULL,
    [EndTime] DATETIME NULL
);
CREATE TABLE [t_BarcodeSerial] (
    [SerialKey] NVARCHAR(100) NOT NULL,
    [SerialHead] NVARCHAR(20) NOT NULL,
    [SerialNo] INT NOT NULL,
    PRIMARY KEY ([SerialKey], [SerialHead])
);
CREATE TABLE [t_BucketBarcode] (
    [Barcode] NVARCHAR(50) NULL,
    [BucketNo] NVARCHAR(20) NULL,
    [Operator] NVARCHAR(100) NULL,
    [ScanTime] DATETIME NULL
);
-- default feeding parameters per channel ("NO.01", kg) of the factory settings: B_SystemConfig.GetMachineDefaultParameter/SaveMachineParameter
CREATE TABLE [t_MachineParameter] (
    [pid] INT NOT NULL PRIMARY KEY,
    [ChannelNo] NVARCHAR(20) NOT NULL,
    [Speed2] DECIMAL(18,4) NULL,
    [Speed3] DECIMAL(18,4) NULL,
    [Inching] DECIMAL(18,4) NULL,
    [DropDiff] DECIMAL(18,4) NULL,
    [Tolerance] DECIMAL(18,4) NULL,
    [UpdateTime] DATETIME NULL
);

-- Menu forms: MES interface calls (AutoScale.BLL.Forms.B_Reports, frm_MFG_InterfaceLog), automatic scale
-- checks per scale (frm_Rpt_AutoCheckScaleRecord; kg), the backup settings of DataBackupRestore.PCDataBackRestore (one row, id 1)
CREATE TABLE [t_MFG_InterfaceLog] (
    [InterfaceName] NVARCHAR(100) NULL,
    [WorkOrderNo] NVARCHAR(50) NULL,
    [RequestData] NVARCHAR(2000) NULL,
    [ResponseData] NVARCHAR(2000) NULL,
    [IsSuccess] BIT NULL,
    [LogTime] DATETIME NULL
);
CREATE TABLE [t_AutoCheckScaleRecord] (
    [ScaleNo] NVARCHAR(20) NULL,
    [StandardValue] DECIMAL(18,4) NULL,
    [RealValue] DECIMAL(18,4) NULL,
    [Tolerance] DECIMAL(18,4) NULL,
    [IsOK] BIT NULL,
    [CheckTime] DATETIME NULL
);
CREATE TABLE [t_DBAutoBackupConfig] (
    [id] INT NOT NULL PRIMARY KEY,
    [BackupPath] NVARCHAR(260) NULL,
    [DeleteFileWeeks] INT NOT NULL DEFAULT 0
);
-- management forms
-- rights levels of the operations (frm_FactoryConfig's rights tab, frm_FactoryConfigSub): AutoScale.BLL.Forms.B_SystemConfig
CREATE TABLE [t_MenuLevel] (
    [id] INT NOT NULL PRIMARY KEY,
    [MenuName] NVARCHAR(50) NULL,
    [MenuHeader] NVARCHAR(100) NULL,
    [LevelID] INT NOT NULL DEFAULT 0
);
-- the tank notice mail (AutoScale.Email.SendMail, frmEmailConfig)
INSERT INTO [t_AppConfig]([ConfigKey],[ConfigValue],[Notes]) VALUES ('MailHost','127.0.0.1','SMTP server of the tank notice mail');
INSERT INTO [t_AppConfig]([ConfigKey],[ConfigValue],[Notes]) VALUES ('MailPort','25','SMTP port');
INSERT INTO [t_AppConfig]([ConfigKey],[ConfigValue],[Notes]) VALUES ('MailFrom','autoscale@localhost','sender');
INSERT INTO [t_AppConfig]([ConfigKey],[ConfigValue],[Notes]) VALUES ('MailTo','operator@localhost','receiver');
-- the host computer's (MES) order a work order was imported from (frm_HostComputerWorkOrder: B_WorkOrder.AddWorkOrders)
ALTER TABLE [t_WorkOrder] ADD [CUSID] INT NULL;
ALTER TABLE [t_WorkOrder] ADD [CUSMachinePro] NVARCHAR(50) NULL;
ALTER TABLE [t_WorkOrder] ADD [CusWorkOrderNo] NVARCHAR(50) NULL;
-- station screens MicroScale / SMicroScale / MicroScale_2412: safe materials kept under a summary batch no (SummaryBatchIdBLL)
CREATE TABLE [t_SafeMaterialRecord] (
    [BatchNo] NVARCHAR(50) NOT NULL,
    [ProductModelNo] NVARCHAR(50) NULL,
    [MaterialNo] NVARCHAR(50) NULL,
    [MaterialName] NVARCHAR(100) NULL,
    [RecordTime] DATETIME NULL
);
-- box weighing records of the single-gate station (SMicroScale.AddWeighingRecord: T_WeighingRecord) and its weighing lists (T_WorkOrderList)
CREATE TABLE [t_WeighingBoxRecord] (
    [WorkOrderNo] NVARCHAR(50) NULL,
    [WorkTaskNo] NVARCHAR(50) NULL,
    [BOXNO] NVARCHAR(50) NULL,
    [time] DATETIME NULL
);
CREATE VIEW [View_WEIGHINGRECORD] AS SELECT [WorkOrderNo],[WorkTaskNo],[BOXNO],[time] FROM [t_WeighingBoxRecord];
CREATE TABLE [t_WorkOrderList] (
    [ListNo] NVARCHAR(50) NOT NULL PRIMARY KEY,
    [WorkOrderNo] NVARCHAR(50) NULL,
    [PickCommodityResult] NVARCHAR(500) NULL,
    [RealTotal] DECIMAL(18,4) NULL,
    [FaultToleranceValue] DECIMAL(18,4) NULL
);
-- online manual scale (OnLineManual): print state of each batch's completion label and the batch weight printed
-- (B_WeighingRecord.OnLineManual.cs); packing state per weighing cell and work order (BLL.StationCells.PushInBLL)
ALTER TABLE [t_WeighingRecord] ADD [PrintState] INT NOT NULL DEFAULT 0;
ALTER TABLE [t_WeighingRecord] ADD [BatchWeight] DECIMAL(18,4) NULL;
CREATE TABLE [t_PackingState] (
    [srName] NVARCHAR(50) NOT NULL,
    [WorkOrderId] NVARCHAR(50) NOT NULL,
    [PackingState] INT NOT NULL DEFAULT 0,
    [Source] NVARCHAR(50) NULL,
    [UpdateTime] DATETIME NULL
);
-- ElmeRen/Melvirix machines (SwitchScale/ASFAB): order progress per finished batch, inch and feed parameter history
CREATE TABLE [t_WorkOrderPercent] (
    [WorkOrderNo] NVARCHAR(50) NULL,
    [Batch] INT NULL,
    [IsValid] BIT NULL,
    [IsStatistics] BIT NULL,
    [CreateTime] DATETIME NULL
);
CREATE TABLE [t_InchFlowHistory] (
    [ChannelNo] NVARCHAR(20) NULL,
    [InchOn] DECIMAL(18,4) NULL,
    [InchOff] DECIMAL(18,4) NULL,
    [BeforeInching] DECIMAL(18,4) NULL,
    [AfterInching] DECIMAL(18,4) NULL,
    [InchTimes] DECIMAL(18,4) NULL,
    [EachInching] DECIMAL(18,4) NULL,
    [CreateTime] DATETIME NULL
);
CREATE TABLE [t_SpeedElmeRenHistory] (
    [ChannelNo] NVARCHAR(20) NULL,
    [ParameterType] INT NULL,
    [Speed] INT NULL,
    [ParameterData] DECIMAL(18,4) NULL,
    [ValidFlag] BIT NULL,
    [CreateTime] DATETIME NULL
);
-- word bank: grid column captions of the forms that log through FrmTemp.AddtOperationLog
-- (the key column's caption is read unchecked; zh-CN as the designers show them)
INSERT INTO [t_SYS_WordCode] ([Code], [LanguageCode], [LanguageText]) VALUES
('W2101', 'zh-CN', N'料桶编号'), ('W2101', 'en-US', N'Bucket No.'),
('W2102', 'zh-CN', N'调整后存量'), ('W2102', 'en-US', N'Adjusted Stock'),
('W2103', 'zh-CN', N'物料编号'), ('W2103', 'en-US', N'Material No.'),
('W2104', 'zh-CN', N'物料名称'), ('W2104', 'en-US', N'Material Name'),
('W2105', 'zh-CN', N'每包重量'), ('W2105', 'en-US', N'Bag Weight'),
('W2106', 'zh-CN', N'单位条码重量'), ('W2106', 'en-US', N'Barcode Unit Weight'),
('W2107', 'zh-CN', N'条码编号格式'), ('W2107', 'en-US', N'Barcode Format'),
('W2108', 'zh-CN', N'质保期(天)'), ('W2108', 'en-US', N'Shelf Life (days)'),
('W2109', 'zh-CN', N'备注'), ('W2109', 'en-US', N'Notes'),
('W2110', 'zh-CN', N'班次名称'), ('W2110', 'en-US', N'Shift Name'),
('W2111', 'zh-CN', N'开始时间'), ('W2111', 'en-US', N'Start Time'),
('W2112', 'zh-CN', N'结束时间'), ('W2112', 'en-US', N'End Time'),
('W2113', 'zh-CN', N'次日'), ('W2113', 'en-US', N'Next Day'),
('W2114', 'zh-CN', N'组别编号'), ('W2114', 'en-US', N'Team No.'),
('W2115', 'zh-CN', N'配方编号'), ('W2115', 'en-US', N'Formula No.'),
('W2116', 'zh-CN', N'配方名称'), ('W2116', 'en-US', N'Formula Name'),
('W2117', 'zh-CN', N'桶号'), ('W2117', 'en-US', N'Bucket No.'),
('W2118', 'zh-CN', N'重量(g)'), ('W2118', 'en-US', N'Weight (g)'),
('W2119', 'zh-CN', N'二段速'), ('W2119', 'en-US', N'2nd Speed'),
('W2120', 'zh-CN', N'三段速'), ('W2120', 'en-US', N'3rd Speed'),
('W2121', 'zh-CN', N'寸动'), ('W2121', 'en-US', N'Inching'),
('W2122', 'zh-CN', N'落差'), ('W2122', 'en-US', N'Drop'),
('W2123', 'zh-CN', N'超差'), ('W2123', 'en-US', N'Tolerance');
INSERT INTO [t_SYS_WordCodeGroup] ([GroupName], [ControlName], [Code]) VALUES
('frm_BucketStockAdjust', 'BucketNo', 'W2101'), ('frm_BucketStockAdjust', 'Qty2', 'W2102'),
('frm_MaterialAndBucket', 'PartNo', 'W2103'), ('frm_MaterialAndBucket', 'PartName', 'W2104'),
('frm_MaterialAndBucket', 'UnitBagWeight', 'W2105'), ('frm_MaterialAndBucket', 'UnitBarcodeWeight', 'W2106'),
('frm_MaterialAndBucket', 'BarcodeFormat', 'W2107'), ('frm_MaterialAndBucket', 'UsefulLife', 'W2108'),
('frm_MaterialAndBucket', 'Notes', 'W2109'), ('frm_MaterialAndBucket', 'BucketNo', 'W2101'),
('frm_MaterialAndBucket', 'cbPartNo', 'W2103'),
('frm_Shifts', 'ShiftName', 'W2110'), ('frm_Shifts', 'StartTime', 'W2111'), ('frm_Shifts', 'EndTime', 'W2112'),
('frm_Shifts', 'IsMorrow', 'W2113'), ('frm_Shifts', 'GroupNo', 'W2114'),
('frm_Formula', 'FormulaCode', 'W2115'), ('frm_Formula', 'FormulaName', 'W2116'), ('frm_Formula', 'MaterialNo', 'W2103'),
('frm_Formula', 'BucketNo', 'W2117'), ('frm_Formula', 'MaterialWeight', 'W2118'), ('frm_Formula', 'Speed2', 'W2119'),
('frm_Formula', 'Speed3', 'W2120'), ('frm_Formula', 'Inching', 'W2121'), ('frm_Formula', 'DropDiff', 'W2122'),
('frm_Formula', 'Tolerance', 'W2123');
-- word bank: the system dialog's parameter rows (CustomScale SystemConfigBase; group = the device XML group, code = the
-- point's Title, the word code the lines hand it; names as the dialog's tabs)
INSERT INTO [t_SYS_WordCode] ([Code], [LanguageCode], [LanguageText]) VALUES
('VibrationOpen', 'zh-CN', N'气锤振动开时间'), ('VibrationOpen', 'en-US', N'Vibration On Time'),
('VibrationClose', 'zh-CN', N'气锤振动关时间'), ('VibrationClose', 'en-US', N'Vibration Off Time'),
('MeasuringTimeout', 'zh-CN', N'计量逾时时间'), ('MeasuringTimeout', 'en-US', N'Measuring Timeout'),
('OtherSystemParameter', 'zh-CN', N'其他参数'), ('OtherSystemParameter', 'en-US', N'Other Parameters');
INSERT INTO [t_SYS_WordCodeGroup] ([GroupName], [ControlName], [Code]) VALUES
('VibrationOpen', 'VibrationOpen', 'VibrationOpen'), ('VibrationClose', 'VibrationClose', 'VibrationClose'),
('MeasuringTimeout', 'MeasuringTimeout', 'MeasuringTimeout'), ('OtherSystemParameter', 'OtherSystemParameter', 'OtherSystemParameter');
-- CustomTemplateCopy
-- the all-in-one line control of part 006 (CustomTemplateCopy): label record of each weighed batch
-- (B_WorkOrder.AddWeighingRecord; kg, MarkCodePrintOK 1 once printed, MarkCodeNullity 0 not voided),
-- alarms of a scale (CustomScale.Business.Common.DataBaseBack; ScaleNo -1 the feeding station),
-- opening (AccountType 1) and settled (2) stock of the machine's buckets (CustomScale.Business.Common.SystemManage.MaterialStock)
CREATE TABLE [t_WeighingLabelRecord] (
    [WorkOrderNo] NVARCHAR(50) NULL,
    [FormulaNo] NVARCHAR(50) NULL,
    [Batch] INT NULL,
    [CurrentBatch] INT NULL,
    [BarcodeType] INT NULL,
    [MarkCode] NVARCHAR(100) NULL,
    [MarkCodePrintOK] INT NULL,
    [UnitNo] NVARCHAR(50) NULL,
    [SerialNumber] INT NULL,
    [TypeSignCode] NVARCHAR(20) NULL,
    [ModifiedManualBarcode] NVARCHAR(100) NULL,
    [Gross] DECIMAL(18,4) NULL,
    [Net] DECIMAL(18,4) NULL,
    [BucketNo] NVARCHAR(20) NULL,
    [MarkCodeNullity] INT NULL,
    [BarcodeTypeOperate] NVARCHAR(50) NULL,
    [IsManualBarcode] INT NULL,
    [IsManualWeigh] INT NULL,
    [IsManualOperate] INT NULL,
    [MachineNo] INT NULL,
    [IsArtificialCancel] INT NULL,
    [IsLock] BIT NULL,
    [IsJump] BIT NULL,
    [DenseRank] INT NULL,
    [BatchCompleteTime] DATETIME NULL
);
ALTER TABLE [t_AlarmLog] ADD [ScaleNo] INT NULL;
ALTER TABLE [t_AlarmLog] ADD [BucketNo] INT NULL;
ALTER TABLE [t_AlarmLog] ADD [MachineType] NVARCHAR(20) NULL;
ALTER TABLE [t_AlarmLog] ADD [LineNO] NVARCHAR(20) NULL;
CREATE TABLE [t_MaterialStockAccount] (
    [MachineID] NVARCHAR(20) NULL,
    [LineIndex] INT NULL,
    [AccountType] INT NULL,
    [BucketNo] NVARCHAR(20) NULL,
    [PartNo] NVARCHAR(50) NULL,
    [Qty] DECIMAL(18,3) NULL,
    [AccountTime] DATETIME NULL
);
