CREATE TABLE [Plus_Management]([ID] int IDENTITY(1,1) PRIMARY KEY,[Title] nvarchar(255),[Content] nvarchar(4000),[PlusID] nvarchar(255),[Path] nvarchar(255),[Version] nvarchar(50),[AddTime] datetime,[JsAuto] int,[FieldCall] nvarchar(4000));
CREATE TABLE [Manager_MenuClass]([ID] int IDENTITY(1,1) PRIMARY KEY,[Pid] int,[Name] nvarchar(255),[DirectoryName] nvarchar(255),[Ishow] int,[Issys] int);
CREATE TABLE [Manager_MenuFiles]([ID] int IDENTITY(1,1) PRIMARY KEY,[Mcid] int,[FileName] nvarchar(255),[Url] nvarchar(255),[Ishow] int,[Issys] int);
CREATE TABLE [WebIIS_DoMain]([ID] int IDENTITY(1,1) PRIMARY KEY,[Path] nvarchar(255));
CREATE TABLE [Tem_Mdb]([ID] int IDENTITY(1,1) PRIMARY KEY,[Title] nvarchar(255),[TableName] nvarchar(255));
CREATE TABLE [Tem_Mdb_Word]([ID] int IDENTITY(1,1) PRIMARY KEY,[MdbID] int,[Title] nvarchar(255),[FieldName] nvarchar(255));
CREATE TABLE [Tem_StyleModule]([ID] int IDENTITY(1,1) PRIMARY KEY,[Title] nvarchar(255),[Content] nvarchar(4000));
CREATE TABLE [AutoTask]([ID] int IDENTITY(1,1) PRIMARY KEY,[Type] int,[Path] nvarchar(255),[AddTime] datetime);
