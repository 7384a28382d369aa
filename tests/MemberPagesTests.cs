// The teachers' and parents' pages (issue 5), on the rows of tests/data/30-members.sql.
using System;
using System.Linq;
using Xunit;

namespace ralvenia.Tests
{
    /// <summary>
    /// The tests log in as seeded member accounts and check notices, form values, and what each
    /// member may see or change. Several tests write to kid 200's wall and health rows, so
    /// assertions look for specific texts rather than counts.
    /// </summary>
    public class MemberPagesTests
    {
        /// <summary>
        /// All these member accounts share one password. A second argument is needed only after a
        /// password change, such as mem456.
        /// </summary>
        static Browser As(string user, string password = "mem123") => Browser.LoggedIn(user, password);

        /// <summary>
        /// Field names end in the control id but carry a prefix, which is why selectors match them
        /// with name$=. Posts therefore ask the page for the full name.
        /// </summary>
        static string Name(Page page, string id) => page.Name(id);

        /// <summary>
        /// Returns "" when the page shows no span.notice, so Assert.Equal fails with a text diff
        /// instead of a null reference.
        /// </summary>
        static string Notice(Page page) => page.Doc.QuerySelector("span.notice")?.TextContent ?? "";

        // The row (li or tr) of a list that holds the text.
        static string Row(Page page, string selector, string text) =>
            page.Doc.QuerySelectorAll(selector).FirstOrDefault(e => e.TextContent.Contains(text))?.TextContent;

        [Fact]
        public void TeacherSavesHisProfileAndChangesHisPassword()
        {
            var teacher = As("memteacherp");
            var page = teacher.Get("module/TeacherProfile.aspx");
            // The form is prefilled from the member's row. The class box only needs to contain the
            // class name, since other text may surround it.
            Assert.Equal("memteacherp", page.Doc.QuerySelector("[name$='txtMemberName']").GetAttribute("value"));
            Assert.Contains("mem Lớp Mầm 1", page.Doc.QuerySelector("[name$='txtClass']").GetAttribute("value"));

            // One submit changes both the address and the password. Every profile save needs the
            // current password, as the refusal test shows.
            page = teacher.Submit(page, Name(page, "btnChangeProfile"), new[] {
                (Name(page, "txtAddress"), "Đà Nẵng"), (Name(page, "txtCurrentPassword"), "mem123"),
                (Name(page, "txtNewPassword"), "mem456"), (Name(page, "txtConfirmNewPassword"), "mem456") });
            Assert.Equal("Thông tin của bạn đã được cập nhật.", Notice(page));
            Assert.Equal("Đà Nẵng", page.Doc.QuerySelector("[name$='txtAddress']").GetAttribute("value"));
            // Only the first ten characters are compared, so anything after the dd/MM/yyyy date in
            // the box is ignored. The birthday is not posted and must survive the save unchanged.
            Assert.Equal("05/04/1992", page.Doc.QuerySelector("[name$='txtBirthday']").GetAttribute("value").Substring(0, 10));

            // A fresh login with the new password reaching the profile form shows the change was
            // stored.
            Assert.NotNull(As("memteacherp", "mem456").Get("module/TeacherProfile.aspx").Doc.QuerySelector("[name$='txtAddress']"));
        }

        [Fact]
        public void ParentSavesHisProfile()
        {
            var parent = As("memparentp");
            var page = parent.Get("module/ParentProfile.aspx");
            // Sex is posted as the select value "0". It is then read from the option marked
            // selected after a fresh GET, so the stored value is checked rather than the posted
            // form.
            page = parent.Submit(page, Name(page, "btnChangeProfile"), new[] {
                (Name(page, "txtCareer"), "Bác sĩ"), (Name(page, "ddlSex"), "0"), (Name(page, "txtCurrentPassword"), "mem123") });
            Assert.Equal("Thông tin của bạn đã được cập nhật.", Notice(page));

            page = parent.Get("module/ParentProfile.aspx");
            Assert.Equal("Bác sĩ", page.Doc.QuerySelector("[name$='txtCareer']").GetAttribute("value"));
            Assert.Equal("0", page.Doc.QuerySelector("[name$='ddlSex'] option[selected]").GetAttribute("value"));
        }

