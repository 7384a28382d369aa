// The administration of content (backend/Article*, MenuCreate, InsertMassArticle, Album*, Clip*,
// ShareLink) and the upload handler, through the running site; rows in tests/data/50-content.sql.
using System;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using AngleSharp.Dom;
using Xunit;
using Xunit.Abstractions;

[assembly: TestCollectionOrderer("ralvenia.Tests.LastCollectionOrderer", "SiteTests")]

namespace ralvenia.Tests
{
    /// <summary>
    /// Works the site through Browser sessions against seeded rows (articles 410–412, named article
    /// types). Titles that start with "cnt" mark the rows these tests create or expect. Most tests
    /// delete what they created so that later runs and list lookups by text still match.
    /// </summary>
    public class ContentAdminTests
    {
        /// <summary>
        /// This is the accepted upload, always sent under a .png name, except in the refused-type
        /// cases. It is internal so that other test classes can reuse it; the size test pads these
        /// bytes to go over the limit.
        /// </summary>
        internal static readonly byte[] Png = Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAgAAAAGCAYAAAD+Bd/7AAAABGdBTUEAALGPC/xhBQAAAAFzUkdCAK7OHOkAAAAgY0hSTQAAeiYAAICEAAD6AAAAgOgAAHUwAADqYAAAOpgAABdwnLpRPAAAABZJREFUCJlj/L+U4T8DHsCET3KwKAAACVUCrzmr7bUAAAAASUVORK5CYII=");
        /// <summary>
        /// Used where an upload must be stored under a .jpg name, which lets a test tell a replaced
        /// photo from the earlier .png one.
        /// </summary>
        static readonly byte[] Jpeg = Convert.FromBase64String(
            "/9j/4AAQSkZJRgABAQAAAQABAAD/2wBDABsSFBcUERsXFhceHBsgKEIrKCUlKFE6PTBCYFVlZF9VXVtqeJmBanGQc1tdhbWGkJ6jq62rZ4C8ybqmx5moq6T/2wBDARweHigjKE4rK06kbl1upKSkpKSkpKSkpKSkpKSkpKSkpKSkpKSkpKSkpKSkpKSkpKSkpKSkpKSkpKSkpKSkpKT/wAARCAAGAAgDASIAAhEBAxEB/8QAHwAAAQUBAQEBAQEAAAAAAAAAAAECAwQFBgcICQoL/8QAtRAAAgEDAwIEAwUFBAQAAAF9AQIDAAQRBRIhMUEGE1FhByJxFDKBkaEII0KxwRVS0fAkM2JyggkKFhcYGRolJicoKSo0NTY3ODk6Q0RFRkdISUpTVFVWV1hZWmNkZWZnaGlqc3R1dnd4eXqDhIWGh4iJipKTlJWWl5iZmqKjpKWmp6ipqrKztLW2t7i5usLDxMXGx8jJytLT1NXW19jZ2uHi4+Tl5ufo6erx8vP09fb3+Pn6/8QAHwEAAwEBAQEBAQEBAQAAAAAAAAECAwQFBgcICQoL/8QAtREAAgECBAQDBAcFBAQAAQJ3AAECAxEEBSExBhJBUQdhcRMiMoEIFEKRobHBCSMzUvAVYnLRChYkNOEl8RcYGRomJygpKjU2Nzg5OkNERUZHSElKU1RVVldYWVpjZGVmZ2hpanN0dXZ3eHl6goOEhYaHiImKkpOUlZaXmJmaoqOkpaanqKmqsrO0tba3uLm6wsPExcbHyMnK0tPU1dbX2Nna4uPk5ebn6Onq8vP09fb3+Pn6/9oADAMBAAIRAxEAPwC7RRRXhnon/9k=");

        /// <summary>
        /// This is internal so that MassArticleTests can log in through the same path.
        /// </summary>
        internal static Browser LogIn(string user, string password) => Browser.LoggedIn(user, password);

