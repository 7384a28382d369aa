// The administration of people and classes (issue 6), driven as a browser does.
// Rows in tests/data/40-people.sql: members, classes, kids 300-399, every password ppl123.
using System;
using System.Linq;
using System.Net;
using Xunit;

namespace ralvenia.Tests
{
    /// <summary>
    /// The tests log in as seeded staff, teacher and parent accounts and post forms as the pages
    /// do. They check messages, list contents, and who can still log in afterwards. Trailing
    /// comments give the role number of some accounts.
    /// </summary>
    public class PeopleAdminTests
    {
        /// <summary>
        /// Password shared by all seeded accounts here.
        /// </summary>
        static Browser As(string user, string password = "ppl123") => Browser.LoggedIn(user, password);

        static string N(Page page, string id) => page.Name(id);

        /// <summary>
        /// Looks up the button's and every field's full name on the given page, so tests can name
        /// controls by short id.
        /// </summary>
        static Page Click(Browser browser, Page page, string button, params (string Id, string Value)[] fields) =>
            browser.Submit(page, N(page, button), fields.Select(f => (N(page, f.Id), f.Value)).ToArray());

        /// <summary>
        /// Home as seen right after a fresh login of that user.
        /// </summary>
        static Page HomeAfterLogIn(string user, string password) => As(user, password).Get("module/Home.aspx");

        /// <summary>
        /// A login counts as successful when Home no longer shows the password box. A failed login
        /// also lands on Home, so both outcomes give a page to inspect.
        /// </summary>
        static bool LogsIn(string user, string password) =>
            HomeAfterLogIn(user, password).Doc.QuerySelector("#loginform input[name='txtPassword']") == null;

        [Fact]
        public void StaffMemberEditsHisOwnDetailsAndPasswordThenLogsOut()
        {
            var browser = As("pplSelf");
            var page = browser.Get("backend/AdminPage.aspx");
            Assert.Equal("pplSelf", page.Doc.QuerySelector($"[name='{N(page, "txtMemberName")}']").GetAttribute("value"));

            // Saves name and password together. The new password is proved by a separate fresh
            // login, while this browser keeps its own session until the logout below.
            var saved = Click(browser, page, "btnEdit", ("txtFullname", "Tự sửa ppl mới"), ("txtCurrentPassword", "ppl123"),
                ("txtNewPassword", "ppl456"), ("txtConfirmNewPassword", "ppl456"));
            Assert.Contains("Thông tin của bạn đã được cập nhật.", saved.Text);
            Assert.True(LogsIn("pplSelf", "ppl456"));

            // Process=Logout ends on Home, and a later AdminPage request is sent to Home as well,
            // so the session no longer holds the login.
            Assert.Equal("/module/Home.aspx", browser.Get("backend/AdminPage.aspx?Process=Logout").Url.AbsolutePath);
            Assert.Equal("/module/Home.aspx", browser.Get("backend/AdminPage.aspx").Url.AbsolutePath);
        }

        [Fact]
        public void ProfileSaveNeedsTheRightCurrentPassword()
        {
            var browser = As("pplStaff");
            var page = browser.Get("backend/AdminPage.aspx");
            // The same loaded page is submitted twice: once with no current password, which gives
            // the must-enter text, and once with a wrong one, which gives the not-correct text.
            Assert.Contains("Phải nhập mật khẩu hiện tại để cập nhật thông tin.", Click(browser, page, "btnEdit").Text);
            Assert.Contains("Cột mật khẩu hiện tại không chính xác.",
                Click(browser, page, "btnEdit", ("txtCurrentPassword", "wrong")).Text);
        }

        [Fact]
        public void AdministratorCreatesAStaffMemberWhoLogsInWithTheDefaultPassword()
        {
            var browser = As("pplAdmin");
            var page = browser.Get("backend/AdminCreate.aspx");
            // A role-2 administrator may hand out roles 5, 6 and 7 only.
            Assert.Equal(new[] { "5", "6", "7" }, page.Doc.QuerySelectorAll("select[name$='ddlRoleName'] option").Select(o => o.GetAttribute("value")));

            // Role 6 is one of the offered roles. The new account gets the default password, which
            // the login below uses.
            var created = Click(browser, page, "btnCreate", ("txtMemberName", "pplNewStaff"), ("txtFullname", "Nhân viên mới ppl"), ("ddlRoleName", "6"));
            Assert.Contains("Admin mới đã được tạo.", created.Text);

            var staff = As("pplNewStaff", "ralvenia");
            // Staying on ClassList shows that role 6 opens the people and classes pages.
            Assert.Equal("/backend/ClassList.aspx", staff.Get("backend/ClassList.aspx").Url.AbsolutePath);
        }

