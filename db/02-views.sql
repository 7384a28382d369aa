-- ralvenia: views, with the columns that the statements in src/AppCode and the pages read.
-- Views paged by "ROW_NUMBER() OVER (...) AS number, *" hold no column named number.
CREATE VIEW AdminDetailsView AS
SELECT m.MemberID, m.RoleID, r.RoleName, m.MemberName, m.FullName, m.Sex, m.Birthday,
       m.Address, m.Email, m.Phone, m.Career, m.Avatar, m.ClassID, m.MemberVisible
FROM Member m
INNER JOIN MemberRole r ON r.RoleID = m.RoleID
WHERE m.RoleID <> 3 AND m.RoleID <> 4
GO
CREATE VIEW KidDetailsView AS
SELECT k.KidID, k.ParentID, k.ParentID AS MemberID, p.FullName, p.MemberName, p.Phone, p.Email, p.Address,
       k.KidFirstName, k.KidLastName, k.KidSex, k.KidBirthday, k.Mother, k.Father, k.KidAvatar, k.KidVisible,
       k.ClassID, c.ClassName, c.ClassPosition, c.ClassCategoryID, cc.ClassCategoryName, k.Updatedate
FROM Kid k
LEFT JOIN Member p ON p.MemberID = k.ParentID
LEFT JOIN Class c ON c.ClassID = k.ClassID
LEFT JOIN ClassCategory cc ON cc.ClassCategoryID = c.ClassCategoryID
GO
CREATE VIEW TeacherDetailsView AS
SELECT m.MemberID, m.RoleID, m.MemberName, m.FullName, m.Sex, m.Birthday, m.Address, m.Email, m.Phone,
       m.Career, m.Avatar, m.MemberVisible, m.ClassID, c.ClassName, c.ClassPosition, c.ClassCategoryID,
       cc.ClassCategoryName
FROM Member m
LEFT JOIN Class c ON c.ClassID = m.ClassID
LEFT JOIN ClassCategory cc ON cc.ClassCategoryID = c.ClassCategoryID
WHERE m.RoleID = 3
GO
CREATE VIEW TeacherKidListView AS
SELECT t.MemberID, t.ClassID, c.ClassName, k.KidID, k.KidFirstName, k.KidLastName,
       k.KidLastName + ' ' + k.KidFirstName AS FullName, k.KidSex, k.KidBirthday, k.KidAvatar,
       k.KidVisible, k.ParentID, k.Mother, k.Father
FROM Member t
INNER JOIN Kid k ON k.ClassID = t.ClassID
LEFT JOIN Class c ON c.ClassID = t.ClassID
WHERE k.KidVisible = 1
GO
CREATE VIEW ParentKidListView AS
SELECT m.MemberID, m.MemberName, m.FullName, k.KidID, k.KidFirstName, k.KidLastName, k.KidAvatar,
       k.KidVisible, k.KidSex, k.KidBirthday, k.ClassID
FROM Member m
LEFT JOIN Kid k ON k.ParentID = m.MemberID
WHERE m.RoleID = 4
GO
CREATE VIEW ArticleListView AS
SELECT p.ProductID, p.ProductTypeID, p.MemberID, p.Title, p.Introduce, p.ProductStatusID, ps.ProductStatusName,
       p.ViewNumber, p.PostUser, p.PostDate, p.EditUser, p.EditDate,
       a.ArticleID, a.ArticleTypeID, t.ArticleTypeName, t.Superior, a.Photo
FROM Product p
INNER JOIN Article a ON a.ArticleID = p.ProductID
INNER JOIN ProductStatus ps ON ps.ProductStatusID = p.ProductStatusID
LEFT JOIN ArticleType t ON t.ArticleTypeID = a.ArticleTypeID
GO
CREATE VIEW ArticleProductView AS
SELECT p.ProductID, p.ProductTypeID, p.MemberID, p.Title, p.Introduce, p.ProductStatusID, ps.ProductStatusName,
       p.ViewNumber, p.PostUser, p.PostDate, p.EditUser, p.EditDate,
       a.ArticleID, a.ArticleTypeID, t.ArticleTypeName, t.Superior, a.Description, a.Content, a.Photo,
       m.FullName AS AuthorFullName