        /// <summary>
        /// This is the content editor session. Its role is admitted to the article, album and clip
        /// pages but not to ShareLink, InsertMassArticle or ArticleTypeList, as the last test here
        /// shows.
        /// </summary>
        static Browser Editor() => LogIn("cnteditor", "cnt123");

        /// <summary>
        /// This is the posted name of a control by its id, for example "txtTitleName" to
        /// "ctl00$ContentPlaceHolder1$txtTitleName". A missing control throws a
        /// NullReferenceException, because Page.Name reads an attribute from a null element.
        /// </summary>
        internal static string N(Page page, string id) => page.Name(id);

        /// <summary>
        /// This returns the first row of the table with that id whose text contains the given text,
        /// or null when no row does. It is a substring match, so any row containing the text would
        /// match if it came first.
        /// </summary>
        static IElement Row(Page list, string table, string text) =>
            list.Doc.QuerySelectorAll($"#{table} tr").FirstOrDefault(tr => tr.TextContent.Contains(text));

        /// <summary>
        /// This takes the id after the first hyphen of a row's id, so "type-37" gives "37". An id
        /// with no hyphen is returned whole, because IndexOf returns -1.
        /// </summary>
        static string Id(IElement row) => row.Id.Substring(row.Id.IndexOf('-') + 1);

        /// <summary>
        /// A new Browser has no cookies, so this status is what an anonymous visitor gets.
        /// </summary>
        static HttpStatusCode Status(string url) => new Browser().Get(url).Status;

        [Fact]
        public void ArticleWithPhotoShowsOnItsPublicPageAndIsDeletedWithItsPhoto()
        {
            var b = Editor();
            var form = b.Get("backend/ArticleCreate.aspx");
            // Type "5" is a seeded type. The content carries markup so that the public page can be
            // checked to render it as HTML and not as escaped text.
            var done = b.Submit(form, N(form, "btArticleCreate"),
                new[] { (N(form, "ddlArticleType"), "5"), (N(form, "txtTitleName"), "cnt Tin có hình"),
                        (N(form, "txtDescription"), "Tóm tắt tin"), (N(form, "ckeContent"), "<p>Nội dung <b>đậm</b></p>") },
                new[] { (N(form, "fulPhoto"), "hinh.png", Png) });
            Assert.Contains("alert('Tạo bài viết thành công')", done.Html);

            var row = Row(b.Get("backend/ArticleList.aspx"), "articles", "cnt Tin có hình");
            string id = Id(row), photo = row.QuerySelector("[name='hidPhotoDelete']").GetAttribute("value");
            // The stored photo name starts from the title with its accents dropped and its spaces
            // turned into hyphens: "cnt Tin có hình" becomes "cnt-tin-co-hinh-". A suffix follows
            // the prefix.
            Assert.StartsWith("cnt-tin-co-hinh-", photo);
            Assert.Equal(HttpStatusCode.OK, Status("images/article/thumbnail/" + photo));

            var article = new Browser().Get("module/NewsEventDetails.aspx?ArticleID=" + id);
            Assert.Contains("cnt Tin có hình", article.Text);
            Assert.Contains("<b>đậm</b>", article.Html);
            Assert.Contains(photo, article.Html);

            // This posts the list's hidden delete fields directly, with the id and photo name read
            // from the row. Both the full-size file and the thumbnail must be gone afterwards.
            var list = b.PostForm("backend/ArticleList.aspx", ("hidProductIDDelete", id), ("hidPhotoDelete", photo));
            Assert.Null(Row(list, "articles", "cnt Tin có hình"));
            Assert.Equal(HttpStatusCode.NotFound, Status("images/article/" + photo));
            Assert.Equal(HttpStatusCode.NotFound, Status("images/article/thumbnail/" + photo));
        }

