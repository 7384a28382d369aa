-- Test rows for the front page: a sub-category of Home (90) with eleven articles, and the introduction (type 1).
SET IDENTITY_INSERT ArticleType ON;
INSERT INTO ArticleType (ArticleTypeID, ArticleTypeName, Visible, Superior) VALUES (90, N'Hoạt động của bé', 1, 1);
SET IDENTITY_INSERT ArticleType OFF;
GO
SET IDENTITY_INSERT Product ON;
INSERT INTO Product (ProductID, ProductTypeID, MemberID, Title, Introduce, ProductStatusID, ViewNumber, PostUser, PostDate) VALUES (80, 1, 1, N'Hoạt động số 80', N'', 0, 0, N'admin', '2026-01-01');
INSERT INTO Product (ProductID, ProductTypeID, MemberID, Title, Introduce, ProductStatusID, ViewNumber, PostUser, PostDate) VALUES (81, 1, 1, N'Hoạt động số 81', N'', 0, 0, N'admin', '2026-01-02');
INSERT INTO Product (ProductID, ProductTypeID, MemberID, Title, Introduce, ProductStatusID, ViewNumber, PostUser, PostDate) VALUES (82, 1, 1, N'Hoạt động số 82', N'', 0, 0, N'admin', '2026-01-03');
INSERT INTO Product (ProductID, ProductTypeID, MemberID, Title, Introduce, ProductStatusID, ViewNumber, PostUser, PostDate) VALUES (83, 1, 1, N'Hoạt động số 83', N'', 0, 0, N'admin', '2026-01-04');
INSERT INTO Product (ProductID, ProductTypeID, MemberID, Title, Introduce, ProductStatusID, ViewNumber, PostUser, PostDate) VALUES (84, 1, 1, N'Hoạt động số 84', N'', 0, 0, N'admin', '2026-01-05');
INSERT INTO Product (ProductID, ProductTypeID, MemberID, Title, Introduce, ProductStatusID, ViewNumber, PostUser, PostDate) VALUES (85, 1, 1, N'Hoạt động số 85', N'', 0, 0, N'admin', '2026-01-06');
INSERT INTO Product (ProductID, ProductTypeID, MemberID, Title, Introduce, ProductStatusID, ViewNumber, PostUser, PostDate) VALUES (86, 1, 1, N'Hoạt động số 86', N'', 0, 0, N'admin', '2026-01-07');
INSERT INTO Product (ProductID, ProductTypeID, MemberID, Title, Introduce, ProductStatusID, ViewNumber, PostUser, PostDate) VALUES (87, 1, 1, N'Hoạt động số 87', N'', 0, 0, N'admin', '2026-01-08');
INSERT INTO Product (ProductID, ProductTypeID, MemberID, Title, Introduce, ProductStatusID, ViewNumber, PostUser, PostDate) VALUES (88, 1, 1, N'Hoạt động số 88', N'', 0, 0, N'admin', '2026-01-09');
INSERT INTO Product (ProductID, ProductTypeID, MemberID, Title, Introduce, ProductStatusID, ViewNumber, PostUser, PostDate) VALUES (89, 1, 1, N'Hoạt động số 89', N'', 0, 0, N'admin', '2026-01-10');
INSERT INTO Product (ProductID, ProductTypeID, MemberID, Title, Introduce, ProductStatusID, ViewNumber, PostUser, PostDate) VALUES (90, 1, 1, N'Hoạt động số 90', N'', 0, 0, N'admin', '2026-01-11');
INSERT INTO Product (ProductID, ProductTypeID, MemberID, Title, Introduce, ProductStatusID, ViewNumber, PostUser, PostDate) VALUES (99, 1, 1, N'Chào mừng các bé', N'', 0, 0, N'admin', '2026-01-28');
SET IDENTITY_INSERT Product OFF;
GO
INSERT INTO Article (ArticleID, ArticleTypeID, Description, Content, Photo) VALUES (80, 90, N'', N'<p>Nội dung 80</p>', N'');
INSERT INTO Article (ArticleID, ArticleTypeID, Description, Content, Photo) VALUES (81, 90, N'', N'<p>Nội dung 81</p>', N'');
INSERT INTO Article (ArticleID, ArticleTypeID, Description, Content, Photo) VALUES (82, 90, N'', N'<p>Nội dung 82</p>', N'');
INSERT INTO Article (ArticleID, ArticleTypeID, Description, Content, Photo) VALUES (83, 90, N'', N'<p>Nội dung 83</p>', N'');
INSERT INTO Article (ArticleID, ArticleTypeID, Description, Content, Photo) VALUES (84, 90, N'', N'<p>Nội dung 84</p>', N'');
INSERT INTO Article (ArticleID, ArticleTypeID, Description, Content, Photo) VALUES (85, 90, N'', N'<p>Nội dung 85</p>', N'');
INSERT INTO Article (ArticleID, ArticleTypeID, Description, Content, Photo) VALUES (86, 90, N'', N'<p>Nội dung 86</p>', N'');
INSERT INTO Article (ArticleID, ArticleTypeID, Description, Content, Photo) VALUES (87, 90, N'', N'<p>Nội dung 87</p>', N'');
INSERT INTO Article (ArticleID, ArticleTypeID, Description, Content, Photo) VALUES (88, 90, N'', N'<p>Nội dung 88</p>', N'');
INSERT INTO Article (ArticleID, ArticleTypeID, Description, Content, Photo) VALUES (89, 90, N'', N'<p>Nội dung 89</p>', N'');
INSERT INTO Article (ArticleID, ArticleTypeID, Description, Content, Photo) VALUES (90, 90, N'', N'<p>Nội dung 90</p>', N'');
INSERT INTO Article (ArticleID, ArticleTypeID, Description, Content, Photo) VALUES (99, 1, N'', N'<p>Trường của bé vui lắm</p>', N'');
GO
