-- Test rows of the public site (tests/PublicSiteTests.cs): members pubparent (role 4) and pubadmin (role 1),
-- password pub123; an article of each section 2-5 and of sub-type 19; eleven articles in each of the
-- sub-categories 100 (under 2) and 101 (under 3); an album with two images; a clip; for the pagers of
-- Article.aspx and ArticleDetails.aspx, a hundred more articles of section 3 (1000-1099) and 51 comments on 1000.
SET IDENTITY_INSERT Member ON;
INSERT INTO Member (MemberID, RoleID, MemberName, Pass, FullName, Sex, Avatar, MemberVisible) VALUES (100, 4, N'pubparent', N'BA-F6-46-EB-40-B9-21-40-49-20-AE-DD-DD-0F-16-BC-66-D1-81-6B-4A-F1-A1-BE-A1-1C-FB-09-B5-33-28-C4', N'Phụ huynh pub', 1, N'', 1);
INSERT INTO Member (MemberID, RoleID, MemberName, Pass, FullName, Sex, Avatar, MemberVisible) VALUES (101, 1, N'pubadmin', N'BA-F6-46-EB-40-B9-21-40-49-20-AE-DD-DD-0F-16-BC-66-D1-81-6B-4A-F1-A1-BE-A1-1C-FB-09-B5-33-28-C4', N'Quản trị pub', 1, N'', 1);
SET IDENTITY_INSERT Member OFF;
GO
SET IDENTITY_INSERT ArticleType ON;
INSERT INTO ArticleType (ArticleTypeID, ArticleTypeName, Visible, Superior) VALUES (100, N'pub Răng miệng', 1, 2);
INSERT INTO ArticleType (ArticleTypeID, ArticleTypeName, Visible, Superior) VALUES (101, N'pub Món ăn', 1, 3);
SET IDENTITY_INSERT ArticleType OFF;
GO
SET IDENTITY_INSERT Product ON;
INSERT INTO Product (ProductID, ProductTypeID, MemberID, Title, Introduce, ProductStatusID, ViewNumber, PostUser, PostDate) VALUES (100, 1, 101, N'pub Sức khỏe bài 100', N'Tóm tắt 100', 0, 0, N'pubadmin', '2026-02-01');
INSERT INTO Product (ProductID, ProductTypeID, MemberID, Title, Introduce, ProductStatusID, ViewNumber, PostUser, PostDate) VALUES (101, 1, 101, N'pub Dinh dưỡng bài 101', N'Tóm tắt 101', 0, 0, N'pubadmin', '2026-02-02');
INSERT INTO Product (ProductID, ProductTypeID, MemberID, Title, Introduce, ProductStatusID, ViewNumber, PostUser, PostDate) VALUES (102, 1, 101, N'pub Cơ sở vật chất bài 102', N'Tóm tắt 102', 0, 0, N'pubadmin', '2026-02-03');
INSERT INTO Product (ProductID, ProductTypeID, MemberID, Title, Introduce, ProductStatusID, ViewNumber, PostUser, PostDate) VALUES (103, 1, 101, N'pub Giảng dạy bài 103', N'Tóm tắt 103', 0, 0, N'pubadmin', '2026-02-04');
INSERT INTO Product (ProductID, ProductTypeID, MemberID, Title, Introduce, ProductStatusID, ViewNumber, PostUser, PostDate) VALUES (104, 1, 101, N'pub Tin tức bài 104', N'Tóm tắt 104', 0, 0, N'pubadmin', '2026-02-05');
INSERT INTO Product (ProductID, ProductTypeID, MemberID, Title, Introduce, ProductStatusID, ViewNumber, PostUser, PostDate) VALUES (110, 1, 101, N'pub Răng miệng 110', N'Tóm tắt 110', 0, 0, N'pubadmin', '2026-03-01');
INSERT INTO Product (ProductID, ProductTypeID, MemberID, Title, Introduce, ProductStatusID, ViewNumber, PostUser, PostDate) VALUES (111, 1, 101, N'pub Răng miệng 111', N'Tóm tắt 111', 0, 0, N'pubadmin', '2026-03-02');
INSERT INTO Product (ProductID, ProductTypeID, MemberID, Title, Introduce, ProductStatusID, ViewNumber, PostUser, PostDate) VALUES (112, 1, 101, N'pub Răng miệng 112', N'Tóm tắt 112', 0, 0, N'pubadmin', '2026-03-03');
INSERT INTO Product (ProductID, ProductTypeID, MemberID, Title, Introduce, ProductStatusID, ViewNumber, PostUser, PostDate) VALUES (113, 1, 101, N'pub Răng miệng 113', N'Tóm tắt 113', 0, 0, N'pubadmin', '2026-03-04');
INSERT INTO Product (ProductID, ProductTypeID, MemberID, Title, Introduce, ProductStatusID, ViewNumber, PostUser, PostDate) VALUES (114, 1, 101, N'pub Răng miệng 114', N'Tóm tắt 114', 0, 0, N'pubadmin', '2026-03-05');
INSERT INTO Product (ProductID, ProductTypeID, MemberID, Title, Introduce, ProductStatusID, ViewNumber, PostUser, PostDate) VALUES (115, 1, 101, N'pub Răng miệng 115', N'Tóm tắt 115', 0, 0, N'pubadmin', '2026-03-06');
INSERT INTO Product (ProductID, ProductTypeID, MemberID, Title, Introduce, ProductStatusID, ViewNumber, PostUser, PostDate) VALUES (116, 1, 101, N'pub Răng miệng 116', N'Tóm tắt 116', 0, 0, N'pubadmin', '2026-03-07');
INSERT INTO Product (ProductID, ProductTypeID, MemberID, Title, Introduce, ProductStatusID, ViewNumber, PostUser, PostDate) VALUES (117, 1, 101, N'pub Răng miệng 117', N'Tóm tắt 117', 0, 0, N'pubadmin', '2026-03-08');
INSERT INTO Product (ProductID, ProductTypeID, MemberID, Title, Introduce, ProductStatusID, ViewNumber, PostUser, PostDate) VALUES (118, 1, 101, N'pub Răng miệng 118', N'Tóm tắt 118', 0, 0, N'pubadmin', '2026-03-09');
INSERT INTO Product (ProductID, ProductTypeID, MemberID, Title, Introduce, ProductStatusID, ViewNumber, PostUser, PostDate) VALUES (119, 1, 101, N'pub Răng miệng 119', N'Tóm tắt 119', 0, 0, N'pubadmin', '2026-03-10');
INSERT INTO Product (ProductID, ProductTypeID, MemberID, Title, Introduce, ProductStatusID, ViewNumber, PostUser, PostDate) VALUES (120, 1, 101, N'pub Răng miệng 120', N'Tóm tắt 120', 0, 0, N'pubadmin', '2026-03-11');
INSERT INTO Product (ProductID, ProductTypeID, MemberID, Title, Introduce, ProductStatusID, ViewNumber, PostUser, PostDate) VALUES (130, 1, 101, N'pub Món ăn 130', N'Tóm tắt 130', 0, 0, N'pubadmin', '2026-03-01');
INSERT INTO Product (ProductID, ProductTypeID, MemberID, Title, Introduce, ProductStatusID, ViewNumber, PostUser, PostDate) VALUES (131, 1, 101, N'pub Món ăn 131', N'Tóm tắt 131', 0, 0, N'pubadmin', '2026-03-02');
INSERT INTO Product (ProductID, ProductTypeID, MemberID, Title, Introduce, ProductStatusID, ViewNumber, PostUser, PostDate) VALUES (132, 1, 101, N'pub Món ăn 132', N'Tóm tắt 132', 0, 0, N'pubadmin', '2026-03-03');
INSERT INTO Product (ProductID, ProductTypeID, MemberID, Title, Introduce, ProductStatusID, ViewNumber, PostUser, PostDate) VALUES (133, 1, 101, N'pub Món ăn 133', N'Tóm tắt 133', 0, 0, N'pubadmin', '2026-03-04');
INSERT INTO Product (ProductID, ProductTypeID, MemberID, Title, Introduce, ProductStatusID, ViewNumber, PostUser, PostDate) VALUES (134, 1, 101, N'pub Món ăn 134', N'Tóm tắt 134', 0, 0, N'pubadmin', '2026-03-05');
INSERT INTO Product (ProductID, ProductTypeID, MemberID, Title, Introduce, ProductStatusID, ViewNumber, PostUser, PostDate) VALUES (135, 1, 101, N'pub Món ăn 135', N'Tóm tắt 135', 0, 0, N'pubadmin', '2026-03-06');
INSERT INTO Product (ProductID, ProductTypeID, MemberID, Title, Introduce, ProductStatusID, ViewNumber, PostUser, PostDate) VALUES (136, 1, 101, N'pub Món ăn 136', N'Tóm tắt 136', 0, 0, N'pubadmin', '2026-03-07');
INSERT INTO Product (ProductID, ProductTypeID, MemberID, Title, Introduce, ProductStatusID, ViewNumber, PostUser, PostDate) VALUES (137, 1, 101, N'pub Món ăn 137', N'Tóm tắt 137', 0, 0, N'pubadmin', '2026-03-08');
INSERT INTO Product (ProductID, ProductTypeID, MemberID, Title, Introduce, ProductStatusID, ViewNumber, PostUser, PostDate) VALUES (138, 1, 101, N'pub Món ăn 138', N'Tóm tắt 138', 0, 0, N'pubadmin', '2026-03-09');
INSERT INTO Product (ProductID, ProductTypeID, MemberID, Title, Introduce, ProductStatusID, ViewNumber, PostUser, PostDate) VALUES (139, 1, 101, N'pub Món ăn 139', N'Tóm tắt 139', 0, 0, N'pubadmin', '2026-03-10');
INSERT INTO Product (ProductID, ProductTypeID, MemberID, Title, Introduce, ProductStatusID, ViewNumber, PostUser, PostDate) VALUES (140, 1, 101, N'pub Món ăn 140', N'Tóm tắt 140', 0, 0, N'pubadmin', '2026-03-11');
INSERT INTO Product (ProductID, ProductTypeID, MemberID, Title, Introduce, ProductStatusID, ViewNumber, PostUser, PostDate) VALUES (150, 2, 101, N'pub Album ngày hội', N'Ảnh ngày hội', 0, 0, N'pubadmin', '2026-02-10');
INSERT INTO Product (ProductID, ProductTypeID, MemberID, Title, Introduce, ProductStatusID, ViewNumber, PostUser, PostDate) VALUES (160, 3, 101, N'pub Clip văn nghệ', N'Văn nghệ cuối năm', 0, 0, N'pubadmin', '2026-02-11');
SET IDENTITY_INSERT Product OFF;
GO
INSERT INTO Article (ArticleID, ArticleTypeID, Description, Content, Photo) VALUES (100, 2, N'', N'<p>Nội dung bài 100</p>', N'');
INSERT INTO Article (ArticleID, ArticleTypeID, Description, Content, Photo) VALUES (101, 3, N'', N'<p>Nội dung bài 101</p>', N'');
INSERT INTO Article (ArticleID, ArticleTypeID, Description, Content, Photo) VALUES (102, 19, N'', N'<p>Nội dung bài 102</p>', N'');
INSERT INTO Article (ArticleID, ArticleTypeID, Description, Content, Photo) VALUES (103, 4, N'', N'<p>Nội dung bài 103</p>', N'');
INSERT INTO Article (ArticleID, ArticleTypeID, Description, Content, Photo) VALUES (104, 5, N'', N'<p>Nội dung bài 104</p>', N'');
INSERT INTO Article (ArticleID, ArticleTypeID, Description, Content, Photo) VALUES (110, 100, N'', N'<p>Nội dung bài 110</p>', N'');
INSERT INTO Article (ArticleID, ArticleTypeID, Description, Content, Photo) VALUES (111, 100, N'', N'<p>Nội dung bài 111</p>', N'');
INSERT INTO Article (ArticleID, ArticleTypeID, Description, Content, Photo) VALUES (112, 100, N'', N'<p>Nội dung bài 112</p>', N'');
INSERT INTO Article (ArticleID, ArticleTypeID, Description, Content, Photo) VALUES (113, 100, N'', N'<p>Nội dung bài 113</p>', N'');
INSERT INTO Article (ArticleID, ArticleTypeID, Description, Content, Photo) VALUES (114, 100, N'', N'<p>Nội dung bài 114</p>', N'');
INSERT INTO Article (ArticleID, ArticleTypeID, Description, Content, Photo) VALUES (115, 100, N'', N'<p>Nội dung bài 115</p>', N'');
INSERT INTO Article (ArticleID, ArticleTypeID, Description, Content, Photo) VALUES (116, 100, N'', N'<p>Nội dung bài 116</p>', N'');
INSERT INTO Article (ArticleID, ArticleTypeID, Description, Content, Photo) VALUES (117, 100, N'', N'<p>Nội dung bài 117</p>', N'');
INSERT INTO Article (ArticleID, ArticleTypeID, Description, Content, Photo) VALUES (118, 100, N'', N'<p>Nội dung bài 118</p>', N'');
INSERT INTO Article (ArticleID, ArticleTypeID, Description, Content, Photo) VALUES (119, 100, N'', N'<p>Nội dung bài 119</p>', N'');
INSERT INTO Article (ArticleID, ArticleTypeID, Description, Content, Photo) VALUES (120, 100, N'', N'<p>Nội dung bài 120</p>', N'');
INSERT INTO Article (ArticleID, ArticleTypeID, Description, Content, Photo) VALUES (130, 101, N'', N'<p>Nội dung bài 130</p>', N'');
INSERT INTO Article (ArticleID, ArticleTypeID, Description, Content, Photo) VALUES (131, 101, N'', N'<p>Nội dung bài 131</p>', N'');
INSERT INTO Article (ArticleID, ArticleTypeID, Description, Content, Photo) VALUES (132, 101, N'', N'<p>Nội dung bài 132</p>', N'');
INSERT INTO Article (ArticleID, ArticleTypeID, Description, Content, Photo) VALUES (133, 101, N'', N'<p>Nội dung bài 133</p>', N'');
INSERT INTO Article (ArticleID, ArticleTypeID, Description, Content, Photo) VALUES (134, 101, N'', N'<p>Nội dung bài 134</p>', N'');
INSERT INTO Article (ArticleID, ArticleTypeID, Description, Content, Photo) VALUES (135, 101, N'', N'<p>Nội dung bài 135</p>', N'');
INSERT INTO Article (ArticleID, ArticleTypeID, Description, Content, Photo) VALUES (136, 101, N'', N'<p>Nội dung bài 136</p>', N'');
INSERT INTO Article (ArticleID, ArticleTypeID, Description, Content, Photo) VALUES (137, 101, N'', N'<p>Nội dung bài 137</p>', N'');
INSERT INTO Article (ArticleID, ArticleTypeID, Description, Content, Photo) VALUES (138, 101, N'', N'<p>Nội dung bài 138</p>', N'');
INSERT INTO Article (ArticleID, ArticleTypeID, Description, Content, Photo) VALUES (139, 101, N'', N'<p>Nội dung bài 139</p>', N'');
INSERT INTO Article (ArticleID, ArticleTypeID, Description, Content, Photo) VALUES (140, 101, N'', N'<p>Nội dung bài 140</p>', N'');
INSERT INTO Album (AlbumID, AlbumPhoto) VALUES (150, N'pubcover.jpg');
INSERT INTO Video (VideoID, VideoURL) VALUES (160, N'pubclip0160');
SET IDENTITY_INSERT Image ON;
INSERT INTO Image (ImageID, AlbumID, ImageName) VALUES (100, 150, N'pubphoto1.jpg');
INSERT INTO Image (ImageID, AlbumID, ImageName) VALUES (101, 150, N'pubphoto2.jpg');
SET IDENTITY_INSERT Image OFF;
GO
SET IDENTITY_INSERT Product ON;
INSERT INTO Product (ProductID, ProductTypeID, MemberID, Title, Introduce, ProductStatusID, ViewNumber, PostUser, PostDate)
SELECT 1000 + t.n * 10 + u.n, 1, 101, N'pub Dinh dưỡng thêm', N'', 0, 0, N'pubadmin', '2026-01-01'
FROM (SELECT 0 AS n UNION ALL SELECT 1 UNION ALL SELECT 2 UNION ALL SELECT 3 UNION ALL SELECT 4 UNION ALL SELECT 5 UNION ALL SELECT 6 UNION ALL SELECT 7 UNION ALL SELECT 8 UNION ALL SELECT 9) t
CROSS JOIN (SELECT 0 AS n UNION ALL SELECT 1 UNION ALL SELECT 2 UNION ALL SELECT 3 UNION ALL SELECT 4 UNION ALL SELECT 5 UNION ALL SELECT 6 UNION ALL SELECT 7 UNION ALL SELECT 8 UNION ALL SELECT 9) u;
SET IDENTITY_INSERT Product OFF;
GO
INSERT INTO Article (ArticleID, ArticleTypeID, Description, Content, Photo) SELECT ProductID, 3, N'', N'', N'' FROM Product WHERE ProductID BETWEEN 1000 AND 1099;
INSERT INTO Comment (ProductID, MemberID, ContentComment) SELECT 1000, 101, N'pub bình luận thêm' FROM Product WHERE ProductID BETWEEN 1000 AND 1050;
GO
