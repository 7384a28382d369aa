-- ralvenia: tables, rebuilt from the statements in src/AppCode (SQL Server T-SQL).
-- Run in order: 01-tables.sql, 02-views.sql, 03-procedures.sql, 04-data.sql.
CREATE TABLE MemberRole (
    RoleID int NOT NULL,
    RoleName nvarchar(50) NOT NULL,
    CONSTRAINT PK_MemberRole PRIMARY KEY (RoleID)
)
GO
CREATE TABLE ClassCategory (
    ClassCategoryID int IDENTITY(1,1) NOT NULL,
    ClassCategoryName nvarchar(50) NOT NULL,
    CONSTRAINT PK_ClassCategory PRIMARY KEY (ClassCategoryID)
)
GO
CREATE TABLE ProductType (
    ProductTypeID int NOT NULL,
    ProductTypeName nvarchar(50) NOT NULL,
    CONSTRAINT PK_ProductType PRIMARY KEY (ProductTypeID)
)
GO
CREATE TABLE ProductStatus (
    ProductStatusID int NOT NULL,
    ProductStatusName nvarchar(50) NOT NULL,
    CONSTRAINT PK_ProductStatus PRIMARY KEY (ProductStatusID)
)
GO
CREATE TABLE ArticleType (
    ArticleTypeID int IDENTITY(1,1) NOT NULL,
    ArticleTypeName nvarchar(100) NOT NULL,
    Visible bit NOT NULL DEFAULT (1),
    Superior int NOT NULL DEFAULT (0),
    CONSTRAINT PK_ArticleType PRIMARY KEY (ArticleTypeID)
)
GO
CREATE TABLE SchoolInformation (
    SchoolInformationID int IDENTITY(1,1) NOT NULL,
    Name nvarchar(255) NOT NULL,
    Address nvarchar(255) NULL,
    Phone nvarchar(50) NULL,
    Fax nvarchar(50) NULL,
    Email nvarchar(100) NULL,
    Website nvarchar(255) NULL,
    CONSTRAINT PK_SchoolInformation PRIMARY KEY (SchoolInformationID)
)
GO
CREATE TABLE ShareLink (
    ShareLinkID int IDENTITY(1,1) NOT NULL,
    LinkName nvarchar(255) NOT NULL,
    LinkWeb nvarchar(500) NOT NULL,
    CONSTRAINT PK_ShareLink PRIMARY KEY (ShareLinkID)
)
GO
CREATE TABLE Contact (
    ContactID int IDENTITY(1,1) NOT NULL,
    FullName nvarchar(100) NULL,
    Email nvarchar(100) NULL,
    Phone nvarchar(50) NULL,
    Content nvarchar(max) NULL,
    IsAnswer bit NOT NULL DEFAULT (0),
    ContactDate datetime NOT NULL DEFAULT (GETDATE()),
    CONSTRAINT PK_Contact PRIMARY KEY (ContactID)
)
GO
CREATE TABLE Class (
    ClassID int IDENTITY(1,1) NOT NULL,
    ClassCategoryID int NOT NULL,
    ClassName nvarchar(50) NOT NULL,
    ClassPosition nvarchar(150) NULL,
    CONSTRAINT PK_Class PRIMARY KEY (ClassID),
    CONSTRAINT FK_Class_ClassCategory FOREIGN KEY (ClassCategoryID) REFERENCES ClassCategory (ClassCategoryID)
)
GO
CREATE TABLE Member (
    MemberID int IDENTITY(1,1) NOT NULL,
    RoleID int NOT NULL,
    MemberName nvarchar(50) NOT NULL,
    Pass nvarchar(100) NOT NULL,
    FullName nvarchar(100) NULL,
    Sex int NULL,
    Birthday datetime NULL,
    Address nvarchar(255) NULL,
    Email nvarchar(100) NULL,
    Phone nvarchar(50) NULL,
    Avatar nvarchar(255) NULL DEFAULT (''),
    Career nvarchar(100) NULL,
    ClassID int NULL,
    MemberVisible bit NOT NULL DEFAULT (1),
    CONSTRAINT PK_Member PRIMARY KEY (MemberID),
    CONSTRAINT UQ_Member_MemberName UNIQUE (MemberName),
    CONSTRAINT FK_Member_MemberRole FOREIGN KEY (RoleID) REFERENCES MemberRole (RoleID),
    CONSTRAINT FK_Member_Class FOREIGN KEY (ClassID) REFERENCES Class (ClassID)
)
GO
CREATE TABLE Role_MenuList (
    Role_MenuListID int IDENTITY(1,1) NOT NULL,
    RoleID int NOT NULL,
    MenuListID int NOT NULL,
    CONSTRAINT PK_Role_MenuList PRIMARY KEY (Role_MenuListID),
    CONSTRAINT FK_Role_MenuList_MemberRole FOREIGN KEY (RoleID) REFERENCES MemberRole (RoleID)
)
GO
CREATE TABLE Kid (
    KidID int IDENTITY(1,1) NOT NULL,
    ParentID int NOT NULL,
    ClassID int NULL,
    KidFirstName nvarchar(50) NOT NULL,
    KidLastName nvarchar(50) NOT NULL,
    KidSex int NULL,
    KidBirthday datetime NULL,
    Mother nvarchar(100) NULL,
    Father nvarchar(100) NULL,
    KidAvatar nvarchar(255) NULL DEFAULT (''),
    KidVisible bit NOT NULL DEFAULT (1),
    Updatedate datetime NULL DEFAULT (GETDATE()),
    CONSTRAINT PK_Kid PRIMARY KEY (KidID),
    CONSTRAINT FK_Kid_Member FOREIGN KEY (ParentID) REFERENCES Member (MemberID),
    CONSTRAINT FK_Kid_Class FOREIGN KEY (ClassID) REFERENCES Class (ClassID)
)
GO
CREATE TABLE Product (
    ProductID int IDENTITY(1,1) NOT NULL,
    ProductTypeID int NOT NULL,
    MemberID int NOT NULL,
    Title nvarchar(255) NOT NULL,
    Introduce nvarchar(max) NULL,
    ProductStatusID int NOT NULL DEFAULT (0),
    ViewNumber int NOT NULL DEFAULT (0),
    PostUser nvarchar(50) NULL,
    EditUser nvarchar(50) NULL,
    PostDate datetime NOT NULL DEFAULT (GETDATE()),
    EditDate datetime NULL DEFAULT (GETDATE()),
    CONSTRAINT PK_Product PRIMARY KEY (ProductID),
    CONSTRAINT FK_Product_ProductType FOREIGN KEY (ProductTypeID) REFERENCES ProductType (ProductTypeID),
    CONSTRAINT FK_Product_ProductStatus FOREIGN KEY (ProductStatusID) REFERENCES ProductStatus (ProductStatusID),
    CONSTRAINT FK_Product_Member FOREIGN KEY (MemberID) REFERENCES Member (MemberID)
)
GO
CREATE TABLE Article (
    ArticleID int NOT NULL,
    ArticleTypeID int NOT NULL,
    Description nvarchar(max) NULL,
    Content nvarchar(max) NULL,
    Photo nvarchar(255) NULL,
    CONSTRAINT PK_Article PRIMARY KEY (ArticleID),
    CONSTRAINT FK_Article_Product FOREIGN KEY (ArticleID) REFERENCES Product (ProductID) ON DELETE CASCADE,
    CONSTRAINT FK_Article_ArticleType FOREIGN KEY (ArticleTypeID) REFERENCES ArticleType (ArticleTypeID)
)
GO
CREATE TABLE Album (
    AlbumID int NOT NULL,
    AlbumPhoto nvarchar(255) NULL,
    CONSTRAINT PK_Album PRIMARY KEY (AlbumID),
    CONSTRAINT FK_Album_Product FOREIGN KEY (AlbumID) REFERENCES Product (ProductID) ON DELETE CASCADE
)
GO
CREATE TABLE Image (
    ImageID int IDENTITY(1,1) NOT NULL,
    AlbumID int NOT NULL,
    ImageName nvarchar(255) NOT NULL,
    CONSTRAINT PK_Image PRIMARY KEY (ImageID),
    CONSTRAINT FK_Image_Album FOREIGN KEY (AlbumID) REFERENCES Album (AlbumID) ON DELETE CASCADE
)
GO
CREATE TABLE Video (
    VideoID int NOT NULL,
    VideoURL nvarchar(255) NOT NULL,
    CONSTRAINT PK_Video PRIMARY KEY (VideoID),
    CONSTRAINT FK_Video_Product FOREIGN KEY (VideoID) REFERENCES Product (ProductID) ON DELETE CASCADE
)
GO
CREATE TABLE Comment (
    CommentID int IDENTITY(1,1) NOT NULL,
    ProductID int NOT NULL,
    MemberID int NOT NULL,
    ContentComment nvarchar(max) NOT NULL,
    CommentDate datetime NOT NULL DEFAULT (GETDATE()),
    CONSTRAINT PK_Comment PRIMARY KEY (CommentID),
    CONSTRAINT FK_Comment_Product FOREIGN KEY (ProductID) REFERENCES Product (ProductID) ON DELETE CASCADE,
    CONSTRAINT FK_Comment_Member FOREIGN KEY (MemberID) REFERENCES Member (MemberID)
)
GO
CREATE TABLE Rating (
    RatingID int IDENTITY(1,1) NOT NULL,
    ProductID int NOT NULL,
    MemberID int NOT NULL,
    RatingMark int NOT NULL,
    CONSTRAINT PK_Rating PRIMARY KEY (RatingID),
    CONSTRAINT FK_Rating_Product FOREIGN KEY (ProductID) REFERENCES Product (ProductID) ON DELETE CASCADE,
    CONSTRAINT FK_Rating_Member FOREIGN KEY (MemberID) REFERENCES Member (MemberID)
)
GO
CREATE TABLE Conversation (
    ConversationID int IDENTITY(1,1) NOT NULL,
    ClassID int NOT NULL,
    Topic nvarchar(max) NOT NULL,
    CreateDate datetime NOT NULL DEFAULT (GETDATE()),
    ConversationVisable bit NOT NULL DEFAULT (1),
    OwnerID int NOT NULL,
    IsReadOwner bit NOT NULL,
    IsReadClass bit NOT NULL,
    CONSTRAINT PK_Conversation PRIMARY KEY (ConversationID),
    CONSTRAINT FK_Conversation_Class FOREIGN KEY (ClassID) REFERENCES Class (ClassID),
    CONSTRAINT FK_Conversation_Member FOREIGN KEY (OwnerID) REFERENCES Member (MemberID)
)
GO
CREATE TABLE Message (
    MessageID int IDENTITY(1,1) NOT NULL,
    ConversationID int NOT NULL,
    MemberIDSend int NOT NULL,
    MessageContent nvarchar(max) NOT NULL,
    SendDate datetime NOT NULL DEFAULT (GETDATE()),
    CONSTRAINT PK_Message PRIMARY KEY (MessageID),
    CONSTRAINT FK_Message_Conversation FOREIGN KEY (ConversationID) REFERENCES Conversation (ConversationID),
    CONSTRAINT FK_Message_Member FOREIGN KEY (MemberIDSend) REFERENCES Member (MemberID)
)
GO
CREATE TABLE Notice (
    NoticeID int IDENTITY(1,1) NOT NULL,
    ClassID int NOT NULL,
    TeacherID int NOT NULL,
    NoticeContent nvarchar(max) NOT NULL,
    CreateDate datetime NOT NULL DEFAULT (GETDATE()),
    CONSTRAINT PK_Notice PRIMARY KEY (NoticeID),
    CONSTRAINT FK_Notice_Class FOREIGN KEY (ClassID) REFERENCES Class (ClassID),
    CONSTRAINT FK_Notice_Member FOREIGN KEY (TeacherID) REFERENCES Member (MemberID)
)
GO
CREATE TABLE KidWall (
    KidWallID int IDENTITY(1,1) NOT NULL,
    TeacherID int NOT NULL,
    KidID int NOT NULL,
    Content nvarchar(max) NOT NULL,
    CreateDate datetime NOT NULL DEFAULT (GETDATE()),
    IsRead bit NOT NULL DEFAULT (0),
    CONSTRAINT PK_KidWall PRIMARY KEY (KidWallID),
    CONSTRAINT FK_KidWall_Member FOREIGN KEY (TeacherID) REFERENCES Member (MemberID),
    CONSTRAINT FK_KidWall_Kid FOREIGN KEY (KidID) REFERENCES Kid (KidID)
)
GO
CREATE TABLE KidHealInformation (
    KidInformationID int IDENTITY(1,1) NOT NULL,
    KidID int NOT NULL,
    MemberID int NOT NULL,
    KidWeight float NULL,
    WeightNotice nvarchar(255) NULL,
    KidHeight float NULL,
    HeightNotice nvarchar(255) NULL,
    Result nvarchar(1000) NULL,
    CreateDate datetime NOT NULL DEFAULT (GETDATE()),
    CONSTRAINT PK_KidHealInformation PRIMARY KEY (KidInformationID),
    CONSTRAINT FK_KidHealInformation_Kid FOREIGN KEY (KidID) REFERENCES Kid (KidID),
    CONSTRAINT FK_KidHealInformation_Member FOREIGN KEY (MemberID) REFERENCES Member (MemberID)
)
GO
