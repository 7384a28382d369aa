-- Test rows for the administration of content (ids 400-499): a content editor (role 5), a member of
-- role 6 for the role gate, and hidden articles to edit, to show and hide, and to refuse pictures on.
SET IDENTITY_INSERT Member ON;
INSERT INTO Member (MemberID, RoleID, MemberName, Pass, FullName, Sex, Avatar, MemberVisible)
VALUES (400, 5, N'cnteditor', N'95-24-FF-4E-5E-5F-61-8A-6B-8C-63-61-35-58-7B-9B-09-F5-9E-48-AB-0E-15-A5-13-20-FB-2B-62-9B-6A-02', N'Biên tập nội dung', 0, N'', 1);
INSERT INTO Member (MemberID, RoleID, MemberName, Pass, FullName, Sex, Avatar, MemberVisible)
VALUES (401, 6, N'cntpeople', N'95-24-FF-4E-5E-5F-61-8A-6B-8C-63-61-35-58-7B-9B-09-F5-9E-48-AB-0E-15-A5-13-20-FB-2B-62-9B-6A-02', N'Quản lý trường lớp', 1, N'', 1);
SET IDENTITY_INSERT Member OFF;
GO
SET IDENTITY_INSERT Product ON;
INSERT INTO Product (ProductID, ProductTypeID, MemberID, Title, Introduce, ProductStatusID, ViewNumber, PostUser, PostDate) VALUES (410, 1, 400, N'cnt Bài để sửa', N'Giới thiệu cũ', 1, 0, N'cnteditor', '2026-02-01');
INSERT INTO Product (ProductID, ProductTypeID, MemberID, Title, Introduce, ProductStatusID, ViewNumber, PostUser, PostDate) VALUES (411, 1, 400, N'cnt Bài để ẩn hiện', N'', 1, 0, N'cnteditor', '2026-02-02');
INSERT INTO Product (ProductID, ProductTypeID, MemberID, Title, Introduce, ProductStatusID, ViewNumber, PostUser, PostDate) VALUES (412, 1, 400, N'cnt Bài giữ hình', N'', 1, 0, N'cnteditor', '2026-02-03');
SET IDENTITY_INSERT Product OFF;
GO
INSERT INTO Article (ArticleID, ArticleTypeID, Description, Content, Photo) VALUES (410, 5, N'', N'<p>Nội dung cũ</p>', N'');
INSERT INTO Article (ArticleID, ArticleTypeID, Description, Content, Photo) VALUES (411, 5, N'', N'<p>Ẩn hiện</p>', N'');
INSERT INTO Article (ArticleID, ArticleTypeID, Description, Content, Photo) VALUES (412, 5, N'', N'<p>Giữ hình</p>', N'');
GO