        [Fact]
        public void LockedAdministratorCannotLogInAndAppearsAmongTheLocked()
        {
            var browser = As("pplAdmin");
            // Posting hidAdminVisible=true for account 305 locks it: the default list drops it and
            // its login fails.
            var list = browser.PostForm("backend/AdminList.aspx", ("hidAdminID", "305"), ("hidAdminVisible", "true"));
            Assert.DoesNotContain("pplLock", list.Text);
            Assert.False(LogsIn("pplLock", "ppl123"));

            // The status dropdown's own name and an empty argument are passed along with the value
            // "0", which lists locked accounts. The locked row's visibility field then reads
            // "false".
            var locked = browser.PostBack(list, N(list, "ddlShowStatus"), "", new[] { (N(list, "ddlShowStatus"), "0") });
            var row = locked.Doc.QuerySelectorAll("tr").Single(tr => tr.TextContent.Contains("pplLock"));
            Assert.Equal("false", row.QuerySelector("input[name='hidAdminVisible']").GetAttribute("value"));
        }

        [Fact]
        public void AdministratorChangesARoleAndResetsAPassword()
        {
            var browser = As("pplAdmin");
            // Account 307 is moved to role 5 by a plain post. The next line shows role 5 is then
            // sent away from ClassList.
            browser.PostForm("backend/AdminList.aspx", ("hidAdminID", "307"), ("hidAdminPermission", "5"));
            // Role 5 no longer opens the pages of people and classes.
            Assert.Equal("/module/Home.aspx", As("pplRole").Get("backend/ClassList.aspx").Url.AbsolutePath);

            // A link (GET) changes nothing: the list's forms post.
            browser.Get("backend/AdminList.aspx?hidAdminResetPass=306");
            // The GET above must not have reset account 306, so the default password still fails.
            // Only the POST after it resets the password.
            Assert.False(LogsIn("pplReset", "ralvenia"));
            browser.PostForm("backend/AdminList.aspx", ("hidAdminResetPass", "306"));
            Assert.True(LogsIn("pplReset", "ralvenia"));
        }

        [Fact]
        public void TeacherCreatedWithAClassLogsInAsATeacher()
        {
            var browser = As("pplStaff");
            var page = browser.Get("backend/TeacherCreate.aspx");
            // Class 301 is given to the new teacher, and the teacher list row must name that
            // class.
            var created = Click(browser, page, "btnTeachertCreate", ("txtMemberName", "pplNewTeacher"), ("txtFullname", "Cô mới ppl"), ("ddlTeacherClass", "301"));
            Assert.Contains("Thông tin của giáo viên mới đã được nhập vào hệ thống", created.Text);

            var teacher = HomeAfterLogIn("pplNewTeacher", "ralvenia");
            // A teacher's Home shows the class kid-list link, which shows the account got the
            // teacher role.
            Assert.NotNull(teacher.Doc.QuerySelector("#loginform a[href='Child_List.aspx']"));
            Assert.Contains("pplLop B", As("pplStaff").Get("backend/TeacherList.aspx").Doc.QuerySelectorAll("tr")
                .Single(r => r.TextContent.Contains("Cô mới ppl")).TextContent);
        }

        [Fact]
        public void TeacherListHidesATeacherAndShowsHimAmongTheHidden()
        {
            var browser = As("pplStaff");
            // This uses the same pattern as the admin list: "true" hides teacher 309, and the
            // dropdown value "0" lists the hidden teachers.
            var list = browser.PostForm("backend/TeacherList.aspx", ("hidTeacherID", "309"), ("hidTeacherVisible", "true"));
            Assert.DoesNotContain("Cô ẩn ppl", list.Text);
            var hidden = browser.PostBack(list, N(list, "ddlShowTeacher"), "", new[] { (N(list, "ddlShowTeacher"), "0") });
            Assert.Contains("Cô ẩn ppl", hidden.Text);
        }