        [Fact]
        public void EditChangesTheArticleAndReplacesItsPhoto()
        {
            var b = Editor();
            // Article 410 is seeded with the title checked next, so this test assumes it has not
            // already been renamed by an earlier run.
            var form = b.Get("backend/ArticleEdit.aspx?ProductID=410");
            Assert.Equal("cnt Bài để sửa", form.Doc.QuerySelector("[name$='txtTitleName']").GetAttribute("value"));
            var done = b.Submit(form, N(form, "btnArticleUpdate"),
                new[] { (N(form, "txtTitleName"), "cnt Bài đã sửa"), (N(form, "ddlArticleType"), "4"), (N(form, "ckeContent"), "<p>Nội dung mới</p>") },
                new[] { (N(form, "fulPhoto"), "cu.png", Png) });
            Assert.Contains("alert('Cập nhật thành công')", done.Html);

            form = b.Get("backend/ArticleEdit.aspx?ProductID=410");
            Assert.Equal("cnt Bài đã sửa", form.Doc.QuerySelector("[name$='txtTitleName']").GetAttribute("value"));
            // The selected option is read from the form as it was served again, which proves the
            // saved type and not the value that was posted.
            Assert.Equal("4", form.Doc.QuerySelector("[name$='ddlArticleType'] option[selected]").GetAttribute("value"));
            Assert.Equal("<p>Nội dung mới</p>", form.Doc.QuerySelector("[name$='ckeContent']").TextContent.Trim());
            string first = form.Doc.QuerySelector("#photo").GetAttribute("src");

            // This submits again from the form fetched after the first update. Passing null fields
            // keeps its current values, so only the photo changes.
            b.Submit(form, N(form, "btnArticleUpdate"), null, new[] { (N(form, "fulPhoto"), "moi.jpg", Jpeg) });
            string second = b.Get("backend/ArticleEdit.aspx?ProductID=410").Doc.QuerySelector("#photo").GetAttribute("src");
            Assert.EndsWith(".jpg", second);
            Assert.Equal(HttpStatusCode.OK, Status(second.Replace("../", "")));
            // Replacing a photo removes the old file. Both paths drop "../" so that they resolve
            // from the site root.
            Assert.Equal(HttpStatusCode.NotFound, Status(first.Replace("../", "")));
        }

        [Fact]
        public void ListFiltersByTypeAndShowsOrHidesAnArticle()
        {
            var b = Editor();
            var list = b.Get("backend/ArticleList.aspx");
            // This posts back the way the dropdown's AutoPostBack does: the event target is the
            // dropdown, and its new value is sent as a field. ddlAmountRecord is set to "0", the
            // same value Count uses.
            list = b.PostBack(list, N(list, "ddlArticleType"), "", new[] { (N(list, "ddlArticleType"), "5"), (N(list, "ddlAmountRecord"), "0") });
            // Skip(1) passes over the header row; every remaining row must name the filtered type.
            Assert.All(list.Doc.QuerySelectorAll("#articles tr").Skip(1), tr => Assert.Contains("Tin tức tháng", tr.TextContent));
            // Seeded article 411 starts hidden.
            Assert.Equal("Ẩn", Row(list, "articles", "cnt Bài để ẩn hiện").QuerySelector(".status").TextContent);

            // hidVisible carries the current state, so posting "0" shows the article and posting
            // "1" hides it again, as the three status checks trace.
            list = b.PostForm("backend/ArticleList.aspx", ("hidProductID", "411"), ("hidVisible", "0"));
            Assert.Equal("Hiện", Row(list, "articles", "cnt Bài để ẩn hiện").QuerySelector(".status").TextContent);
            Assert.Contains("cnt Bài để ẩn hiện", new Browser().Get("module/NewsEventDetails.aspx?ArticleID=411").Text);

            list = b.PostForm("backend/ArticleList.aspx", ("hidProductID", "411"), ("hidVisible", "1"));
            Assert.Equal("Ẩn", Row(list, "articles", "cnt Bài để ẩn hiện").QuerySelector(".status").TextContent);
        }

