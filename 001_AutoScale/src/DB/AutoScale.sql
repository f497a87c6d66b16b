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