        [Fact]
        public void ProfileIsNotSavedWithoutTheRightCurrentPasswordOrAConfirmedNewOne()
        {
            var parent = As("memparentp");
            var page = parent.Get("module/ParentProfile.aspx");
            string address = Name(page, "txtAddress"), current = Name(page, "txtCurrentPassword");

            // Three refusals are sent from one loaded page, in order: wrong current password,
            // empty current password, and new passwords that differ. Each one also posts a new
            // address.
            var refused = parent.Submit(page, Name(page, "btnChangeProfile"), new[] { (address, "mem nowhere"), (current, "wrong") });
            Assert.Equal("Cột mật khẩu hiện tại không chính xác.", Notice(refused));
            refused = parent.Submit(page, Name(page, "btnChangeProfile"), new[] { (address, "mem nowhere"), (current, "") });
            Assert.Equal("Phải nhập mật khẩu hiện tại để cập nhật thông tin.", Notice(refused));
            refused = parent.Submit(page, Name(page, "btnChangeProfile"), new[] {
                (address, "mem nowhere"), (current, "mem123"), (Name(page, "txtNewPassword"), "abcd"), (Name(page, "txtConfirmNewPassword"), "abce") });
            Assert.Equal("Mật khẩu mới và Xác nhận mật khẩu không giống nhau.", Notice(refused));

            // After the refusals, the stored address is still not the posted one, and the old
            // password still logs in.
            Assert.NotEqual("mem nowhere", parent.Get("module/ParentProfile.aspx").Doc.QuerySelector("[name$='txtAddress']").GetAttribute("value"));
            Assert.NotNull(As("memparentp").Get("module/ParentProfile.aspx").Doc.QuerySelector("[name$='txtAddress']"));
        }

        /// <summary>
        /// Image bytes for the avatar tests. The accepted upload names them .png and the refused
        /// one .txt, so only the name differs.
        /// </summary>
        static readonly byte[] Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAIAAAACCAIAAAD91JpzAAAAEUlEQVR4nGP4z8AARAxg8j8AG/ID/fPnS7EAAAAASUVORK5CYII=");

        [Fact]
        public void MemberUploadsANewAvatarOf128Pixels()
        {
            var member = As("memavatar");
            var page = member.Get("module/ChangeAvatar.aspx");
            page = member.Submit(page, Name(page, "btnChangeAvatar"), files: new[] { (Name(page, "fulAvatar"), "me.png", Png) });
            Assert.Equal("/module/ChangeAvatar.aspx", page.Url.AbsolutePath);

            string src = page.Doc.QuerySelector("img[id$='imgMember']").GetAttribute("src");
            // The new image address must match the member's file pattern under teacher_parents.
            // The login box must show the same file name.
            Assert.Matches(@"/teacher_parents/chi-hanh-206-\d+\.png$", src);
            Assert.EndsWith(src.Split('/').Last(), page.Doc.QuerySelector("#loginform img").GetAttribute("src"));
            byte[] stored = new System.Net.Http.HttpClient().GetByteArrayAsync(new Uri(page.Url, src)).GetAwaiter().GetResult();
            // In a PNG file, bytes 16 to 23 hold width and height as big-endian 32-bit integers.
            // This check therefore requires the stored image to be 128 by 128 pixels.
            Assert.Equal(new byte[] { 0, 0, 0, 128, 0, 0, 0, 128 }, stored.Skip(16).Take(8).ToArray());
        }

        [Fact]
        public void AvatarOfAnotherFileTypeIsRefused()
        {
            var member = As("memavatar");
            var page = member.Get("module/ChangeAvatar.aspx");
            string before = page.Doc.QuerySelector("img[id$='imgMember']").GetAttribute("src");
            // The same bytes as the accepted upload, named .txt, are refused because of the file
            // type the name gives.
            page = member.Submit(page, Name(page, "btnChangeAvatar"), files: new[] { (Name(page, "fulAvatar"), "me.txt", Png) });
            Assert.StartsWith("Hình của bạn không thể upload được.", Notice(page));
            // The avatar source read before the attempt must be unchanged on a fresh GET.
            Assert.Equal(before, member.Get("module/ChangeAvatar.aspx").Doc.QuerySelector("img[id$='imgMember']").GetAttribute("src"));
        }