        [Fact]
        public void ArticleTypesAreCreatedRenamedMovedAndDeleted()
        {
            // Only the admin account may manage types; the editor is sent to AdminError.
            var b = LogIn("admin", "admin123");
            var page = b.Get("backend/ArticleTypeList.aspx");
            page = b.Submit(page, N(page, "btArticleTypeCreate"),
                new[] { (N(page, "txtArticleTypeName"), "cnt Loại mới"), (N(page, "ddlArticleTypeSuperior"), "2") });
            var row = Row(page, "types", "cnt Loại mới");
            Assert.Contains("Sức khỏe", row.TextContent);
            string id = Id(row);

            // The update is submitted through the control named txtArticleTypeUpdate as the
            // button. It picks the type in ddlArticleTypeSub and moves it under parent "4".
            page = b.Submit(page, N(page, "txtArticleTypeUpdate"),
                new[] { (N(page, "ddlArticleTypeSub"), id), (N(page, "txtArticleTypeNameUpdate"), "cnt Loại đổi tên"), (N(page, "ddlArticleTypeSuperior2"), "4") });
            row = page.Doc.QuerySelector("#type-" + id);
            Assert.Contains("cnt Loại đổi tên", row.TextContent);
            Assert.Contains("Giảng dạy", row.TextContent);

            // Deleting takes just the type id in ArticleIDDelete, posted as a plain form.
            page = b.PostForm("backend/ArticleTypeList.aspx", ("ArticleIDDelete", id));
            Assert.Null(page.Doc.QuerySelector("#type-" + id));
        }

        [Fact]
        public void MenuOfTheWeekIsAnArticleOfType11FromTheTemplate()
        {
            var b = Editor();
            var form = b.Get("backend/MenuCreate.aspx");
            // MenuCreate opens with template content already in the editor, so only a title and a
            // photo are supplied.
            Assert.Contains("KẾ HOẠCH THỰC ĐƠN", form.Doc.QuerySelector("[name$='ckeContent']").TextContent);
            var done = b.Submit(form, N(form, "btArticleCreate"), new[] { (N(form, "txtTitleName"), "cnt Thực đơn tuần") },
                new[] { (N(form, "fulPhoto"), "thucdon.png", Png) });
            Assert.Contains("alert('Tạo bài viết thành công')", done.Html);
            // Here the thumbnail is named exactly after the title's slug plus the extension. The
            // cleanup delete below depends on that name.
            Assert.Equal(HttpStatusCode.OK, Status("images/article/thumbnail/cnt-thuc-don-tuan.png"));

            var list = b.Get("backend/ArticleList.aspx");
            // This filters by type 11 to find the new menu among the articles.
            list = b.PostBack(list, N(list, "ddlArticleType"), "", new[] { (N(list, "ddlArticleType"), "11") });
            var row = Row(list, "articles", "cnt Thực đơn tuần");
            Assert.Contains("Thực đơn", row.TextContent);
            // This is cleanup: the article and its photo are deleted so that the next run creates
            // them afresh.
            b.PostForm("backend/ArticleList.aspx", ("hidProductIDDelete", Id(row)), ("hidPhotoDelete", "cnt-thuc-don-tuan.png"));
        }

