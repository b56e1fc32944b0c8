-- The CMS database's tables that the server's start and logon read and that no code of the server creates
-- (each other table is created by the data session that uses it). Run by the SQL Server stand-in on a new
-- database file (stubs/SqlServer: SqlServer.exe <this file>).

CREATE TABLE [contact_folder] ([id] int NOT NULL PRIMARY KEY, [name] nvarchar(255) NOT NULL, [categoryid] int NOT NULL, [parentfolderid] int NOT NULL)
GO

CREATE TABLE [CASE_AUTHORISATION] ([caseid] int NOT NULL, [userid] int NOT NULL, [permission] bit NOT NULL DEFAULT(0), CONSTRAINT [PK_CASE_AUTHORISATION] PRIMARY KEY ([caseid], [userid]))
GO

CREATE TABLE [uid] ([id] int NOT NULL PRIMARY KEY, [uid] int NULL)
GO
INSERT INTO [uid] ([id], [uid]) VALUES (0, 100)
GO

CREATE TABLE [contactcategory] ([id] int NOT NULL PRIMARY KEY, [name] nvarchar(50) NOT NULL, [replacementprefix] nvarchar(50) NOT NULL)
GO

CREATE TABLE [diaryentry] ([id] int NOT NULL PRIMARY KEY, [subject] nvarchar(100) NOT NULL DEFAULT(''), [name] ntext NOT NULL, [startdate] decimal(18, 0) NOT NULL, [enddate] decimal(18, 0) NOT NULL, [type] int NOT NULL, [userid] int NOT NULL, [fromid] int NOT NULL, [createdate] decimal(18, 0) NOT NULL DEFAULT(0), [modifydate] decimal(18, 0) NOT NULL DEFAULT(0))
GO

CREATE TABLE [dictation] ([id] int NOT NULL PRIMARY KEY, [name] nvarchar(150) NOT NULL, [creatorid] int NOT NULL, [userid] int NOT NULL, [caseid] int NOT NULL, [documentid] int NOT NULL, [priority] int NOT NULL, [status] int NOT NULL, [created] datetime NOT NULL)
GO

CREATE TABLE [users] ([id] int NOT NULL PRIMARY KEY, [name] nvarchar(50) NOT NULL, [hashedpassword] nvarchar(64) NOT NULL DEFAULT(''), [friendlyname] nvarchar(50) NOT NULL, [createaccess] bit NOT NULL, [modifyaccess] bit NOT NULL, [deleteaccess] bit NOT NULL, [confidentialreadaccess] bit NOT NULL, [email] nvarchar(50) NOT NULL, [initials] nvarchar(10) NOT NULL DEFAULT(''), [active] bit NOT NULL DEFAULT(1), [workphonenumber] nvarchar(50) NOT NULL DEFAULT(''), [timezone] nvarchar(3000) NOT NULL DEFAULT(''), [securityguid] uniqueidentifier NOT NULL, [emailID] nvarchar(max) NOT NULL DEFAULT(''))
GO
INSERT INTO [users] ([id], [name], [friendlyname], [createaccess], [modifyaccess], [deleteaccess], [confidentialreadaccess], [email], [securityguid]) VALUES (1, N'admin', N'Administrator', 1, 1, 1, 1, N'', '6a1f0a44-43d6-4c0c-9d3a-1c1f1c0a0001')
GO

CREATE TABLE [userrole] ([id] int NOT NULL PRIMARY KEY, [name] nvarchar(50) NOT NULL, [description] nvarchar(255) NOT NULL, [unitcost] int NOT NULL)
GO

CREATE TABLE [user_userrole] ([userid] int NOT NULL, [userroleid] int NOT NULL)
GO
INSERT INTO [userrole] ([id], [name], [description], [unitcost]) VALUES (2, N'Administrator', N'', 0)
GO
INSERT INTO [user_userrole] ([userid], [userroleid]) VALUES (1, 2)
GO

CREATE TABLE [cases] ([id] int NOT NULL PRIMARY KEY, [clientid] int NOT NULL, [courtid] int NOT NULL, [name] nvarchar(250) NOT NULL, [reference] nvarchar(100) NOT NULL, [category] nvarchar(250) NOT NULL, [instance] nvarchar(250) NOT NULL, [closed] bit NOT NULL, [casedate] datetime NOT NULL, [undertaking] int NOT NULL, [storage] nvarchar(max) NOT NULL, [created] decimal(18, 0) NOT NULL DEFAULT(0), [modified] decimal(18, 0) NOT NULL DEFAULT(0), [deleted] bit NOT NULL DEFAULT(0))
GO

CREATE TABLE [case_history] ([id] int NOT NULL PRIMARY KEY, [caseid] int NOT NULL, [userid] int NOT NULL, [operationtype] nvarchar(50) NOT NULL, [operationtimestamp] decimal(18, 0) NOT NULL, [casenoteex] nvarchar(max) NULL)
GO