FROM Product p
INNER JOIN Article a ON a.ArticleID = p.ProductID
LEFT JOIN ProductStatus ps ON ps.ProductStatusID = p.ProductStatusID
LEFT JOIN ArticleType t ON t.ArticleTypeID = a.ArticleTypeID
LEFT JOIN Member m ON m.MemberID = p.MemberID
GO
CREATE VIEW AlbumView AS
SELECT p.ProductID, al.AlbumID, p.ProductTypeID, p.MemberID, p.Title, p.Introduce, p.ProductStatusID,
       ps.ProductStatusName, p.ViewNumber, p.PostUser, p.PostDate, p.EditUser, p.EditDate, al.AlbumPhoto
FROM Product p
INNER JOIN Album al ON al.AlbumID = p.ProductID
LEFT JOIN ProductStatus ps ON ps.ProductStatusID = p.ProductStatusID
GO
CREATE VIEW VideoView AS
SELECT p.ProductID, v.VideoID, p.ProductTypeID, p.MemberID, p.Title, p.Introduce, p.ProductStatusID,
       ps.ProductStatusName, p.ViewNumber, p.PostUser, p.PostDate, p.EditUser, p.EditDate, v.VideoURL
FROM Product p
INNER JOIN Video v ON v.VideoID = p.ProductID
LEFT JOIN ProductStatus ps ON ps.ProductStatusID = p.ProductStatusID
GO
CREATE VIEW CommentView AS
SELECT c.CommentID, c.ProductID, c.MemberID, c.ContentComment, c.CommentDate,
       m.MemberName, m.FullName, m.Avatar, m.RoleID
FROM Comment c
INNER JOIN Member m ON m.MemberID = c.MemberID
GO
CREATE VIEW KidWallParentView AS
SELECT w.KidWallID, w.KidID, w.TeacherID, w.Content, w.CreateDate, w.IsRead, k.ParentID
FROM KidWall w
INNER JOIN Kid k ON k.KidID = w.KidID
GO
CREATE VIEW KidWallView AS
SELECT w.KidWallID, w.TeacherID, w.KidID, w.Content, w.CreateDate, w.IsRead,
       m.MemberName, m.FullName, m.Avatar, m.RoleID
FROM KidWall w
LEFT JOIN Member m ON m.MemberID = w.TeacherID
GO
CREATE VIEW ConversationView AS
SELECT cv.ConversationID, cv.ClassID, cl.ClassName, cv.Topic, cv.CreateDate, cv.ConversationVisable,
       cv.OwnerID, cv.IsReadOwner, cv.IsReadClass, m.MemberName, m.FullName, m.Avatar
FROM Conversation cv
LEFT JOIN Member m ON m.MemberID = cv.OwnerID
LEFT JOIN Class cl ON cl.ClassID = cv.ClassID
GO
CREATE VIEW MessageView AS
SELECT ms.MessageID, ms.ConversationID, ms.MemberIDSend, ms.MessageContent, ms.SendDate,
       m.MemberName, m.FullName, m.Avatar, m.RoleID
FROM Message ms
LEFT JOIN Member m ON m.MemberID = ms.MemberIDSend
GO
CREATE VIEW NoticeView AS
SELECT n.NoticeID, n.ClassID, cl.ClassName, n.TeacherID, n.NoticeContent, n.CreateDate,
       m.MemberName, m.FullName, m.Avatar
FROM Notice n
LEFT JOIN Member m ON m.MemberID = n.TeacherID
LEFT JOIN Class cl ON cl.ClassID = n.ClassID
GO
CREATE VIEW KidHealInfoView AS
SELECT h.KidInformationID, h.KidID, h.MemberID, h.KidWeight, h.WeightNotice, h.KidHeight, h.HeightNotice,
       h.Result, h.CreateDate, m.FullName, m.MemberName, k.KidFirstName, k.KidLastName
FROM KidHealInformation h
LEFT JOIN Member m ON m.MemberID = h.MemberID
LEFT JOIN Kid k ON k.KidID = h.KidID
GO