        [Fact]
        public void AlbumIsCreatedWithItsCoverEditedListedHiddenAndDeleted()
        {
            var b = Editor();
            var form = b.Get("backend/AlbumCreate.aspx");
            var done = b.Submit(form, N(form, "btnAlbumCreate"),
                new[] { (N(form, "txtTitleName"), "cnt Album dã ngoại"), (N(form, "txtDescription"), "Đi công viên") },
                new[] { (N(form, "fulPhoto"), "bia.png", Png) });
            Assert.Contains("Tạo Album thành công", done.Text);
            var row = Row(b.Get("backend/AlbumList.aspx"), "albums", "cnt Album dã ngoại");
            // The cover path is taken from the list's image, with "../" dropped so that it
            // resolves from the root.
            string id = Id(row), cover = row.QuerySelector("img").GetAttribute("src").Replace("../", "");
            Assert.Equal(HttpStatusCode.OK, Status(cover));
            // An anonymous visitor's Home must link the new album in its latest-albums block.
            Assert.NotNull(new Browser().Get("module/Home.aspx").Doc.QuerySelector($"#latest-albums a[href='AlbumPhotoDetails.aspx?ProductID={id}']"));

            // The edit page is opened by posting the album id, as the list's edit action posts it.
            var edit = b.PostForm("backend/AlbumEdit.aspx", ("hidProductID", id));
            Assert.Equal("cnt Album dã ngoại", edit.Doc.QuerySelector("[name$='txtTitleName']").GetAttribute("value"));
            done = b.Submit(edit, N(edit, "btnAlbumEdit"), new[] { (N(edit, "txtTitleName"), "cnt Album đã sửa") },
                new[] { (N(edit, "fulPhoto"), "bia2.jpg", Jpeg) });
            Assert.Contains("alert('Cập nhật thành công')", done.Html);
            row = b.Get("backend/AlbumList.aspx").Doc.QuerySelector("#album-" + id);
            Assert.Contains("cnt Album đã sửa", row.TextContent);
            string newCover = row.QuerySelector("img").GetAttribute("src").Replace("../", "");
            Assert.EndsWith(".jpg", newCover);
            Assert.Equal(HttpStatusCode.OK, Status(newCover));
            // The old .png cover is removed when the .jpg replaces it.
            Assert.Equal(HttpStatusCode.NotFound, Status(cover));

            // hidVisible "1" hides the album, and Home then stops linking it.
            var list = b.PostForm("backend/AlbumList.aspx", ("hidProductID", id), ("hidVisible", "1"));
            Assert.Equal("Ẩn", list.Doc.QuerySelector($"#album-{id} .status").TextContent);
            Assert.Null(new Browser().Get("module/Home.aspx").Doc.QuerySelector($"#latest-albums a[href='AlbumPhotoDetails.aspx?ProductID={id}']"));

            list = b.PostForm("backend/AlbumList.aspx", ("hidProductIDDelete", id));
            Assert.Null(list.Doc.QuerySelector("#album-" + id));
            // Deleting the album also deletes its cover file.
            Assert.Equal(HttpStatusCode.NotFound, Status(newCover));
        }