        [Fact]
        public void MemberSeesAnotherMembersProfile()
        {
            // Any logged-in member may open another member's profile by MemberID. An anonymous
            // browser gets the must-log-in text instead.
            var page = As("memteacher").Get("module/ProfileInfo.aspx?MemberID=201");
            Assert.Contains("Anh Minh", page.Text);
            Assert.Contains("Kỹ sư", page.Text);
            Assert.Contains("Bạn phải đăng nhập", new Browser().Get("module/ProfileInfo.aspx?MemberID=201").Text);
        }

        [Fact]
        public void TeacherListsTheChildrenOfHisClass()
        {
            var page = As("memteacher").Get("module/Child_List.aspx");
            // Kid 200 is in this teacher's class and links to its details and its wall. Kid 201
            // must not be listed.
            Assert.Contains("Nguyễn Văn Bin", page.Doc.QuerySelector(".kid-list a[href='KidDetails.aspx?KidID=200']").TextContent);
            Assert.NotNull(page.Doc.QuerySelector(".kid-list a[href='KidWallView.aspx?KidID=200']"));
            Assert.Null(page.Doc.QuerySelector(".kid-list a[href='KidDetails.aspx?KidID=201']"));
        }

        [Fact]
        public void ParentListsHisChildren()
        {
            var page = As("memparent").Get("module/ParentKidList.aspx");
            Assert.Contains("Nguyễn Văn Bin", page.Doc.QuerySelector(".kid-list a[href='KidDetails.aspx?KidID=200']").TextContent);
            // Exactly one list item is shown, the parent's only child here.
            Assert.Single(page.Doc.QuerySelectorAll(".kid-list li"));
        }

        [Fact]
        public void KidDetailsShowTheChildsSex()
        {
            // Both the class teacher and the parent may open kid 200. Sex is shown as a word, not
            // a code.
            foreach (var user in new[] { "memteacher", "memparent" })
            {
                var page = As(user).Get("module/KidDetails.aspx?KidID=200");
                Assert.Equal("Nam", page.Doc.QuerySelector("span[id$='lblSex']").TextContent);
                Assert.Equal("Nguyễn Văn Bin", page.Doc.QuerySelector("span[id$='lblFullName']").TextContent);
            }
        }

        [Fact]
        public void ChildOfAnotherClassOrParentIsNotShown()
        {
            // Neither account is tied to kid 200. All three kid pages must show the not-found text
            // and no part of the child's name.
            foreach (var user in new[] { "memteacher2", "memparent2" })
            {
                var browser = As(user);
                foreach (var url in new[] { "module/KidDetails.aspx?KidID=200", "module/KidWallView.aspx?KidID=200", "module/KidHealInfoView.aspx?KidID=200" })
                {
                    var page = browser.Get(url);
                    Assert.Contains("Không tìm thấy thông tin của bé.", page.Text);
                    Assert.DoesNotContain("Bin", page.Text);
                }
            }
            // Each list page admits one role. A parent opening the class list, or a teacher
            // opening the parent's kid list, is sent to Home.
            Assert.Equal("/module/Home.aspx", As("memparent").Get("module/Child_List.aspx").Url.AbsolutePath);
            Assert.Equal("/module/Home.aspx", As("memteacher").Get("module/ParentKidList.aspx").Url.AbsolutePath);
        }

