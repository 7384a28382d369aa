/*
 * Drives the Home module through a Browser and checks its URL, raw HTML, visible text and parsed
 * DOM. The tests cover the front page, paging of one sub-category, the redirect of a foreign
 * sub-category, and login and logout round trips. Each test starts its own Browser, so a login
 * lasts only within that test.
 */
using System.Linq;
using Xunit;

namespace ralvenia.Tests
{
    public class HomeTests
    {
        [Fact]
        public void HomeShowsIntroductionAndTheMastersListsFromTheDatabase()
        {
            var home = new Browser().Get("module/Home.aspx");
            Assert.Equal("/module/Home.aspx", home.Url.AbsolutePath);
            Assert.Contains("Trường của bé vui lắm", home.Html);
            Assert.Contains("Trường Mầm non", home.Text);
            var latest = home.Doc.QuerySelectorAll("#latest-articles a");
            // Nine links are expected. Each must point at one of the five section detail pages
            // with a numeric ArticleID, and any other href fails the regex.
            Assert.Equal(9, latest.Length);
            Assert.All(latest, a => Assert.Matches(@"^(Home|Health|Nutrition|Teaching|NewsEvent)Details\.aspx\?ArticleID=\d+$", a.GetAttribute("href")));
            // Sub-category 90 must appear in the submenu, and the paging test below opens it.
            Assert.NotNull(home.Doc.QuerySelector("#submenu a[href='Home.aspx?SubArticle=90']"));
        }

        [Fact]
        public void SubCategoryOfHomePagesItsArticlesTenToAPage()
        {
            var browser = new Browser();
            var first = browser.Get("module/Home.aspx?SubArticle=90");
            // With ten items to a page, page one is full and links to page 2. Page 2 then holds a
            // single item, so this sub-category is expected to hold eleven articles.
            Assert.Equal(10, first.Doc.QuerySelectorAll(".article-list li").Length);
            Assert.Contains("Hoạt động số 90", first.Text);
            Assert.NotNull(first.Doc.QuerySelector(".pager a[href='Home.aspx?SubArticle=90&page=2']"));

            var second = browser.Get("module/Home.aspx?SubArticle=90&page=2");
            Assert.Equal("Hoạt động số 80", second.Doc.QuerySelectorAll(".article-list li a").Single().TextContent);
        }

        [Fact]
        public void SubCategoryOfAnotherSectionGoesBackToHome()
        {
            var page = new Browser().Get("module/Home.aspx?SubArticle=11");
            // Sub-category 11 is not a Home sub-category, so the request must end on Home with an
            // empty query string.
            Assert.Equal("", page.Url.Query);
        }

        [Fact]
        public void LoginReturnsToThePageShownAndLogoutClearsTheSession()
        {
            var browser = new Browser();
            // The paged URL is opened first, so both login and logout must come back to exactly
            // this query.
            browser.Get("module/Home.aspx?SubArticle=90&page=2");
            var back = browser.LogIn("admin", "admin123");
            Assert.Equal("?SubArticle=90&page=2", back.Url.Query);
            Assert.Contains("Quản trị hệ thống", back.Doc.QuerySelector("#loginform").TextContent);
            Assert.NotNull(back.Doc.QuerySelector("#loginform a[href='../backend/AdminPage.aspx']"));

            var after = browser.Get("module/ProcessLogin.aspx?action=logout");
            Assert.Equal("?SubArticle=90&page=2", after.Url.Query);
            Assert.NotNull(after.Doc.QuerySelector("#loginform input[name='txtPassword']"));
        }

        [Fact]
        public void WrongPasswordReturnsToHomeWithTheNotice()
        {
            // A failed login ends on Home rather than on a previous page, and the login form stays
            // so the user can try again.
            var page = new Browser().LogIn("admin", "wrong");
            Assert.Equal("/module/Home.aspx", page.Url.AbsolutePath);
            Assert.Contains("Tên đăng nhập hoặc mật khẩu không chính xác.", page.Text);
            Assert.NotNull(page.Doc.QuerySelector("#loginform input[name='txtUsername']"));
        }
    }
}