        [Fact]
        public void PhotosPostedAsTheUploaderPostsThemToAnAlbumWithoutCoverShowInItAndAreDeleted()
        {
            var b = Editor();
            var form = b.Get("backend/AlbumCreate.aspx");
            // No file is given, so the album is created without a cover.
            b.Submit(form, N(form, "btnAlbumCreate"), new[] { (N(form, "txtTitleName"), "cnt Album ảnh") });
            string id = Id(Row(b.Get("backend/AlbumList.aspx"), "albums", "cnt Album ảnh"));

            var page = b.Get("backend/AlbumPhoto.aspx?ProductID=" + id);
            // The upload URL is taken from the page's own script, so the test posts where the
            // page's uploader would.
            string upload = Regex.Match(page.Html, @"x\.open\('POST','([^']*)'\)").Groups[1].Value;
            Assert.Equal("/backend/Upload.axd?ProductID=" + id, upload);
            // the uploader posts from the editor's page, with its session cookie
            Assert.Equal(HttpStatusCode.OK, b.PostFiles(upload, ("Filedata", "be-choi.jpg", Jpeg)).Status);
            // A non-image name and a .jpg name holding non-image bytes are both sent; the only
            // check is that neither file is stored.
            b.PostFiles(upload, ("Filedata", "ghichu.txt", System.Text.Encoding.UTF8.GetBytes("ghi chú")));
            Assert.Equal(HttpStatusCode.NotFound, Status($"images/album/album-{id}/photo/ghichu.txt"));
            b.PostFiles(upload, ("Filedata", "hong.jpg", System.Text.Encoding.UTF8.GetBytes("không phải ảnh")));
            Assert.Equal(HttpStatusCode.NotFound, Status($"images/album/album-{id}/photo/hong.jpg"));
            // A new Browser carries no session cookie, and the handler answers Forbidden.
            Assert.Equal(HttpStatusCode.Forbidden, new Browser().PostFiles(upload, ("Filedata", "la.jpg", Jpeg)).Status);

            // what the uploader runs when done: the page's UploadComplete(), a postback of LinkButton1
            page = b.PostBack(page, Regex.Match(page.Html, @"function UploadComplete\(\)\{__doPostBack\('([^']*)'").Groups[1].Value);
            // Only the one valid upload was stored, so the first list item is that photo.
            var photo = page.Doc.QuerySelector("#photos li");
            string thumb = photo.QuerySelector("img").GetAttribute("src").Replace("../", "");
            // A thumbnail is named by the album id, a hyphen, 36 hex-and-hyphen characters and
            // .jpg, inside the album's photo/thumbnail folder.
            Assert.Matches("images/album/album-" + id + "/photo/thumbnail/" + id + "-[0-9a-f-]{36}\\.jpg", thumb);
            Assert.Equal(HttpStatusCode.OK, Status(thumb));
            // The full-size image sits at the same path without "thumbnail/".
            Assert.Equal(HttpStatusCode.OK, Status(thumb.Replace("thumbnail/", "")));

            // The photo is deleted with its id and the stored name from the item's hidden field;
            // its thumbnail then returns 404.
            page = b.PostForm("backend/AlbumPhoto.aspx?ProductID=" + id, ("hidImageIDDelete", Id(photo)),
                ("hidImageNameDelete", photo.QuerySelector("[name='hidImageNameDelete']").GetAttribute("value")));
            Assert.Empty(page.Doc.QuerySelectorAll("#photos li"));
            Assert.Equal(HttpStatusCode.NotFound, Status(thumb));
            // This is cleanup: the test album is deleted.
            b.PostForm("backend/AlbumList.aspx", ("hidProductIDDelete", id));
        }

        [Fact]
        public void ClipIsAddedEditedListedHiddenAndDeleted()
        {
            var b = Editor();
            var form = b.Get("backend/ClipCreate.aspx");
            var done = b.Submit(form, N(form, "btnClipCreate"),
                new[] { (N(form, "txtTitleClip"), "cnt Clip bé múa"), (N(form, "txtURLClip"), "https://www.youtube.com/watch?v=abcDEF12345&feature=share") });
            Assert.Contains("alert('Tạo Clip thành công')", done.Html);
            var row = Row(b.Get("backend/ClipList.aspx"), "clips", "cnt Clip bé múa");
            Assert.Contains("abcDEF12345", row.TextContent);
            string id = Id(row);

            var edit = b.Get("backend/ClipEdit.aspx?productID=" + id);
            done = b.Submit(edit, N(edit, "btnClipEdit"),
                new[] { (N(edit, "txtTitleClip"), "cnt Clip đã sửa"), (N(edit, "txtURLClip"), "https://www.youtube.com/watch?v=XYZ98765432") });
            Assert.Contains("alert('Cập nhật thành công')", done.Html);
            row = b.Get("backend/ClipList.aspx").Doc.QuerySelector("#clip-" + id);
            Assert.Contains("cnt Clip đã sửa", row.TextContent);
            Assert.Contains("XYZ98765432", row.TextContent);
            Assert.NotNull(new Browser().Get("module/Home.aspx").Doc.QuerySelector($"#latest-clips a[href='AlbumClip.aspx?clipID={id}']"));

            // Clips are hidden with a GET carrying visible=1, not with a form post.
            var list = b.Get($"backend/ClipList.aspx?productID={id}&visible=1");
            Assert.Equal("Ẩn", list.Doc.QuerySelector($"#clip-{id} .status").TextContent);
            Assert.Null(new Browser().Get("module/Home.aspx").Doc.QuerySelector($"#latest-clips a[href='AlbumClip.aspx?clipID={id}']"));

            // Deleting is also a GET, with ProductIDDelete in the query.
            list = b.Get("backend/ClipList.aspx?ProductIDDelete=" + id);
            Assert.Null(list.Doc.QuerySelector("#clip-" + id));
        }

