-- Test rows for the administration of people and classes (tests/PeopleAdminTests.cs): ids 300-399,
-- login names start with ppl, every password is ppl123.
SET IDENTITY_INSERT Class ON;
INSERT INTO Class (ClassID, ClassCategoryID, ClassName, ClassPosition) VALUES (300, 1, N'pplLop A', N'Tầng 1');
INSERT INTO Class (ClassID, ClassCategoryID, ClassName, ClassPosition) VALUES (301, 2, N'pplLop B', N'Tầng 2');
INSERT INTO Class (ClassID, ClassCategoryID, ClassName, ClassPosition) VALUES (302, 3, N'pplLop C', N'Tầng 3');
SET IDENTITY_INSERT Class OFF;
GO
SET IDENTITY_INSERT Member ON;
INSERT INTO Member (MemberID, RoleID, MemberName, Pass, FullName, Sex, ClassID, MemberVisible) VALUES (300, 2, N'pplAdmin', N'E4-A6-FD-66-50-0D-6B-49-E4-7D-28-8A-D7-1A-68-0B-81-7F-58-27-96-02-4A-CD-96-F7-51-82-A4-9B-BF-85', N'Quản trị ppl', 1, NULL, 1);
INSERT INTO Member (MemberID, RoleID, MemberName, Pass, FullName, Sex, ClassID, MemberVisible) VALUES (301, 6, N'pplStaff', N'E4-A6-FD-66-50-0D-6B-49-E4-7D-28-8A-D7-1A-68-0B-81-7F-58-27-96-02-4A-CD-96-F7-51-82-A4-9B-BF-85', N'Nhân viên ppl', 0, NULL, 1);
INSERT INTO Member (MemberID, RoleID, MemberName, Pass, FullName, Sex, ClassID, MemberVisible) VALUES (302, 5, N'pplHeal', N'E4-A6-FD-66-50-0D-6B-49-E4-7D-28-8A-D7-1A-68-0B-81-7F-58-27-96-02-4A-CD-96-F7-51-82-A4-9B-BF-85', N'Y tá ppl', 0, NULL, 1);
INSERT INTO Member (MemberID, RoleID, MemberName, Pass, FullName, Sex, ClassID, MemberVisible) VALUES (303, 3, N'pplTeacher', N'E4-A6-FD-66-50-0D-6B-49-E4-7D-28-8A-D7-1A-68-0B-81-7F-58-27-96-02-4A-CD-96-F7-51-82-A4-9B-BF-85', N'Cô giáo ppl', 0, 300, 1);
INSERT INTO Member (MemberID, RoleID, MemberName, Pass, FullName, Sex, ClassID, MemberVisible) VALUES (304, 4, N'pplParent', N'E4-A6-FD-66-50-0D-6B-49-E4-7D-28-8A-D7-1A-68-0B-81-7F-58-27-96-02-4A-CD-96-F7-51-82-A4-9B-BF-85', N'Phụ huynh ppl', 1, NULL, 1);
INSERT INTO Member (MemberID, RoleID, MemberName, Pass, FullName, Sex, ClassID, MemberVisible) VALUES (305, 5, N'pplLock', N'E4-A6-FD-66-50-0D-6B-49-E4-7D-28-8A-D7-1A-68-0B-81-7F-58-27-96-02-4A-CD-96-F7-51-82-A4-9B-BF-85', N'Bị khóa ppl', 1, NULL, 1);
INSERT INTO Member (MemberID, RoleID, MemberName, Pass, FullName, Sex, ClassID, MemberVisible) VALUES (306, 6, N'pplReset', N'E4-A6-FD-66-50-0D-6B-49-E4-7D-28-8A-D7-1A-68-0B-81-7F-58-27-96-02-4A-CD-96-F7-51-82-A4-9B-BF-85', N'Quên mật khẩu ppl', 1, NULL, 1);
INSERT INTO Member (MemberID, RoleID, MemberName, Pass, FullName, Sex, ClassID, MemberVisible) VALUES (307, 6, N'pplRole', N'E4-A6-FD-66-50-0D-6B-49-E4-7D-28-8A-D7-1A-68-0B-81-7F-58-27-96-02-4A-CD-96-F7-51-82-A4-9B-BF-85', N'Đổi quyền ppl', 1, NULL, 1);
INSERT INTO Member (MemberID, RoleID, MemberName, Pass, FullName, Sex, ClassID, MemberVisible) VALUES (308, 7, N'pplSelf', N'E4-A6-FD-66-50-0D-6B-49-E4-7D-28-8A-D7-1A-68-0B-81-7F-58-27-96-02-4A-CD-96-F7-51-82-A4-9B-BF-85', N'Tự sửa ppl', 1, NULL, 1);
INSERT INTO Member (MemberID, RoleID, MemberName, Pass, FullName, Sex, ClassID, MemberVisible) VALUES (309, 3, N'pplHideMe', N'E4-A6-FD-66-50-0D-6B-49-E4-7D-28-8A-D7-1A-68-0B-81-7F-58-27-96-02-4A-CD-96-F7-51-82-A4-9B-BF-85', N'Cô ẩn ppl', 0, 301, 1);
INSERT INTO Member (MemberID, RoleID, MemberName, Pass, FullName, Sex, ClassID, MemberVisible) VALUES (310, 3, N'pplTeacherEdit', N'E4-A6-FD-66-50-0D-6B-49-E4-7D-28-8A-D7-1A-68-0B-81-7F-58-27-96-02-4A-CD-96-F7-51-82-A4-9B-BF-85', N'Cô sửa ppl', 0, 301, 1);
INSERT INTO Member (MemberID, RoleID, MemberName, Pass, FullName, Sex, ClassID, MemberVisible) VALUES (311, 4, N'pplParentEdit', N'E4-A6-FD-66-50-0D-6B-49-E4-7D-28-8A-D7-1A-68-0B-81-7F-58-27-96-02-4A-CD-96-F7-51-82-A4-9B-BF-85', N'Phụ huynh sửa ppl', 1, NULL, 1);
SET IDENTITY_INSERT Member OFF;
GO
SET IDENTITY_INSERT Kid ON;
INSERT INTO Kid (KidID, ParentID, ClassID, KidFirstName, KidLastName, KidSex, Mother, Father, KidAvatar, KidVisible) VALUES (300, 304, 300, N'An', N'pplBé', 1, N'', N'', N'', 1);
INSERT INTO Kid (KidID, ParentID, ClassID, KidFirstName, KidLastName, KidSex, Mother, Father, KidAvatar, KidVisible) VALUES (301, 304, NULL, N'Bình', N'pplBé', 1, N'', N'', N'', 1);
INSERT INTO Kid (KidID, ParentID, ClassID, KidFirstName, KidLastName, KidSex, Mother, Father, KidAvatar, KidVisible) VALUES (302, 304, 300, N'Cúc', N'pplBé', 0, N'', N'', N'', 1);
INSERT INTO Kid (KidID, ParentID, ClassID, KidFirstName, KidLastName, KidSex, Mother, Father, KidAvatar, KidVisible) VALUES (303, 304, 300, N'Dung', N'pplBé', 0, N'', N'', N'', 1);
INSERT INTO Kid (KidID, ParentID, ClassID, KidFirstName, KidLastName, KidSex, Mother, Father, KidAvatar, KidVisible) VALUES (304, 304, 301, N'Em', N'pplBé', 1, N'', N'', N'', 1);
INSERT INTO Kid (KidID, ParentID, ClassID, KidFirstName, KidLastName, KidSex, Mother, Father, KidAvatar, KidVisible) VALUES (305, 304, 301, N'Giang', N'pplBé', 0, N'', N'', N'', 1);
INSERT INTO Kid (KidID, ParentID, ClassID, KidFirstName, KidLastName, KidSex, Mother, Father, KidAvatar, KidVisible) VALUES (306, 304, 301, N'Hà', N'pplBé', 0, N'', N'', N'', 1);
SET IDENTITY_INSERT Kid OFF;
GO
SET IDENTITY_INSERT KidWall ON;
INSERT INTO KidWall (KidWallID, TeacherID, KidID, Content, IsRead) VALUES (300, 303, 302, N'pplGhi chú của bé Cúc', 0);
SET IDENTITY_INSERT KidWall OFF;
GO
SET IDENTITY_INSERT KidHealInformation ON;
INSERT INTO KidHealInformation (KidInformationID, KidID, MemberID, KidWeight, WeightNotice, KidHeight, HeightNotice, Result) VALUES (300, 303, 303, 15, N'', 95, N'', N'pplKhỏe');
SET IDENTITY_INSERT KidHealInformation OFF;
GO
SET IDENTITY_INSERT Notice ON;
INSERT INTO Notice (NoticeID, ClassID, TeacherID, NoticeContent) VALUES (300, 300, 303, N'<p>pplThông báo họp phụ huynh</p>');
SET IDENTITY_INSERT Notice OFF;
GO
SET IDENTITY_INSERT Contact ON;
INSERT INTO Contact (ContactID, FullName, Email, Phone, Content, IsAnswer) VALUES (300, N'pplKhách Một', N'mot@example.com', N'0900000300', N'pplCâu hỏi một', 0);
INSERT INTO Contact (ContactID, FullName, Email, Phone, Content, IsAnswer) VALUES (301, N'pplKhách Hai', N'hai@example.com', N'0900000301', N'pplCâu hỏi hai', 0);
SET IDENTITY_INSERT Contact OFF;
GO
