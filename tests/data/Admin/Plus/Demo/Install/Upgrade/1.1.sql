UPDATE [Demo] SET [Title]=N'upgraded';