        [Fact]
        public void ChildOfAnotherClassIsNotWrittenToAndNoOneElsesEntryIsDeleted()
        {
            var teacher2 = As("memteacher2");
            // Bare delete posts naming entry 210 are sent by a teacher with no right to kid 200,
            // and also against kid 201's pages. Kid 200's seeded entries must survive all of them.
            teacher2.PostForm("module/KidHealInfoView.aspx?KidID=200", ("hidKidInformationID", "210"));
            teacher2.PostForm("module/KidHealInfoView.aspx?KidID=201", ("hidKidInformationID", "210"));
            teacher2.PostForm("module/KidWallView.aspx?KidID=201", ("hidWallIDDelete", "210"));

            // His own kid's forms, posted to the page of kid 200.
            var heal = teacher2.Get("module/KidHealInfoView.aspx?KidID=201");
            // Rewriting each form's action sends a genuine form for kid 201 to kid 200's URL. The
            // page must check the kid in the URL against the teacher rather than trust a form it
            // rendered.
            foreach (var form in heal.Doc.Forms) form.Action = "KidHealInfoView.aspx?KidID=200";
            teacher2.Submit(heal, Name(heal, "btnSave"), new[] { (Name(heal, "txtResult"), "mem heal by Hoa") });
            var wall = teacher2.Get("module/KidWallView.aspx?KidID=201");
            foreach (var form in wall.Doc.Forms) form.Action = "KidWallView.aspx?KidID=200";
            teacher2.Submit(wall, Name(wall, "btnWallSend"), new[] { (Name(wall, "txtWall"), "mem wall by Hoa") });

            var teacher = As("memteacher");
            // Read back as kid 200's own teacher: the seeded texts remain, and neither text sent
            // through the redirected forms appears.
            string healText = teacher.Get("module/KidHealInfoView.aspx?KidID=200").Text, wallText = teacher.Get("module/KidWallView.aspx?KidID=200").Text;
            Assert.Contains("mem heal of Bin", healText);
            Assert.DoesNotContain("mem heal by Hoa", healText);
            Assert.Contains("mem wall of Bin", wallText);
            Assert.DoesNotContain("mem wall by Hoa", wallText);
        }

        [Fact]
        public void WallPostIsUnreadForTheParentUntilHeOpensTheWall()
        {
            var teacher = As("memteacher");
            var wall = teacher.Get("module/KidWallView.aspx?KidID=200");
            // The teacher's post must show on the wall in the response at once.
            wall = teacher.Submit(wall, Name(wall, "btnWallSend"), new[] { (Name(wall, "txtWall"), "mem wall: Bin ăn ngoan") });
            Assert.Contains("mem wall: Bin ăn ngoan", wall.Doc.QuerySelector(".wall").TextContent);

            var parent = As("memparent");
            // The parent's kid list marks one new post until the parent opens that kid's wall.
            // After that, the marker is gone.
            Assert.Contains("(1 mới)", parent.Get("module/ParentKidList.aspx").Text);
            var read = parent.Get("module/KidWallView.aspx?KidID=200");
            Assert.Contains("mem wall: Bin ăn ngoan", read.Text);
            // The parent gets no hidWallIDDelete field, so no delete control is offered.
            Assert.Null(read.Doc.QuerySelector("input[name='hidWallIDDelete']"));
            Assert.DoesNotContain("mới)", parent.Get("module/ParentKidList.aspx").Text);
        }

        [Fact]
        public void TeacherDeletesAWallPost()
        {
            var teacher = As("memteacher");
            Assert.Contains("mem wall seeded", teacher.Get("module/KidWallView.aspx?KidID=200").Text);
            // Deleting is a bare post of hidWallIDDelete carrying the seeded post's id, 200.
            var page = teacher.PostForm("module/KidWallView.aspx?KidID=200", ("hidWallIDDelete", "200"));
            Assert.DoesNotContain("mem wall seeded", page.Text);
        }

        [Fact]
        public void TeacherAddsAndDeletesAHealthEntry()
        {
            var teacher = As("memteacher");
            var page = teacher.Get("module/KidHealInfoView.aspx?KidID=200");
            page = teacher.Submit(page, Name(page, "btnSave"), new[] {
                (Name(page, "txtKidWeight"), "16"), (Name(page, "txtKidHeight"), "101"), (Name(page, "txtResult"), "mem heal added") });
            // The new row is found by its text and must also show the height. It carries the
            // hidden id used for deleting below.
            var row = page.Doc.QuerySelectorAll("table.heal tr").First(r => r.TextContent.Contains("mem heal added"));
            Assert.Contains("101", row.TextContent);
            var parent = As("memparent").Get("module/KidHealInfoView.aspx?KidID=200");
            Assert.Contains("mem heal added", parent.Text);
            // The parent can read the entry but gets no save button.
            Assert.Null(parent.Doc.QuerySelector("[name$='btnSave']"));

            string id = row.QuerySelector("input[name='hidKidInformationID']").GetAttribute("value");
            // Deleting by hidKidInformationID removes only the new row, while the seeded entry of
            // the same kid stays.
            page = teacher.PostForm("module/KidHealInfoView.aspx?KidID=200", ("hidKidInformationID", id));
            Assert.DoesNotContain("mem heal added", page.Text);
            Assert.Contains("mem heal seeded", page.Text);
        }

