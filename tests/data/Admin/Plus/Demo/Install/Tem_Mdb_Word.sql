INSERT INTO [Tem_Mdb_Word]([MdbID],[Title],[FieldName]) VALUES({1},N'Title',N'Title');
