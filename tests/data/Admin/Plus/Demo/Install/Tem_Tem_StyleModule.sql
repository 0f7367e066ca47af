INSERT INTO [Tem_StyleModule]([Title],[Content]) VALUES(N'Demo style',N'<p>Demo</p>');SELECT @@IDENTITY
