-- Test rows for the teachers' and parents' pages (tests/MemberPagesTests.cs); every password is mem123.
-- Class 200: teacher 200 (memteacher), teacher 204 (memteacherp, profile test), kid 200 (boy) of parent 201 (memparent).
-- Class 201: teacher 202 (memteacher2), kid 201 of parent 203 (memparent2). 205 (memparentp) and 206 (memavatar): parents for the profile and avatar tests.
-- Kid 210 of parent 210 (memparentq) in class 201, for the test of a parent whose child leaves; wall 210 and health entry 210 of kid 200.
SET IDENTITY_INSERT Class ON;
INSERT INTO Class (ClassID, ClassCategoryID, ClassName, ClassPosition) VALUES (200, 1, N'mem Lớp Mầm 1', N'Phòng 1');
INSERT INTO Class (ClassID, ClassCategoryID, ClassName, ClassPosition) VALUES (201, 1, N'mem Lớp Mầm 2', N'Phòng 2');
SET IDENTITY_INSERT Class OFF;
GO
SET IDENTITY_INSERT Member ON;
INSERT INTO Member (MemberID, RoleID, MemberName, Pass, FullName, Sex, Birthday, Address, Email, Phone, Avatar, Career, ClassID, MemberVisible) VALUES (200, 3, N'memteacher', N'02-AC-4D-D1-E5-69-F3-8C-11-A5-56-FA-16-38-A3-3D-FF-52-1B-56-45-3A-13-77-10-EB-9A-87-07-62-D1-53', N'Cô Lan', 0, '1990-03-15', N'Hà Nội', N'lan@example.com', N'0901', N'', N'', 200, 1);
INSERT INTO Member (MemberID, RoleID, MemberName, Pass, FullName, Sex, Birthday, Address, Email, Phone, Avatar, Career, ClassID, MemberVisible) VALUES (201, 4, N'memparent', N'02-AC-4D-D1-E5-69-F3-8C-11-A5-56-FA-16-38-A3-3D-FF-52-1B-56-45-3A-13-77-10-EB-9A-87-07-62-D1-53', N'Anh Minh', 1, '1985-07-20', N'Hà Nội', N'minh@example.com', N'0902', N'', N'Kỹ sư', NULL, 1);
INSERT INTO Member (MemberID, RoleID, MemberName, Pass, FullName, Sex, Birthday, Address, Email, Phone, Avatar, Career, ClassID, MemberVisible) VALUES (202, 3, N'memteacher2', N'02-AC-4D-D1-E5-69-F3-8C-11-A5-56-FA-16-38-A3-3D-FF-52-1B-56-45-3A-13-77-10-EB-9A-87-07-62-D1-53', N'Cô Hoa', 0, '1991-01-02', N'', N'', N'', N'', N'', 201, 1);
INSERT INTO Member (MemberID, RoleID, MemberName, Pass, FullName, Sex, Birthday, Address, Email, Phone, Avatar, Career, ClassID, MemberVisible) VALUES (203, 4, N'memparent2', N'02-AC-4D-D1-E5-69-F3-8C-11-A5-56-FA-16-38-A3-3D-FF-52-1B-56-45-3A-13-77-10-EB-9A-87-07-62-D1-53', N'Chị Mai', 0, '1988-02-03', N'', N'', N'', N'', N'', NULL, 1);
INSERT INTO Member (MemberID, RoleID, MemberName, Pass, FullName, Sex, Birthday, Address, Email, Phone, Avatar, Career, ClassID, MemberVisible) VALUES (204, 3, N'memteacherp', N'02-AC-4D-D1-E5-69-F3-8C-11-A5-56-FA-16-38-A3-3D-FF-52-1B-56-45-3A-13-77-10-EB-9A-87-07-62-D1-53', N'Cô Thu', 0, '1992-04-05', N'', N'', N'', N'', N'', 200, 1);
INSERT INTO Member (MemberID, RoleID, MemberName, Pass, FullName, Sex, Birthday, Address, Email, Phone, Avatar, Career, ClassID, MemberVisible) VALUES (205, 4, N'memparentp', N'02-AC-4D-D1-E5-69-F3-8C-11-A5-56-FA-16-38-A3-3D-FF-52-1B-56-45-3A-13-77-10-EB-9A-87-07-62-D1-53', N'Anh Nam', 1, '1983-06-07', N'', N'', N'', N'', N'', NULL, 1);
INSERT INTO Member (MemberID, RoleID, MemberName, Pass, FullName, Sex, Birthday, Address, Email, Phone, Avatar, Career, ClassID, MemberVisible) VALUES (206, 4, N'memavatar', N'02-AC-4D-D1-E5-69-F3-8C-11-A5-56-FA-16-38-A3-3D-FF-52-1B-56-45-3A-13-77-10-EB-9A-87-07-62-D1-53', N'Chị Hạnh', 0, '1987-08-09', N'', N'', N'', N'', N'', NULL, 1);
INSERT INTO Member (MemberID, RoleID, MemberName, Pass, FullName, Sex, Birthday, Address, Email, Phone, Avatar, Career, ClassID, MemberVisible) VALUES (210, 4, N'memparentq', N'02-AC-4D-D1-E5-69-F3-8C-11-A5-56-FA-16-38-A3-3D-FF-52-1B-56-45-3A-13-77-10-EB-9A-87-07-62-D1-53', N'Anh Quang', 1, '1986-10-11', N'', N'', N'', N'', N'', NULL, 1);
SET IDENTITY_INSERT Member OFF;
GO
SET IDENTITY_INSERT Kid ON;
INSERT INTO Kid (KidID, ParentID, ClassID, KidFirstName, KidLastName, KidSex, KidBirthday, Mother, Father, KidAvatar, KidVisible) VALUES (200, 201, 200, N'Bin', N'Nguyễn Văn', 1, '2020-05-20', N'Trần Thị Mơ', N'Nguyễn Văn Minh', N'', 1);
INSERT INTO Kid (KidID, ParentID, ClassID, KidFirstName, KidLastName, KidSex, KidBirthday, Mother, Father, KidAvatar, KidVisible) VALUES (201, 203, 201, N'Na', N'Lê Thị', 0, '2020-09-01', N'Chị Mai', N'', N'', 1);
INSERT INTO Kid (KidID, ParentID, ClassID, KidFirstName, KidLastName, KidSex, KidBirthday, Mother, Father, KidAvatar, KidVisible) VALUES (210, 210, 201, N'Tí', N'Phạm Văn', 1, '2020-11-12', N'', N'Phạm Văn Quang', N'', 1);
SET IDENTITY_INSERT Kid OFF;
GO
SET IDENTITY_INSERT KidWall ON;
INSERT INTO KidWall (KidWallID, TeacherID, KidID, Content, IsRead) VALUES (200, 200, 200, N'mem wall seeded', 1);
INSERT INTO KidWall (KidWallID, TeacherID, KidID, Content, IsRead) VALUES (210, 200, 200, N'mem wall of Bin', 1);
SET IDENTITY_INSERT KidWall OFF;
GO
SET IDENTITY_INSERT KidHealInformation ON;
INSERT INTO KidHealInformation (KidInformationID, KidID, MemberID, KidWeight, WeightNotice, KidHeight, HeightNotice, Result) VALUES (200, 200, 200, 14, N'', 95, N'', N'mem heal seeded');
INSERT INTO KidHealInformation (KidInformationID, KidID, MemberID, KidWeight, WeightNotice, KidHeight, HeightNotice, Result) VALUES (210, 200, 200, 15, N'', 98, N'', N'mem heal of Bin');
SET IDENTITY_INSERT KidHealInformation OFF;
GO
SET IDENTITY_INSERT Notice ON;
INSERT INTO Notice (NoticeID, ClassID, TeacherID, NoticeContent) VALUES (200, 200, 200, N'<p>mem notice seeded by Lan</p>');
INSERT INTO Notice (NoticeID, ClassID, TeacherID, NoticeContent) VALUES (201, 200, 204, N'<p>mem notice seeded by Thu</p>');
SET IDENTITY_INSERT Notice OFF;
GO
SET IDENTITY_INSERT Conversation ON;
INSERT INTO Conversation (ConversationID, ClassID, Topic, ConversationVisable, OwnerID, IsReadOwner, IsReadClass) VALUES (200, 200, N'mem seeded question', 1, 201, 1, 1);
INSERT INTO Conversation (ConversationID, ClassID, Topic, ConversationVisable, OwnerID, IsReadOwner, IsReadClass) VALUES (201, 201, N'mem question of class 2', 1, 203, 1, 0);
SET IDENTITY_INSERT Conversation OFF;
GO
SET IDENTITY_INSERT Message ON;
INSERT INTO Message (MessageID, ConversationID, MemberIDSend, MessageContent) VALUES (200, 200, 201, N'mem seeded message');
SET IDENTITY_INSERT Message OFF;
GO
