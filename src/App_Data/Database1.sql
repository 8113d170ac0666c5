CREATE TABLE "User" (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    FirstName nvarchar,
    LastName nvarchar,
    Email nvarchar,
    UserName nvarchar,
    Password nvarchar
);
CREATE TABLE Info (
    UId int PRIMARY KEY REFERENCES "User" (Id),
    ContactNo nvarchar,
    Time nvarchar
);