        [Fact]
        public void ShareLinksAddedAndDeletedShowOnThePublicMaster()
        {
            var b = LogIn("admin", "admin123");
            var page = b.Get("backend/ShareLink.aspx");
            page = b.Submit(page, N(page, "btnShareLinkCreate"),
                new[] { (N(page, "txtCompanyName"), "cnt Sở Giáo dục"), (N(page, "txtLinkWebsite"), "http://cnt.example.vn") });
            var row = Row(page, "links", "cnt Sở Giáo dục");
            Assert.Equal("http://cnt.example.vn", row.QuerySelector("a").GetAttribute("href"));
            Assert.NotNull(new Browser().Get("module/Home.aspx").Doc.QuerySelector("#share-links a[href='http://cnt.example.vn']"));

            // The link is deleted by posting only its id in hidShareLinkID.
            page = b.PostForm("backend/ShareLink.aspx", ("hidShareLinkID", Id(row)));
            Assert.Null(Row(page, "links", "cnt Sở Giáo dục"));
            // The anonymous master page's share-links block must no longer show the removed name.
            Assert.DoesNotContain("cnt Sở Giáo dục", new Browser().Get("module/Home.aspx").Doc.QuerySelector("#share-links").TextContent);
        }

        [Fact]
        public void PictureOfAnotherTypeOrOverTheLimitIsRefusedAndTheOldOneKept()
        {
            var b = Editor();
            var form = b.Get("backend/ArticleEdit.aspx?ProductID=412");
            // Article 412 is first given a photo, so that a refused upload has one to keep.
            b.Submit(form, N(form, "btnArticleUpdate"), null, new[] { (N(form, "fulPhoto"), "giu.png", Png) });
            form = b.Get("backend/ArticleEdit.aspx?ProductID=412");
            string photo = form.Doc.QuerySelector("#photo").GetAttribute("src");
            // 6145 KB is 6,292,480 bytes, one KB over 6 × 1024 KB. The image bytes are copied to
            // the start, so only the size sets this upload apart.
            var large = new byte[6145 * 1024];
            Png.CopyTo(large, 0);
            var refused = b.Submit(form, N(form, "btnArticleUpdate"), null, new[] { (N(form, "fulPhoto"), "lon.png", large) });
            Assert.Contains("alert('Dung lượng hình ảnh phải dưới 6mb')", refused.Html);
            // Valid image bytes under a .txt name are refused by extension alone.
            refused = b.Submit(form, N(form, "btnArticleUpdate"), null, new[] { (N(form, "fulPhoto"), "ghichu.txt", Png) });
            Assert.Contains("alert('Chỉ hỗ trợ những file: jpg, jpeg, gif, png, bmp, tiff')", refused.Html);
            // After both refusals, the edit page still shows the same photo and that file is still
            // served.
            Assert.Equal(photo, b.Get("backend/ArticleEdit.aspx?ProductID=412").Doc.QuerySelector("#photo").GetAttribute("src"));
            Assert.Equal(HttpStatusCode.OK, Status(photo.Replace("../", "")));

            form = b.Get("backend/AlbumCreate.aspx");
            b.Submit(form, N(form, "btnAlbumCreate"), new[] { (N(form, "txtTitleName"), "cnt Album giữ bìa") },
                new[] { (N(form, "fulPhoto"), "bia.png", Png) });
            string id = Id(Row(b.Get("backend/AlbumList.aspx"), "albums", "cnt Album giữ bìa"));
            var edit = b.Get("backend/AlbumEdit.aspx?ProductID=" + id);
            // The cover is read from the control whose id ends in imgAlbum.
            string cover = edit.Doc.QuerySelector("[id$='imgAlbum']").GetAttribute("src").Replace("../", "");
            refused = b.Submit(edit, N(edit, "btnAlbumEdit"), null, new[] { (N(edit, "fulPhoto"), "bia.txt", Png) });
            Assert.Contains("alert('Chỉ hỗ trợ những file: jpg, jpeg, gif, png, bmp, tiff')", refused.Html);
            Assert.Equal(HttpStatusCode.OK, Status(cover));
            // This is cleanup: the album and its cover are deleted.
            b.PostForm("backend/AlbumList.aspx", ("hidProductIDDelete", id));
        }