        [Fact]
        public void TeacherEditSavesAndResetsThePassword()
        {
            var browser = As("pplStaff");
            // Both the edit and the reset start from a freshly loaded form carrying the teacher id
            // and the list to return to.
            var page = browser.Get("backend/TeacherEdit.aspx?hidTeacherID=310&hidNamePage=TeacherList");
            var saved = Click(browser, page, "btnTeachertEdit", ("txtFullname", "Cô đã sửa ppl"));
            Assert.Contains("Thông tin của giáo viên đã được cập nhật.", saved.Text);
            Assert.Contains("Cô đã sửa ppl", browser.Get("backend/TeacherList.aspx").Text);

            var reset = Click(browser, browser.Get("backend/TeacherEdit.aspx?hidTeacherID=310&hidNamePage=TeacherList"), "btnResetDefaultPass");
            // The reset message names the default password, and a fresh login with it succeeds.
            Assert.Contains("đã được đổi thành là ralvenia", reset.Text);
            Assert.True(LogsIn("pplTeacherEdit", "ralvenia"));
        }

        [Fact]
        public void ParentCreatedIsFoundAndGetsAKid()
        {
            var browser = As("pplStaff");
            var page = browser.Get("backend/ParentCreate.aspx");
            var created = Click(browser, page, "btnParentCreate", ("txtMemberName", "pplNewParent"), ("txtFullname", "Phụ huynh mới ppl"));
            Assert.Contains("Thông tin của phụ huynh mới đã được nhập vào hệ thống", created.Text);

            // The list is opened at page=1, but the search result URL must carry no query, so a
            // search always starts at the first page.
            var list = browser.Get("backend/ParentList.aspx?page=1");
            var found = Click(browser, list, "btnSearch", ("txtMemberName", "pplNewParent"));
            Assert.Equal("/backend/ParentList.aspx", found.Url.PathAndQuery); // a search starts at page 1
            var addKid = found.Doc.QuerySelectorAll("a").Single(a => a.TextContent == "Thêm bé").GetAttribute("href");

            var kidPage = browser.Get("backend/" + addKid);
            Assert.Contains("Phụ huynh mới ppl", kidPage.Text);
            var kid = Click(browser, kidPage, "btnKidCreate", ("txtKidLastName", "pplBé"), ("txtKidFirstName", "Mới"), ("ddlClass", "302"));
            Assert.Contains("Thông tin của bé mới đã được nhập vào hệ thống", kid.Text);

            // The parent id is cut from the link's query, between "hidParentID=" and the next '&'.
            // For example, "...?hidParentID=312&x=1" gives "312".
            var parentID = addKid.Split("hidParentID=")[1].Split('&')[0];
            Assert.Contains("pplBé Mới", browser.Get("backend/ParentEdit.aspx?hidParentID=" + parentID).Text);
        }

        [Fact]
        public void ParentEditSavesAndAReplacedAvatarIsDeleted()
        {
            var browser = As("pplStaff");
            var page = browser.Get("backend/ParentEdit.aspx?hidParentID=311");
            // Each call posts the phone and the image from the page last returned, then stores the
            // result in page. The second upload therefore starts from a form that already shows
            // the first avatar.
            string Upload()
            {
                var saved = browser.Submit(page, N(page, "btnParentEdit"), new[] { (N(page, "txtPhone"), "0911000311") },
                    new[] { (N(page, "fulParentAvatar"), "a.png", Png) });
                Assert.Contains("Thông tin của phụ huynh đã được cập nhật.", saved.Text);
                page = saved;
                return saved.Doc.QuerySelector("img[id$='imgParent']").GetAttribute("src");
            }
            var first = Upload();
            // The first avatar is served before the second upload and returns NotFound after it,
            // so replacing the avatar deletes the old file.
            Assert.Equal(HttpStatusCode.OK, browser.Get("backend/" + first).Status);
            var second = Upload();
            Assert.NotEqual(first, second);
            Assert.Equal(HttpStatusCode.NotFound, browser.Get("backend/" + first).Status);
            Assert.Contains("0911000311", browser.Get("backend/ParentEdit.aspx?hidParentID=311").Html);
        }

        [Fact]
        public void ParentPasswordIsReset()
        {
            var browser = As("pplStaff");
            var reset = Click(browser, browser.Get("backend/ParentEdit.aspx?hidParentID=311"), "btnResetDefaultPass");
            Assert.Contains("đã được đổi thành là ralvenia", reset.Text);
            Assert.True(LogsIn("pplParentEdit", "ralvenia"));
        }

