CREATE TABLE [AdminAccount] ([Id] INTEGER PRIMARY KEY AUTOINCREMENT, [Name] nvarchar, [Password] nvarchar);
CREATE TABLE [MovieInfo] ([Id] INTEGER PRIMARY KEY AUTOINCREMENT, [Name] nvarchar, [Genre] nvarchar, [Date_Of_Release] nvarchar, [Cast] nvarchar, [Film_in_Theater] nvarchar, [Description] nvarchar, [Picture] nvarchar);
CREATE TABLE [MovieNews] ([Id] INTEGER PRIMARY KEY AUTOINCREMENT, [Headline] nvarchar, [News] nvarchar, [Date] nvarchar, [Pic] nvarchar);
CREATE TABLE [UserAccount] ([Id] INTEGER PRIMARY KEY AUTOINCREMENT, [Name] nvarchar, [Password] nvarchar);
CREATE TABLE [Video] ([Id] INTEGER PRIMARY KEY AUTOINCREMENT, [Title] nvarchar, [Link] nvarchar);
INSERT INTO [AdminAccount] ([Name], [Password]) VALUES ('admin', 'admin123');
