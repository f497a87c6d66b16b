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
-- bucket stock ("NO.01"...): AutoScale.BLL.Forms.B_MaterialAndBucket.GetBucketsQty
CREATE TABLE [t_Bucket] (
    [BucketNo] NVARCHAR(20) NOT NULL PRIMARY KEY,
    [Qty] DECIMAL(18,3) NOT NULL DEFAULT 0
);
-- work orders: AutoScale.BLL.Forms.B_WorkOrder.GetWorkOrderInfoForModbus
CREATE TABLE [t_WorkOrder] (
    [WorkOrderNo] NVARCHAR(50) NOT NULL PRIMARY KEY,
    [FormulaCode] NVARCHAR(50) NULL,
    [TargetBatchNum] INT NULL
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
