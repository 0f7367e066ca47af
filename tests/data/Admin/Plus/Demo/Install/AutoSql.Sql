CREATE TABLE [Demo]([ID] int IDENTITY(1,1) PRIMARY KEY,[Title] nvarchar(255));
INSERT INTO [Demo]([Title]) VALUES(N'first');
