/*
 * Tests drive the public site through a Browser helper that fetches pages and exposes each one's
 * parsed Doc, final Url, Html and Status. The helpers below turn links into text arrays and
 * resolve pager hrefs, and each test asserts on listings, pagination bars, view counters,
 * comments, ratings and the contact form. An anonymous visitor is always a fresh Browser, while
 * Member logs in one of the two members. Several tests write to the site (views, comments, votes),
 * and later requests in the same test read those writes back.
 */
using System;
using System.Linq;
using Xunit;

namespace ralvenia.Tests
{
    // The public site on the rows of tests/data/20-public.sql (members pubparent, role 4, and pubadmin, role 1).
    public class PublicSiteTests
    {
        // The article pages (R and C patterns): page and article of tests/data/20-public.sql.
        static readonly string[] ArticlePages =
        {
            "HealthDetails.aspx?ArticleID=100", "NutritionDetails.aspx?ArticleID=101", "HomeDetails.aspx?ArticleID=102",
            "TeachingDetails.aspx?ArticleID=103", "NewsEventDetails.aspx?ArticleID=104",
        };

        /// <summary>
        /// Both members log in with the same password.
        /// </summary>
        static Browser Member(string user) => Browser.LoggedIn(user, "pub123");

        /// <summary>
        /// Only direct li &gt; a children of the list count, trimmed and kept in document order, so
        /// nested links are ignored.
        /// </summary>
        static string[] Rows(Page p, string list) =>
            p.Doc.QuerySelectorAll(list + " > li > a").Select(a => a.TextContent.Trim()).ToArray();

        /// <summary>
        /// The pager text includes the « and » arrows as well as page numbers.
        /// </summary>
        static string[] PageLinks(Page p) =>
            p.Doc.QuerySelectorAll("#content .pager a").Select(a => a.TextContent.Trim()).ToArray();

        /// <summary>
        /// The href is resolved against the page's own URL so relative links work. A missing
        /// element throws rather than failing an assertion.
        /// </summary>
        static string Href(Page p, string selector) =>
            new Uri(p.Url, p.Doc.QuerySelector(selector).GetAttribute("href")).ToString();

        [Theory]
        [InlineData("Health.aspx", "pub Răng miệng", 110)]
        [InlineData("Nutrition.aspx", "pub Món ăn", 130)]
        public void SectionList_ShowsItsArticlesAndASubCategoryTenToAPage(string section, string subCategory, int first)
        {
            // No login: the section and its sub-category are checked as an anonymous visitor.
            var b = new Browser();
            var list = b.Get("module/" + section);
            // Only the bound is checked, because the section mixes sub-categories.
            Assert.InRange(Rows(list, ".article-list").Length, 1, 10);

            // The sub-category link is picked by exact text, so a renamed menu entry makes First
            // throw.
            var sub = b.Get(new Uri(list.Url, list.Doc.QuerySelectorAll("#submenu a").First(a => a.TextContent == subCategory).GetAttribute("href")).ToString());
            // Newest first: for Health, first = 110 gives Range(111, 10) reversed, so the names
            // run from 120 down to 111. Article 110 is left for page 2.
            Assert.Equal(Enumerable.Range(first + 1, 10).Reverse().Select(i => subCategory + " " + i), Rows(sub, ".article-list"));
            Assert.Equal(new[] { "1", "2" }, PageLinks(sub));

            // The last pager link is "2", the only other page.
            var page2 = b.Get(Href(sub, "#content .pager a:last-child"));
            Assert.Equal(new[] { subCategory + " " + first }, Rows(page2, ".article-list"));
        }

        [Fact]
        public void AlbumList_ShowsEveryAlbumTwelveToAPage()
        {
            var b = new Browser();
            var list = b.Get("module/albumPhoto.aspx");
            // The total is the text between the first pair of parentheses: "X (25)" splits into "X
            // ", "25" and "", and index 1 is taken.
            int total = int.Parse(list.Doc.QuerySelector("#content h3").TextContent.Split('(', ')')[1]);
            var pages = PageLinks(list);
            // This is ceiling division by twelve: 25 gives 36 / 12 = 3 pages, and 24 gives 35 / 12
            // = 2.
            Assert.Equal((total + 11) / 12, pages.Length);
            // Every numbered page is fetched and its rows are joined, so the count must equal the
            // heading's total.
            var albums = pages.SelectMany(n => Rows(b.Get("module/albumPhoto.aspx?page=" + n), ".album-list")).ToList();
            Assert.Equal(total, albums.Count);
            Assert.Contains("pub Album ngày hội", albums);
        }

