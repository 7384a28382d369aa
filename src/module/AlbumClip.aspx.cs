/*
 * Shows a video clip with paged comments. Page_Load takes the clip list from GetSomeVideo("61")
 * and picks the current clip from the clipID query or the first row. It applies a posted comment
 * edit by the comment's owner, or a query-string delete by users with role 1, 2, 5 or 7, then
 * chooses which page of 10 comments to show. Pages are grouped into bars of five, and the
 * CurrentBar cookie lets the a=1 and a=-1 links step between bars.
 */
using System;
using System.Data;
using System.Web.UI;

using ralvenia.AppCode;

namespace ralvenia.module
{
    public partial class AlbumClip : Page
    {
        protected VideoClip _videoClip = new VideoClip();
        protected General _general = new General();
        protected Comment _comment = new Comment();
        /// <summary>
        /// Index of the current clip's row in _dt, left at 0 when the clip is not found there.
        /// </summary>
        protected int _clipIndex = 0;
        /// <summary>
        /// Current bar of five page links, starting at 1.
        /// </summary>
        protected int _currentbar = 1;
        protected string _productID;
        protected DataTable _dt, _dtComment;
        /// <summary>
        /// _pageflag is the 1-based comment page to load, and _beginPage and _endPage bound the
        /// page links shown for the current bar.
        /// </summary>
        protected int _pageflag, _totalPages, _totalCommentNumber, _totalBars, _beginPage, _endPage;

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {

                #region Get Video Clip
                _dt = _videoClip.GetSomeVideo("61");

                // Without clipID the first listed clip is used. An empty list makes Rows[0] throw,
                // and the catch turns that into a redirect to the home page.
                if (Request.QueryString["clipID"] == null && _productID == null)
                {
                    _clipIndex = 0;
                    _productID = _dt.Rows[_clipIndex]["ProductID"].ToString();
                }

                if (Request.QueryString["clipID"] != null)
                {
                    _productID = Request.QueryString["clipID"].ToString();

                    for (int i = 0; i < _dt.Rows.Count; i++)
                    {
                        if (_productID == _dt.Rows[i]["ProductID"].ToString())
                        {
                            _clipIndex = i;
                            break;
                        }
                    }
                }

                //Edit comment
                if (Request.Form["txtNewComment"] != "" && Request.Form["hidCommentID"] != null &&
                    Request.Form["hidStatus"] != null && _comment.checkCommentOwner(Session["username"].ToString(), Request.Form["hidCommentID"]))
                {
                    // Reached only when hidCommentID and hidStatus are posted and
                    // checkCommentOwner accepts the session username for that comment.
                    string commentID = Request.Form["hidCommentID"];
                    string commentContent = Request.Form["txtNewComment"];
                    _comment.ContentCommentUpdate(commentID, commentContent);
                }

                if (Request.QueryString["b"] != null)
                    {
                        if (Session["role"].ToString() == "1" ||
                            Session["role"].ToString() == "2" ||
                            Session["role"].ToString() == "5" ||
                            Session["role"].ToString() == "7")
                        {
                            string request = Request.QueryString["b"];
                            var numberRegexComment = System.Text.RegularExpressions.Regex.Match(request, @"^[0-9]+$",
                                System.Text.RegularExpressions.RegexOptions.IgnoreCase);

                            // Only digit strings of at most four characters are passed to
                            // CommentDelete.
                            if (request.Length <= 4 && numberRegexComment.Success)
                            {
                                _comment.CommentDelete(request);
                            }
                        }
                    }

                // A null count is treated as 0.
                _totalCommentNumber = _comment.TotalCommentOfOneProduct(_productID).GetValueOrDefault();
                _totalPages = _general.Divide(_totalCommentNumber, 10);
                _totalBars = _general.Divide(_totalPages, 5);

                if (Request.QueryString["page"] != null)
                {
                    string request = Request.QueryString["page"];
                    var numberRegex = System.Text.RegularExpressions.Regex.Match(request, @"^[0-9]+$", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    // A page value that fails this check leaves _pageflag at 0 and the cookie
                    // unchanged, while an out-of-range number falls back to page 1 of bar 1.
                    if (request.Length <= 4 && numberRegex.Success)
                    {
                        _pageflag = Convert.ToInt16(request);
                        if (_pageflag > 0 && _pageflag <= _totalPages)
                        {
                            _currentbar = _general.Divide(_pageflag, 5);
                            Response.Cookies["CurrentBar"].Value = _currentbar.ToString();
                        }
                        else
                        {
                            _pageflag = 1;
                            _currentbar = 1;
                            Response.Cookies["CurrentBar"].Value = _currentbar.ToString();
                        }
                    }
                }

                // With neither page nor a in the query, the first page and bar are shown.
                if (Request.QueryString["page"] == null && Request.QueryString["a"] == null)
                {
                    _currentbar = 1;
                    _pageflag = 1;
                    Response.Cookies["CurrentBar"].Value = "1";
                }
                
                // Next bar: the bar is read from the cookie and raised by one unless it is already
                // at _totalBars, then that bar's first page is loaded, so bar 3 gives page
                // (3-1)*5+1 = 11. A missing cookie makes this throw, which redirects home.
                if (Request.QueryString["a"] != null && Request.QueryString["a"] == "1")
                {
                    _currentbar = short.Parse(Request.Cookies["CurrentBar"].Value);
                    if (_currentbar < _totalBars)
                    {
                        _currentbar = _currentbar + 1;
                        Response.Cookies["CurrentBar"].Value = _currentbar.ToString();
                    }
                    _pageflag = (_currentbar - 1) * 5 + 1;
                }

                // Previous bar works the same way, with a floor of 1.
                if (Request.QueryString["a"] != null && Request.QueryString["a"] == "-1")
                {
                    _currentbar = short.Parse(Request.Cookies["CurrentBar"].Value);
                    if (_currentbar > 1)
                    {
                        _currentbar = _currentbar - 1;
                        Response.Cookies["CurrentBar"].Value = _currentbar.ToString();
                    }
                    _pageflag = (_currentbar - 1) * 5 + 1;
                }

                _dtComment = _comment.GetCommentPaged(_pageflag, 10, _productID);           

                // Bar 2 covers pages 6 to 10, and with 8 pages in total _endPage is cut to 8.
                _beginPage = (_currentbar - 1) * 5 + 1;
                _endPage = _currentbar * 5;
                if (_endPage > _totalPages)
                {
                    _endPage = _totalPages;
                }

                Session["Common_articleTypeID"] = "1";
                #endregion
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Response.Redirect("../module/Home.aspx");
            }
        }

        protected void btnPostComment_Click(object sender, EventArgs e)
        {
            try
            {
                // Page_Load has already run for this postback, so _productID holds the clip from
                // the clipID query or the first listed clip.
                _comment.CommentCreate(_productID, Session["memberID"].ToString(), txtComment.Text.Trim());
                txtComment.Text = "";

                _totalCommentNumber = _comment.TotalCommentOfOneProduct(_productID).GetValueOrDefault();
                _totalPages = _general.Divide(_totalCommentNumber, 10);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Response.Redirect("../module/Home.aspx");
            }
            // Redirects to the recomputed last comment page for this clip.
            Response.Redirect("AlbumClip.aspx?clipID=" + _productID + "&Comment=1&page=" + _totalPages);
        }
    }
}
