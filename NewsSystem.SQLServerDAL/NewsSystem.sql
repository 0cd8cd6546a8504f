-- 新闻系统数据库结构 (SQL Server)
CREATE TABLE BigClass (
    BigClassID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    BigClassName nvarchar(50) NOT NULL
);

CREATE TABLE News (
    NewsID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    BigClassID int NOT NULL,
    Title nvarchar(200) NOT NULL,
    Content nvarchar(4000) NOT NULL,
    AddTime datetime NOT NULL,
    Author nvarchar(50) NOT NULL,
    ReadCishu int NOT NULL
);