        [Fact]
        public void ArticleList_OpensForRoleOneOnly_AndEveryPageItLinksHasRows()
        {
            // A role 4 member is redirected to the home page instead of the list.
            Assert.EndsWith("/module/Home.aspx", Member("pubparent").Get("module/Article.aspx").Url.AbsolutePath);

            var admin = Member("pubadmin");
            var list = admin.Get("module/Article.aspx");
            // The bar shows five page numbers, and » leads to the next bar.
            Assert.Equal(new[] { "1", "2", "3", "4", "5", "»" }, PageLinks(list));
            // SkipLast(1) drops the » link so that only numbered pages are fetched.
            foreach (var n in PageLinks(list).SkipLast(1))
                Assert.NotEmpty(Rows(admin.Get("module/Article.aspx?page=" + n), ".article-list"));

            // » twice reaches the third bar, whose page 11 holds the oldest article; « goes back a bar at a time.
            var bar3 = admin.Get(Href(admin.Get(Href(list, "#content .pager a:last-child")), "#content .pager a:last-child"));
            // The last bar holds a single page, so it has no » link.
            Assert.Equal(new[] { "«", "11" }, PageLinks(bar3));
            Assert.Contains("pub Dinh dưỡng bài 101", Rows(bar3, ".article-list"));
            // On a bar past the first, the first link is «.
            var bar2 = admin.Get(Href(bar3, "#content .pager a:first-child"));
            Assert.Equal(new[] { "«", "6", "7", "8", "9", "10", "»" }, PageLinks(bar2));
            Assert.Equal(new[] { "1", "2", "3", "4", "5", "»" }, PageLinks(admin.Get(Href(bar2, "#content .pager a:first-child"))));
        }

        [Fact]
        public void DetailPages_ShowTheArticleAndCountEachView()
        {
            var admin = Member("pubadmin");
            // The generic details page is added to the section pages, here for article 101.
            foreach (var url in ArticlePages.Append("ArticleDetails.aspx?ArticleID=101"))
            {
                // The ID is the text after '=', for example "101".
                string id = url.Split('=')[1];
                var first = admin.Get("module/" + url);
                var second = admin.Get("module/" + url);
                Assert.Contains("Nội dung bài " + id, second.Doc.QuerySelector(".article .content").TextContent);
                // The count is read from the first response and must rise by exactly one on the
                // second fetch.
                Assert.Equal(int.Parse(first.Doc.QuerySelector("#views").TextContent) + 1, int.Parse(second.Doc.QuerySelector("#views").TextContent));
                // The comment and rating links (Comment=1) stay on the article without counting a new view.
                var comments = admin.Get("module/" + url + "&Comment=1");
                // Two fetches with Comment=1 must show the same count.
                Assert.Equal(comments.Doc.QuerySelector("#views").TextContent, admin.Get("module/" + url + "&Comment=1").Doc.QuerySelector("#views").TextContent);
            }
        }

        [Fact]
        public void AlbumAndClipPages_ShowTheirPhotosAndVideo()
        {
            var b = new Browser();
            var album = b.Get("module/AlbumPhotoDetails.aspx?ProductID=150");
            // Thumbnails are compared in page order.
            Assert.Equal(new[] { "../images/album/album-150/photo/thumbnail/pubphoto1.jpg", "../images/album/album-150/photo/thumbnail/pubphoto2.jpg" },
                album.Doc.QuerySelectorAll(".photos img").Select(i => i.GetAttribute("src")));

            var clip = b.Get("module/AlbumClip.aspx?clipID=160");
            Assert.Equal("pub Clip văn nghệ", clip.Doc.QuerySelector(".clip h3").TextContent);
            // Only the end of the src is checked, so the embed host may vary.
            Assert.EndsWith("/embed/pubclip0160", clip.Doc.QuerySelector(".clip iframe").GetAttribute("src"));
            Assert.Contains("pub Clip văn nghệ", Rows(clip, ".clip-list"));
        }

        [Fact]
        public void Comment_PostedByAMember_IsEditedByItsOwner_AndDeletedByAnAdministrator()
        {
            var member = Member("pubparent");
            var admin = Member("pubadmin");
            foreach (var url in ArticlePages.Concat(new[] { "AlbumPhotoDetails.aspx?ProductID=150", "AlbumClip.aspx?clipID=160" }))
            {
                // A visitor without login gets no comment box at all.
                Assert.Null(new Browser().Get("module/" + url).Doc.QuerySelector("[name$='txtComment']"));

                string text = "pub bình luận " + url;
                var page = member.Get("module/" + url);
                // The name$= selectors match by suffix because the server prefixes control names.
                var posted = member.Submit(page, page.Doc.QuerySelector("[name$='btnPostComment']").GetAttribute("name"),
                    new[] { (page.Doc.QuerySelector("[name$='txtComment']").GetAttribute("name"), text) });
                // Single fails if the text appears zero times or more than once. The URL inside
                // the text makes each page's comment distinct.
                var comment = posted.Doc.QuerySelectorAll(".comment").Single(c => c.QuerySelector("p").TextContent == text);
                // The owner sees an edit link but no delete link.
                Assert.NotNull(comment.QuerySelector("a.edit"));
                Assert.Null(comment.QuerySelector("a.delete"));

                var form = posted.Doc.QuerySelector("#formEdit");
                // The edit form is posted directly with its hidden fields. The comment ID comes
                // from the element id, so "comment-42" gives "42".
                var edited = member.PostForm(new Uri(posted.Url, form.GetAttribute("action")).ToString(),
                    ("hidCommentID", comment.Id.Substring("comment-".Length)), ("hidStatus", "1"), ("txtNewComment", text + " (đã sửa)"));
                Assert.Equal(text + " (đã sửa)", edited.Doc.QuerySelector("#" + comment.Id + " p").TextContent);
                // The same post from an anonymous Browser must leave the member's edited text
                // unchanged.
                var refused = new Browser().PostForm(new Uri(posted.Url, form.GetAttribute("action")).ToString(),
                    ("hidCommentID", comment.Id.Substring("comment-".Length)), ("hidStatus", "1"), ("txtNewComment", "pub sửa của khách"));
                Assert.Equal(text + " (đã sửa)", refused.Doc.QuerySelector("#" + comment.Id + " p").TextContent);

                // The administrator sees a delete link but no edit link on another member's
                // comment.
                var seen = admin.Get(posted.Url.ToString());
                Assert.Null(seen.Doc.QuerySelector("#" + comment.Id + " a.edit"));
                // Following the delete link removes the comment's element from the returned page.
                var deleted = admin.Get(Href(seen, "#" + comment.Id + " a.delete"));
                Assert.Null(deleted.Doc.QuerySelector("#" + comment.Id));
            }
        }