        [Fact]
        public void NoticePostedByTheTeacherReachesTheParent()
        {
            var teacher = As("memteacher");
            var page = teacher.Get("module/TeacherWarning.aspx");
            // The notice is posted as HTML from the editor field. The b element must survive as
            // markup, not be escaped into text.
            page = teacher.Submit(page, Name(page, "btnWarningSend"), new[] { (Name(page, "ckeWarning"), "<p>mem notice: <b>họp phụ huynh</b> thứ bảy</p>") });
            Assert.Equal("/module/TeacherWarning.aspx", page.Url.AbsolutePath);
            Assert.NotNull(page.Doc.QuerySelector(".notice-content b"));

            var parent = As("memparent").Get("module/ParentWarning.aspx");
            // The parent of a child in the class sees the bold text as an element. A parent
            // outside that class sees none of it.
            Assert.Equal("họp phụ huynh", parent.Doc.QuerySelectorAll(".notice-content b").Single(b => b.TextContent == "họp phụ huynh").TextContent);
            Assert.DoesNotContain("họp phụ huynh", As("memparent2").Get("module/ParentWarning.aspx").Text);
        }

        [Fact]
        public void TeacherDeletesOnlyHisOwnNoticeAndAShortOneIsRefused()
        {
            var teacher = As("memteacher");
            var page = teacher.Get("module/TeacherWarning.aspx");
            // No delete link is offered for notice 201, which is another teacher's. A notice of
            // only a few characters is refused with the ten-character message.
            Assert.Null(page.Doc.QuerySelector("a[href='TeacherWarning.aspx?NoticeIDDelete=201']"));
            var refused = teacher.Submit(page, Name(page, "btnWarningSend"), new[] { (Name(page, "ckeWarning"), "<p>ngắn</p>") });
            Assert.Contains("Nội dung thông báo phải nhiều hơn 10 ký tự.", refused.Html);

            // Requesting deletion of notice 201 anyway leaves it in place. Deleting this teacher's
            // own notice 200 removes it, and the refused short notice was never stored.
            page = teacher.Get("module/TeacherWarning.aspx?NoticeIDDelete=201");
            Assert.Contains("mem notice seeded by Thu", page.Text);
            page = teacher.Get("module/TeacherWarning.aspx?NoticeIDDelete=200");
            Assert.DoesNotContain("mem notice seeded by Lan", page.Text);
            Assert.DoesNotContain("ngắn", page.Text);
        }

        [Fact]
        public void QuestionIsAskedReadAndAnsweredOnBothSides()
        {
            var parent = As("memparent");
            var page = parent.Get("module/ParentConversation.aspx");
            // The question is addressed to class 200 through ddlClass. Its details link is taken
            // from the list and reused by both sides.
            page = parent.Submit(page, Name(page, "btnConversationSend"), new[] { (Name(page, "ddlClass"), "200"), (Name(page, "txtConversation"), "mem hỏi: Bin ngủ trưa?") });
            string link = page.Doc.QuerySelectorAll(".conversation-list a").First(a => a.TextContent == "mem hỏi: Bin ngủ trưa?").GetAttribute("href");
            Assert.StartsWith("ConversationDetails.aspx?ConversationID=", link);

            var teacher = As("memteacher");
            // The teacher's row stays marked unread until the details page is opened, and then the
            // marker is gone.
            Assert.Contains("(chưa đọc)", Row(teacher.Get("module/TeacherConversation.aspx"), ".conversation-list tr", "mem hỏi: Bin ngủ trưa?"));
            var details = teacher.Get("module/" + link);
            Assert.Contains("mem hỏi: Bin ngủ trưa?", details.Doc.QuerySelector(".conversation h3").TextContent);
            Assert.DoesNotContain("(chưa đọc)", Row(teacher.Get("module/TeacherConversation.aspx"), ".conversation-list tr", "mem hỏi: Bin ngủ trưa?"));

            // The reply shows at once and marks the parent's row as having a new answer, until the
            // parent opens the details.
            details = teacher.Submit(details, Name(details, "btnMessageSend"), new[] { (Name(details, "txtMessage"), "mem đáp: Bin ngủ ngoan") });
            Assert.Contains("mem đáp: Bin ngủ ngoan", details.Doc.QuerySelector(".message-list").TextContent);

            Assert.Contains("(có trả lời mới)", Row(parent.Get("module/ParentConversation.aspx"), ".conversation-list tr", "mem hỏi: Bin ngủ trưa?"));
            Assert.Contains("mem đáp: Bin ngủ ngoan", parent.Get("module/" + link).Doc.QuerySelector(".message-list").TextContent);
            Assert.DoesNotContain("(có trả lời mới)", Row(parent.Get("module/ParentConversation.aspx"), ".conversation-list tr", "mem hỏi: Bin ngủ trưa?"));
        }

