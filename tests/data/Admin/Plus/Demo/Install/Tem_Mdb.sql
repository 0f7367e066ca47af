INSERT INTO [Tem_Mdb]([Title],[TableName]) VALUES(N'Demo model',N'Demo');SELECT @@IDENTITY
