-- ralvenia: the rows that the code hard-codes.
-- First administrator: MemberID 1, role 1, login admin / admin123. Pass holds
-- General.ComputeHash("admin123", SHA256): BitConverter.ToString of the SHA-256 of the UTF-8 text.
INSERT INTO MemberRole (RoleID, RoleName) VALUES (1, N'Quản trị hệ thống');
INSERT INTO MemberRole (RoleID, RoleName) VALUES (2, N'Quản trị viên');
INSERT INTO MemberRole (RoleID, RoleName) VALUES (3, N'Giáo viên');
INSERT INTO MemberRole (RoleID, RoleName) VALUES (4, N'Phụ huynh');
INSERT INTO MemberRole (RoleID, RoleName) VALUES (5, N'Quản lý nội dung');
INSERT INTO MemberRole (RoleID, RoleName) VALUES (6, N'Quản lý trường lớp');
INSERT INTO MemberRole (RoleID, RoleName) VALUES (7, N'Quản lý chung');
GO
INSERT INTO ProductType (ProductTypeID, ProductTypeName) VALUES (1, N'Bài viết');
INSERT INTO ProductType (ProductTypeID, ProductTypeName) VALUES (2, N'Album ảnh');
INSERT INTO ProductType (ProductTypeID, ProductTypeName) VALUES (3, N'Video clip');
GO
INSERT INTO ProductStatus (ProductStatusID, ProductStatusName) VALUES (0, N'Enable');
INSERT INTO ProductStatus (ProductStatusID, ProductStatusName) VALUES (1, N'Disable');
GO
SET IDENTITY_INSERT ArticleType ON;
INSERT INTO ArticleType (ArticleTypeID, ArticleTypeName, Visible, Superior) VALUES (1, N'Trang nhất', 1, 0);
INSERT INTO ArticleType (ArticleTypeID, ArticleTypeName, Visible, Superior) VALUES (2, N'Sức khỏe', 1, 0);
INSERT INTO ArticleType (ArticleTypeID, ArticleTypeName, Visible, Superior) VALUES (3, N'Dinh dưỡng', 1, 0);
INSERT INTO ArticleType (ArticleTypeID, ArticleTypeName, Visible, Superior) VALUES (4, N'Giảng dạy', 1, 0);
INSERT INTO ArticleType (ArticleTypeID, ArticleTypeName, Visible, Superior) VALUES (5, N'Tin tức tháng', 1, 0);
INSERT INTO ArticleType (ArticleTypeID, ArticleTypeName, Visible, Superior) VALUES (6, N'Giới thiệu', 1, 1);
INSERT INTO ArticleType (ArticleTypeID, ArticleTypeName, Visible, Superior) VALUES (11, N'Thực đơn', 1, 3);
INSERT INTO ArticleType (ArticleTypeID, ArticleTypeName, Visible, Superior) VALUES (18, N'Lịch sử hình thành', 1, 1);
INSERT INTO ArticleType (ArticleTypeID, ArticleTypeName, Visible, Superior) VALUES (19, N'Cơ sở vật chất', 1, 1);
INSERT INTO ArticleType (ArticleTypeID, ArticleTypeName, Visible, Superior) VALUES (20, N'Đội ngũ giáo viên', 1, 1);
SET IDENTITY_INSERT ArticleType OFF;
GO
INSERT INTO ClassCategory (ClassCategoryName) VALUES (N'Nhà trẻ');
INSERT INTO ClassCategory (ClassCategoryName) VALUES (N'Mầm');
INSERT INTO ClassCategory (ClassCategoryName) VALUES (N'Chồi');
INSERT INTO ClassCategory (ClassCategoryName) VALUES (N'Lá');
GO
INSERT INTO SchoolInformation (Name, Address, Phone, Fax, Email, Website)
VALUES (N'Trường Mầm non', N'Địa chỉ của trường (chưa cập nhật)', N'', N'', N'', N'');
GO
SET IDENTITY_INSERT Member ON;
INSERT INTO Member (MemberID, RoleID, MemberName, Pass, FullName, Sex, Avatar, MemberVisible)
VALUES (1, 1, N'admin', N'24-0B-E5-18-FA-BD-27-24-DD-B6-F0-4E-EB-1D-A5-96-74-48-D7-E8-31-C0-8C-8F-A8-22-80-9F-74-C7-20-A9', N'Quản trị hệ thống', 1, N'', 1);
SET IDENTITY_INSERT Member OFF;
GO