        [Fact]
        public void KidEditSavesAndDeleteEndsOnKidList()
        {
            var browser = As("pplStaff");
            // The kid list shows the last and first names joined, so the edited first name appears
            // after the last name.
            var page = browser.Get("backend/KidEdit.aspx?hidKidID=306&hidNamePage=KidList");
            var saved = Click(browser, page, "btnKidEdit", ("txtKidFirstName", "Hằng"));
            Assert.Contains("Thông tin của bé đã được cập nhật.", saved.Text);
            Assert.Contains("pplBé Hằng", browser.Get("backend/KidList.aspx").Text);

            // Deleting kid 305 ends on KidList, and the kid is no longer listed.
            var deleted = Click(browser, browser.Get("backend/KidEdit.aspx?hidKidID=305&hidNamePage=KidList"), "btnDelete");
            Assert.Equal("/backend/KidList.aspx", deleted.Url.AbsolutePath);
            Assert.DoesNotContain("pplBé Giang", deleted.Text);
        }

        [Fact]
        public void KidWithWallOrHealthRowsIsNotDeleted()
        {
            var browser = As("pplStaff");
            // Kids 302 and 303 have wall or health rows, so each delete is refused with the same
            // message, and the kid stays listed.
            foreach (var kid in new[] { "302", "303" })
            {
                var refused = Click(browser, browser.Get("backend/KidEdit.aspx?hidKidID=" + kid + "&hidNamePage=KidList"), "btnDelete");
                Assert.Contains("Phải xóa thông tin trên tường và tình trạng sức khỏe của bé trước khi xóa bé.", refused.Text);
            }
            Assert.Contains("pplBé Cúc", browser.Get("backend/KidList.aspx").Text);
        }

        [Fact]
        public void KidListHidesAKidAndShowsHimAgain()
        {
            var browser = As("pplStaff");
            // "true" hides kid 304 from the default list, and "0" lists hidden kids. Posting
            // "false" shows the kid again, and "1" lists visible kids.
            var list = browser.PostForm("backend/KidList.aspx", ("hidKidID", "304"), ("hidKidVisible", "true"));
            Assert.DoesNotContain("pplBé Em", list.Text);
            var hidden = browser.PostBack(list, N(list, "ddlShowKid"), "", new[] { (N(list, "ddlShowKid"), "0") });
            Assert.Contains("pplBé Em", hidden.Text);

            browser.PostForm("backend/KidList.aspx", ("hidKidID", "304"), ("hidKidVisible", "false"));
            var shown = browser.PostBack(hidden, N(hidden, "ddlShowKid"), "", new[] { (N(hidden, "ddlShowKid"), "1") });
            Assert.Contains("pplBé Em", shown.Text);
        }

        [Fact]
        public void ClassIsCreatedListedByGradeEditedAndShowsItsPeople()
        {
            var browser = As("pplStaff");
            // The new class is created in grade 4. Filtering the list by grade 4 must leave out
            // classes of other grades, and the edit link is taken from the new class's row.
            var created = Click(browser, browser.Get("backend/ClassCreate.aspx"), "btClassCreate",
                ("ddlClassCategory", "4"), ("txtClassNameCreate", "pplLop Mới"), ("txtClassPositionCreate", "Tầng 4"));
            Assert.Contains("Đã tạo lớp thành công.", created.Text);

            var list = browser.Get("backend/ClassList.aspx");
            var grade = browser.PostBack(list, N(list, "ddlClassCategory"), "", new[] { (N(list, "ddlClassCategory"), "4") });
            Assert.DoesNotContain("pplLop A", grade.Text);
            var edit = grade.Doc.QuerySelectorAll("tr").Single(r => r.TextContent.Contains("pplLop Mới"))
                .QuerySelectorAll("a").Single(a => a.TextContent == "Sửa").GetAttribute("href");
            var edited = Click(browser, browser.Get("backend/" + edit), "btClassEdit", ("txtClassName", "pplLop Đã Sửa"));
            Assert.Contains("Đã cập nhật lớp thành công.", edited.Text);
            Assert.Contains("pplLop Đã Sửa", browser.Get("backend/ClassList.aspx").Text);

            // Class 300's details page lists both its teacher and its kids.
            var details = browser.Get("backend/ClassDetails.aspx?hidClassID=300&hidClassName=pplLop%20A");
            Assert.Contains("Cô giáo ppl", details.Text);
            Assert.Contains("pplBé An", details.Text);
        }