        [Fact]
        public void ArticleDetails_ShowsTheCommentOfTheAdministrator()
        {
            var admin = Member("pubadmin");
            var page = admin.Get("module/ArticleDetails.aspx?ArticleID=103");
            // The administrator posts through the same form controls as a member.
            var posted = admin.Submit(page, page.Doc.QuerySelector("[name$='btnPostComment']").GetAttribute("name"),
                new[] { (page.Doc.QuerySelector("[name$='txtComment']").GetAttribute("name"), "pub bình luận quản trị") });
            Assert.Contains("pub bình luận quản trị", posted.Doc.QuerySelectorAll(".comment p").Select(p => p.TextContent));

            // 51 comments: » shows page 6, and « from there goes back to pages 1-5.
            var bar2 = admin.Get(Href(admin.Get("module/ArticleDetails.aspx?ArticleID=1000"), "#content .pager a:last-child"));
            Assert.Equal(new[] { "«", "6" }, PageLinks(bar2));
            // « returns to the first bar with pages 1-5 and its » link.
            Assert.Equal(new[] { "1", "2", "3", "4", "5", "»" }, PageLinks(admin.Get(Href(bar2, "#content .pager a:first-child"))));
        }

        [Fact]
        public void Rating_ByAMemberSetsTheAverage_AndAVisitorIsSentToTheLoginBox()
        {
            var member = Member("pubparent");
            foreach (var url in ArticlePages)
            {
                // An anonymous vote is refused with a login alert, and the average stays 0.
                var refused = new Browser().Get("module/" + url + "&Comment=1&rate=5");
                Assert.Contains("alert('Đăng nhập để có thể đánh giá bài viết.');showhide('loginform');", refused.Html);
                Assert.Equal("0", refused.Doc.QuerySelector("#average").TextContent);

                // An average of 4 after one vote means no other vote is stored for these articles.
                Assert.Equal("4", member.Get("module/" + url + "&Comment=1&rate=4").Doc.QuerySelector("#average").TextContent);
                // A second vote of the same member replaces the first.
                Assert.Equal("2", member.Get("module/" + url + "&Comment=1&rate=2").Doc.QuerySelector("#average").TextContent);
            }
        }

        [Fact]
        public void Contact_WithAWrongCode_IsRefusedAndNotStored()
        {
            var b = new Browser();
            var page = b.Get("module/Contact.aspx");
            // Only the captcha folder is checked, not the image name.
            Assert.Contains("images/captcha/", page.Doc.QuerySelector("img[id$='imgCaptcha']").GetAttribute("src"));
            // The local function asks the page for each control's full posted name by its id.
            string Name(string id) => page.Name(id);
            // The button id is spelled as the page has it.
            var sent = b.Submit(page, Name("btnSendFeebback"), new[]
            {
                (Name("txtFullName"), "pub Người gửi"), (Name("txtEmail"), "pub@example.com"), (Name("txtPhone"), "0900"),
                (Name("txtContent"), "pub thư sai mã"), (Name("txtCaptcha"), "!!!!"),
            });
            // The alert text is matched only up to its start.
            Assert.Contains("alert('Mã xác nhận chưa đúng.", sent.Html);

            // The status and the path prove the administrator reached the list without a redirect,
            // so a missing message means it was not stored.
            var contacts = Member("pubadmin").Get("backend/ContactList.aspx");
            Assert.Equal(System.Net.HttpStatusCode.OK, contacts.Status);
            Assert.EndsWith("/backend/ContactList.aspx", contacts.Url.AbsolutePath);
            Assert.DoesNotContain("pub thư sai mã", contacts.Text);
        }
    }
}
