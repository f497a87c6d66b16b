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