        [Fact]
        public void KidsAreMovedIntoAClassThenMarkedAsLeft()
        {
            var browser = As("pplStaff");
            // One query names class 302 for the add page, the disable page and the details page.
            const string q = "?hidClassID=302&hidClassName=pplLop%20C";
            Assert.Contains("pplBé Bình", browser.Get("backend/ClassKidAdd.aspx" + q).Text);
            // A checked box posts "on" under Kid_ followed by the kid id. Kid 301 joins the class,
            // and disabling it later removes it from both pages.
            browser.PostForm("backend/ClassKidAdd.aspx" + q, ("Kid_301", "on"));
            Assert.Contains("pplBé Bình", browser.Get("backend/ClassDetails.aspx" + q).Text);

            var disabled = browser.PostForm("backend/ClassKidDisable.aspx" + q, ("Kid_301", "on"));
            Assert.DoesNotContain("pplBé Bình", disabled.Text);
            Assert.DoesNotContain("pplBé Bình", browser.Get("backend/ClassDetails.aspx" + q).Text);
        }

        [Fact]
        public void WallNoteIsAddedEditedAndDeleted()
        {
            var browser = As("pplStaff");
            // The URL names the kid, the class and the page to return to, with an empty
            // hidParentID.
            const string url = "backend/KidWall.aspx?KidID=300&KidFullName=pplB%C3%A9%20An&hidNamePage=ClassDetails&hidClassID=300&hidClassName=pplLop%20A&hidParentID=";
            var added = Click(browser, browser.Get(url), "btnWallSave", ("txtWall", "pplBé ăn ngoan"));
            Assert.Contains("pplBé ăn ngoan", added.Text);

            // The same hidden id serves both operations. Posting it as hidEditKidWallID loads the
            // text for editing, and posting it as hidKidWallID deletes the note.
            var id = added.Doc.QuerySelector("input[name='hidEditKidWallID']").GetAttribute("value");
            var editing = browser.PostForm(url, ("hidEditKidWallID", id));
            Assert.Equal("pplBé ăn ngoan", editing.Doc.QuerySelector("textarea").TextContent.Trim());
            var edited = Click(browser, editing, "btnWallSave", ("txtWall", "pplBé ngủ ngoan"));
            Assert.Contains("pplBé ngủ ngoan", edited.Text);
            Assert.DoesNotContain("pplBé ăn ngoan", edited.Text);

            Assert.DoesNotContain("pplBé ngủ ngoan", browser.PostForm(url, ("hidKidWallID", id)).Text);
        }

        [Fact]
        public void HealthCheckUpIsSavedAndReturnsToThePageItself()
        {
            var browser = As("pplTeacher"); // role 3, as TeacherCreate makes a teacher, of class 300
            Assert.NotNull(browser.Get("module/Home.aspx").Doc.QuerySelector("#loginform a[href='../backend/KidHealView.aspx']"));
            var view = browser.Get("backend/KidHealView.aspx");
            Assert.NotNull(view.Doc.QuerySelector("a[href='KidHealView.aspx?KidID=300']"));

            // The health values go in as hidden fields. The response must stay on KidHealCreate
            // with the same KidID query, and the history then shows the result.
            var saved = browser.PostForm("backend/KidHealCreate.aspx?KidID=300", ("hidKidWeight", "16"), ("hidWeightNotice", ""),
                ("hidKidHeight", "101"), ("hidHeightNotice", ""), ("hidResult", "pplBình thường"));
            Assert.Equal("/backend/KidHealCreate.aspx", saved.Url.AbsolutePath);
            Assert.Equal("?KidID=300", saved.Url.Query);
            Assert.Contains("pplBình thường", browser.Get("backend/KidHealView.aspx?KidID=300").Text);

            // A kid of another class shows no history.
            Assert.Contains("Bé này không thuộc lớp của bạn.", browser.Get("backend/KidHealView.aspx?KidID=304").Text);
        }

        [Fact]
        public void ClassNoticeIsListedAndDeleted()
        {
            var browser = As("pplStaff");
            const string url = "backend/nhatkylophoc.aspx?hidClassID=300&hidClassName=pplLop%20A";
            Assert.Contains("pplThông báo họp phụ huynh", browser.Get(url).Text);
            // Posting hidClassNoticeID removes notice 300 from the class page's list.
            Assert.DoesNotContain("pplThông báo họp phụ huynh", browser.PostForm(url, ("hidClassNoticeID", "300")).Text);
        }