        [Fact]
        public void ParentWhoseChildHasLeftAsksNoQuestion()
        {
            var parent = As("memparentq");
            var page = parent.Get("module/ParentConversation.aspx");
            // Posting hidKidVisible=true hides kid 210, as the kid-list test in the admin tests
            // shows. This happens after the parent's form was loaded, so the send itself must be
            // refused, and the class teacher sees nothing.
            Browser.LoggedIn("admin", "admin123").PostForm("backend/KidList.aspx", ("hidKidID", "210"), ("hidKidVisible", "true"));
            parent.Submit(page, Name(page, "btnConversationSend"), new[] { (Name(page, "txtConversation"), "mem hỏi của Quang") });
            Assert.DoesNotContain("mem hỏi của Quang", As("memteacher2").Get("module/TeacherConversation.aspx").Text);
        }

        [Fact]
        public void OnlyTheWriterEditsHisMessage()
        {
            var parent = As("memparent");
            var page = parent.Get("module/ConversationDetails.aspx?ConversationID=200");
            // Only the writer sees an edit field for message 200. Posting hidMessageID with
            // txtNewMessage replaces its text.
            Assert.NotNull(page.Doc.QuerySelector(".message-list input[name='hidMessageID'][value='200']"));
            page = parent.PostForm("module/ConversationDetails.aspx?ConversationID=200", ("hidMessageID", "200"), ("txtNewMessage", "mem edited by Minh"));
            Assert.Contains("mem edited by Minh", page.Doc.QuerySelector(".message-content").TextContent);

            var teacher = As("memteacher");
            Assert.Null(teacher.Get("module/ConversationDetails.aspx?ConversationID=200").Doc.QuerySelector("input[name='hidMessageID']"));
            // The teacher gets no edit field. A hand-made post with the same fields must leave the
            // parent's text in place.
            page = teacher.PostForm("module/ConversationDetails.aspx?ConversationID=200", ("hidMessageID", "200"), ("txtNewMessage", "mem changed by Lan"));
            Assert.Contains("mem edited by Minh", page.Doc.QuerySelector(".message-content").TextContent);
        }

        [Fact]
        public void QuestionOfAnotherClassOrParentIsNotOpened()
        {
            // Conversation 201 belongs to neither this teacher's class nor this parent, and
            // conversation 200 does not belong to parent2. Each is sent to Home, while teacher2
            // stays on conversation 201's details page.
            Assert.Equal("/module/Home.aspx", As("memteacher").Get("module/ConversationDetails.aspx?ConversationID=201").Url.AbsolutePath);
            Assert.Equal("/module/Home.aspx", As("memparent").Get("module/ConversationDetails.aspx?ConversationID=201").Url.AbsolutePath);
            Assert.Equal("/module/Home.aspx", As("memparent2").Get("module/ConversationDetails.aspx?ConversationID=200").Url.AbsolutePath);
            Assert.Equal("/module/ConversationDetails.aspx", As("memteacher2").Get("module/ConversationDetails.aspx?ConversationID=201").Url.AbsolutePath);
        }
    }
}