        [Fact]
        public void PagesOpenedByARoleTheyDoNotAdmitGoToHome()
        {
            var people = LogIn("cntpeople", "cnt123");
            // Each page opened by the cntpeople role must end on Home after redirects, which is
            // checked through the final URL's path.
            foreach (var url in new[] { "ArticleCreate.aspx", "ArticleList.aspx", "MenuCreate.aspx", "AlbumList.aspx", "AlbumPhoto.aspx?ProductID=1", "ClipList.aspx" })
                Assert.Equal("/module/Home.aspx", people.Get("backend/" + url).Url.AbsolutePath);
            var editor = Editor();
            foreach (var url in new[] { "ShareLink.aspx", "InsertMassArticle.aspx" })
                Assert.Equal("/module/Home.aspx", editor.Get("backend/" + url).Url.AbsolutePath);
            // For this page the editor is redirected to AdminError instead of Home.
            Assert.Equal("/backend/AdminError.aspx", editor.Get("backend/ArticleTypeList.aspx").Url.AbsolutePath);
            // An anonymous visitor is also sent to Home.
            Assert.Equal("/module/Home.aspx", new Browser().Get("backend/AlbumCreate.aspx").Url.AbsolutePath);
        }
    }

    /// <summary>InsertMassArticle adds 401 public articles to the sections 2-5, so it runs after every
    /// other test (see LastCollectionOrderer) and leaves the lists of the other tests as they were.</summary>
    [Collection(LastCollectionOrderer.Last)]
    public class MassArticleTests
    {
        /// <summary>
        /// This counts the list rows of one type, minus the header row, filtered by the same
        /// postback the list tests use.
        /// </summary>
        static int Count(Browser b, string type)
        {
            var list = b.Get("backend/ArticleList.aspx");
            list = b.PostBack(list, ContentAdminTests.N(list, "ddlArticleType"), "",
                new[] { (ContentAdminTests.N(list, "ddlArticleType"), type), (ContentAdminTests.N(list, "ddlAmountRecord"), "0") });
            return list.Doc.QuerySelectorAll("#articles tr").Length - 1;
        }

        [Fact]
        public void InsertFillsTheSectionsWithArticles()
        {
            var b = ContentAdminTests.LogIn("admin", "admin123");
            int before = Count(b, "3");
            var page = b.Get("backend/InsertMassArticle.aspx");
            // This clicks the page's insert button with the form's current values.
            b.Submit(page, ContentAdminTests.N(page, "insert"));
            // Only section 3 is counted, before and after the insert in the same session, so any
            // articles already there do not matter.
            Assert.Equal(before + 101, Count(b, "3"));
        }
    }

    /// <summary>Runs the collection named Last after all others, which keep a fixed order.</summary>
    public class LastCollectionOrderer : ITestCollectionOrderer
    {
        /// <summary>
        /// The MassArticleTests collection takes this display name, which is what the orderer looks
        /// for.
        /// </summary>
        public const string Last = "Runs last";

        /// <summary>
        /// The collection named Last sorts with key 1 and all others with key 0, so it runs last.
        /// The others follow their UniqueID strings compared ignoring case, which gives a fixed
        /// order. Parallel test runs are disabled, so the order holds.
        /// </summary>
        public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> collections) =>
            collections.OrderBy(c => c.DisplayName == Last ? 1 : 0).ThenBy(c => c.UniqueID.ToString(), StringComparer.OrdinalIgnoreCase);
    }
}