        [Fact]
        public void ContactIsMarkedAnsweredAndDeleted()
        {
            var browser = As("pplStaff");
            // Posting hidContactID marks contact 300 answered, and posting hidContactIDDelete
            // removes contact 301.
            var answered = browser.PostForm("backend/ContactList.aspx", ("hidContactID", "300"));
            Assert.Contains("Đã trả lời", answered.Doc.QuerySelectorAll("tr").Single(r => r.TextContent.Contains("pplKhách Một")).TextContent);
            Assert.DoesNotContain("pplKhách Hai", browser.PostForm("backend/ContactList.aspx", ("hidContactIDDelete", "301")).Text);
        }

        [Fact]
        public void SchoolInformationEditedShowsOnHome()
        {
            var browser = As("pplStaff");
            // The fax edit must show in Home's footer.
            var saved = Click(browser, browser.Get("backend/InfoSchool.aspx"), "btnContactEdit", ("txtFax", "ppl-fax-300"));
            Assert.Contains("Thông tin của trường đã được cập nhật.", saved.Text);
            Assert.Contains("ppl-fax-300", browser.Get("module/Home.aspx").Doc.QuerySelector("#footer").TextContent);
        }

        [Fact]
        public void EmptyRequiredFieldsAreRefused()
        {
            var browser = As("pplStaff");
            // Each create form is sent with its required name empty. The school form is given an
            // empty name explicitly, since it loads already filled.
            Assert.Contains("Tên đăng nhập không được để trống.", Click(browser, browser.Get("backend/TeacherCreate.aspx"), "btnTeachertCreate").Text);
            Assert.Contains("Tên lớp không được để trống và không quá 50 ký tự", Click(browser, browser.Get("backend/ClassCreate.aspx"), "btClassCreate").Text);
            Assert.Contains("Tên trường không được để trống.",
                Click(browser, browser.Get("backend/InfoSchool.aspx"), "btnContactEdit", ("txtSchoolName", "")).Text);
            // Without a parent, KidCreate goes to the error page, which says so.
            Assert.Contains("Chưa chọn phụ huynh.", browser.Get("backend/KidCreate.aspx").Text);
        }

        [Fact]
        public void DuplicateLoginNameIsRefusedWithThePagesMessage()
        {
            var browser = As("pplAdmin");
            // An existing login name is refused with the same message both on create and when
            // editing parent 304.
            var created = Click(browser, browser.Get("backend/AdminCreate.aspx"), "btnCreate", ("txtMemberName", "pplStaff"));
            Assert.Contains("Tên đăng nhập này đã có. Xin vui lòng đổi tên khác.", created.Text);

            var edited = Click(browser, browser.Get("backend/ParentEdit.aspx?hidParentID=304"), "btnParentEdit", ("txtMemberName", "pplTeacher"));
            Assert.Contains("Tên đăng nhập này đã có. Xin vui lòng đổi tên khác.", edited.Text);
        }

        [Fact]
        public void PagesSendRolesTheyDoNotAdmitToHome()
        {
            // Only the path where each request ends is compared.
            string Path(Browser b, string url) => b.Get(url).Url.AbsolutePath;
            // Each role is sent to Home from pages outside its rights, and an anonymous browser is
            // sent there too.
            var health = As("pplHeal");   // role 5
            Assert.Equal("/module/Home.aspx", Path(health, "backend/ClassList.aspx"));
            Assert.Equal("/module/Home.aspx", Path(health, "backend/KidList.aspx"));
            Assert.Equal("/module/Home.aspx", Path(health, "backend/KidHealView.aspx"));
            var staff = As("pplStaff");   // role 6
            Assert.Equal("/module/Home.aspx", Path(staff, "backend/AdminList.aspx"));
            var parent = As("pplParent"); // role 4
            Assert.Equal("/module/Home.aspx", Path(parent, "backend/AdminPage.aspx"));
            Assert.Equal("/module/Home.aspx", Path(new Browser(), "backend/TeacherList.aspx"));
        }

        // A 1x1 PNG.
        static readonly byte[] Png = Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8DwHwAFBQIAX8jx0gAAAABJRU5ErkJggg==");
    }
}
