-- ralvenia: the ten stored procedures that src/AppCode calls by name, with its parameter names.
-- sp_KidInsert, sp_ParentInsert, sp_TeacherInsert and sp_AlbumInsert RETURN the new id.
CREATE PROCEDURE sp_ParentClass
    @memberID int
AS
BEGIN
    SET NOCOUNT ON;
    SELECT DISTINCT c.ClassID, c.ClassName
    FROM Kid k
    INNER JOIN Class c ON c.ClassID = k.ClassID
    WHERE k.ParentID = @memberID AND k.KidVisible = 1;
END
GO
CREATE PROCEDURE sp_KidInsert
    @parentID int,
    @classID int,
    @kidFirstName nvarchar(50),
    @kidLastName nvarchar(50),
    @kidSex int,
    @birthday datetime,
    @mother nvarchar(100),
    @father nvarchar(100)
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @id int;
    INSERT INTO Kid (ParentID, ClassID, KidFirstName, KidLastName, KidSex, KidBirthday, Mother, Father)
    VALUES (@parentID, @classID, @kidFirstName, @kidLastName, @kidSex, @birthday, @mother, @father);
    SET @id = SCOPE_IDENTITY();
    RETURN @id;
END
GO
CREATE PROCEDURE sp_ParentInsert
    @roleID int,
    @memberName nvarchar(50),
    @pass nvarchar(100),
    @fullname nvarchar(100),
    @sex int,
    @birthday datetime,
    @address nvarchar(255),
    @email nvarchar(100),
    @phone nvarchar(50),
    @career nvarchar(100)
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @id int;
    INSERT INTO Member (RoleID, MemberName, Pass, FullName, Sex, Birthday, Address, Email, Phone, Career)
    VALUES (@roleID, @memberName, @pass, @fullname, @sex, @birthday, @address, @email, @phone, @career);
    SET @id = SCOPE_IDENTITY();
    RETURN @id;
END
GO
CREATE PROCEDURE sp_TeacherInsert
    @classID int,
    @roleID int,
    @memberName nvarchar(50),
    @pass nvarchar(100),
    @fullname nvarchar(100),
    @sex int,
    @birthday datetime,
    @address nvarchar(255),
    @email nvarchar(100),
    @phone nvarchar(50)
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @id int;
    INSERT INTO Member (RoleID, MemberName, Pass, FullName, Sex, Birthday, Address, Email, Phone, ClassID)
    VALUES (@roleID, @memberName, @pass, @fullname, @sex, @birthday, @address, @email, @phone, @classID);
    SET @id = SCOPE_IDENTITY();
    RETURN @id;
END
GO
CREATE PROCEDURE sp_ParentList
    @startRowIndex int,
    @endRowIndex int,
    @fullName nvarchar(100),
    @memberName nvarchar(50),
    @email nvarchar(100),
    @phone nvarchar(50),
    @allKid nvarchar(100)
AS
BEGIN
    SET NOCOUNT ON;
    SELECT * FROM (
        SELECT ROW_NUMBER() OVER (ORDER BY m.MemberID DESC) AS RowNumber,
               m.MemberID, m.MemberName, m.FullName, m.Sex, m.Birthday, m.Address, m.Email, m.Phone,
               m.Career, m.Avatar, m.MemberVisible
        FROM Member m
        WHERE m.RoleID = 4
          AND (@fullName = '' OR m.FullName LIKE '%' + @fullName + '%')
          AND (@memberName = '' OR m.MemberName LIKE '%' + @memberName + '%')
          AND (@email = '' OR m.Email LIKE '%' + @email + '%')
          AND (@phone = '' OR m.Phone LIKE '%' + @phone + '%')
          AND (@allKid = '' OR m.MemberID IN (SELECT k.ParentID FROM Kid k
                                              WHERE k.KidLastName + ' ' + k.KidFirstName LIKE '%' + @allKid + '%'))
    ) AS TempTable
    WHERE RowNumber BETWEEN @startRowIndex AND @endRowIndex
    ORDER BY RowNumber;
END
GO
CREATE PROCEDURE sp_CountParentList
    @fullName nvarchar(100),
    @memberName nvarchar(50),
    @email nvarchar(100),
    @phone nvarchar(50),
    @allKid nvarchar(100)
AS
BEGIN
    SET NOCOUNT ON;
    SELECT COUNT(*)
    FROM Member m
    WHERE m.RoleID = 4
      AND (@fullName = '' OR m.FullName LIKE '%' + @fullName + '%')
      AND (@memberName = '' OR m.MemberName LIKE '%' + @memberName + '%')
      AND (@email = '' OR m.Email LIKE '%' + @email + '%')
      AND (@phone = '' OR m.Phone LIKE '%' + @phone + '%')
      AND (@allKid = '' OR m.MemberID IN (SELECT k.ParentID FROM Kid k
                                          WHERE k.KidLastName + ' ' + k.KidFirstName LIKE '%' + @allKid + '%'));
END
GO
CREATE PROCEDURE sp_AlbumInsert
    @ProductTypeID int,
    @MemberID int,
    @Title nvarchar(255),
    @Introduce nvarchar(max),
    @ProductStatusID int,
    @ViewNumber int,
    @PostUser nvarchar(50),
    @AlbumPhoto nvarchar(255)
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @id int;
    INSERT INTO Product (ProductTypeID, MemberID, Title, Introduce, ProductStatusID, ViewNumber, PostUser)
    VALUES (@ProductTypeID, @MemberID, @Title, @Introduce, @ProductStatusID, @ViewNumber, @PostUser);
    SET @id = SCOPE_IDENTITY();
    INSERT INTO Album (AlbumID, AlbumPhoto) VALUES (@id, @AlbumPhoto);
    RETURN @id;
END
GO
CREATE PROCEDURE sp_ArticleInsert
    @ProductTypeID int,
    @MemberID int,
    @Title nvarchar(255),
    @Introduce nvarchar(max),
    @ProductStatusID int,
    @ViewNumber int,
    @PostUser nvarchar(50),
    @ArticleTypeID int,
    @Description nvarchar(max),
    @Content nvarchar(max),
    @Photo nvarchar(255)
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @id int;
    INSERT INTO Product (ProductTypeID, MemberID, Title, Introduce, ProductStatusID, ViewNumber, PostUser)
    VALUES (@ProductTypeID, @MemberID, @Title, @Introduce, @ProductStatusID, @ViewNumber, @PostUser);
    SET @id = SCOPE_IDENTITY();
    INSERT INTO Article (ArticleID, ArticleTypeID, Description, Content, Photo)
    VALUES (@id, @ArticleTypeID, @Description, @Content, @Photo);
    RETURN @id;
END
GO
CREATE PROCEDURE sp_VideoInsert
    @ProductTypeID int,
    @MemberID int,
    @Title nvarchar(255),
    @Introduce nvarchar(max),
    @ProductStatusID int,
    @ViewNumber int,
    @PostUser nvarchar(50),
    @VideoURL nvarchar(255)
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @id int;
    INSERT INTO Product (ProductTypeID, MemberID, Title, Introduce, ProductStatusID, ViewNumber, PostUser)
    VALUES (@ProductTypeID, @MemberID, @Title, @Introduce, @ProductStatusID, @ViewNumber, @PostUser);
    SET @id = SCOPE_IDENTITY();
    INSERT INTO Video (VideoID, VideoURL) VALUES (@id, @VideoURL);
    RETURN @id;
END
GO
CREATE PROCEDURE sp_IncreaseProductViewNumber
    @ProductID int
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE Product SET ViewNumber = ViewNumber + 1 WHERE ProductID = @ProductID;
END
GO
