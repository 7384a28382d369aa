/*
 * Code-behind for an article page with comments, a star rating and a paged comment list. Page_Load
 * validates ArticleID, applies comment edits and deletions from the request, and loads the
 * article, related articles and the comment count. It then works out the current page and a bar of
 * five page links kept in the CurrentBar cookie, loads ten comments for that page, counts a view
 * and records a rating. btnPostComment_Click adds a comment and redirects to the last page with
 * Comment=1, which keeps that reload from counting a view.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Text.RegularExpressions;
using ralvenia.AppCode;

namespace ralvenia.module
{
    public partial class TeachingDetails : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.TextBox txtComment;
        protected System.Web.UI.WebControls.Button btnPostComment;

        private AppCode.Article _article = new AppCode.Article();
        protected System.Data.DataTable _dt;
        protected Product _product = new Product();
        protected System.Data.DataTable _dtLink;
        protected General _general = new General();
        protected System.Data.DataTable _dtComment;
        protected Comment _comment = new Comment();
        protected Rating _rating = new Rating();
        protected double rate = 0;
        protected string _articleID;
        /// <summary>
        /// Average rating times 16, used as the width of the star display.
        /// </summary>
        protected double _starWidth = 0;
        /// <summary>
        /// Current comment page, 1-based.
        /// </summary>
        protected int _pageflag;
        protected int _totalPages;
        protected int _totalCommentNumber;
        /// <summary>
        /// Number of five-page bars.
        /// </summary>
        protected int _totalBars;
        protected int _beginPage;
        protected int _endPage;
        /// <summary>
        /// 1-based index of the bar of page links being shown.
        /// </summary>
        protected int _currentbar = 1;

        protected void Page_Load(object sender, EventArgs e)
        {

            if (Request.QueryString["ArticleID"] != null)
            {
                string id = Request.QueryString["ArticleID"].ToString();
                // Only digits up to four characters are accepted, so anything else is sent home;
                // without the ArticleID parameter, _articleID stays null.
                Match m = Regex.Match(id, @"^[0-9]+$", RegexOptions.IgnoreCase);
                if (id.Length <= 4 && m.Success)
                {
                   _articleID = id;
                }
                else
                {
                    Response.Redirect("Home.aspx");
                }
            }

            try
            {
                #region  sua comment
                // An edit needs the new text, a comment ID, hidStatus "1", and a signed-in user
                // who owns the comment by username.
                if (Request.Form["txtNewComment"] != "" && Request.Form["hidCommentID"] != null && Request.Form["hidStatus"] == "1" && _comment.checkCommentOwner(Session["username"].ToString(), Request.Form["hidCommentID"]))
                {
                    string commentID = Request.Form["hidCommentID"].ToString();
                    string commentContent = Request.Form["txtNewComment"].ToString();
                    _comment.ContentCommentUpdate(commentID, commentContent);
                }
                #endregion

                #region xoa comment
                if (Request.QueryString["b"] != null)
                {
                    // Deleting is allowed for roles 1, 2, 5 and 7, and the comment ID must pass
                    // the same digits-up-to-four check.
                    if ((Session["role"].ToString() == "1" || Session["role"].ToString() == "2" || Session["role"].ToString() == "5" || Session["role"].ToString() == "7"))
                    {
                        string b_commentID = Request.QueryString["b"].ToString();
                        Match n = Regex.Match(b_commentID, @"^[0-9]+$", RegexOptions.IgnoreCase);
                        if (b_commentID.Length <= 4 && n.Success)
                        {
                            _comment.CommentDelete(b_commentID);
                        }
                    }
                }
                #endregion
                _dt = _article.GetArticleByID(_articleID);
                // ArticleTypeID is read from the first row, so an unknown article throws here and
                // lands in the catch.
                _dtLink = _article.GetSomeTopArticleByType("6", _dt.Rows[0]["ArticleTypeID"].ToString());
                _totalCommentNumber = _comment.TotalCommentOfOneProduct(_articleID).GetValueOrDefault();
                // Ten comments per page and five page links per bar.
                _totalPages = _general.Divide(_totalCommentNumber,10);
                _totalBars = _general.Divide(_totalPages, 5);

                if (Request.QueryString["page"] != null)
                {
                    
                    string strPage = Request.QueryString["page"].ToString();
                    Match kt = Regex.Match(strPage, @"^[0-9]+$", RegexOptions.IgnoreCase);
                    if (strPage.Length <= 4 && kt.Success)
                    {
                        // A page inside 1 to _totalPages selects the bar containing it through
                        // Divide(page, 5), and an out-of-range value resets to page 1, bar 1. A
                        // value that fails the digit check leaves _pageflag at its default.
                        _pageflag = Convert.ToInt16(strPage);
                        if (_pageflag > 0 && !(_pageflag > _totalPages))
                        {
                            _currentbar = (_general.Divide(_pageflag, 5));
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
                // With neither page nor a, the view starts at page 1.
                if (Request.QueryString["page"] == null && Request.QueryString["a"] == null)
                {
                    _currentbar = 1;
                    _pageflag = 1;
                    Response.Cookies["CurrentBar"].Value = _currentbar.ToString();
                }
                // a=1 moves to the next bar while below _totalBars, and a=-1 moves to the previous
                // bar while above 1, starting from the bar stored in the cookie. The page becomes
                // the first of that bar; bar 3 gives (3-1)*5+1 = 11. The cookie must hold a number
                // or short.Parse throws.
                if (Request.QueryString["a"] != null)
                {
                    if (Request.QueryString["a"] == "1")
                    {
                        _currentbar = short.Parse(Request.Cookies["CurrentBar"].Value);
                        if (_currentbar < _totalBars)
                        {
                            _currentbar = _currentbar +1;
                            Response.Cookies["CurrentBar"].Value = _currentbar.ToString();
                        }
                        _pageflag = (_currentbar - 1) * 5 + 1;
                    }
                    if (Request.QueryString["a"] == "-1")
                    {
                        _currentbar = short.Parse(Request.Cookies["CurrentBar"].Value);
                        if (_currentbar > 1)
                        {
                            _currentbar = _currentbar - 1;
                            Response.Cookies["CurrentBar"].Value = _currentbar.ToString();
                        }
                        _pageflag = (_currentbar - 1) * 5 + 1;
                    }
                }
                _dtComment = _comment.GetCommentPaged(_pageflag, 10,_articleID);

                // Link range for the bar: bar 2 gives pages 6 to 10, cut to 8 when only 8 pages
                // exist.
                _beginPage = (_currentbar - 1) * 5 + 1;
                _endPage = _currentbar * 5;
                if (_endPage > _totalPages)
                {
                    _endPage = _totalPages;
                }
                // Views count only on first requests without Comment, so the redirect after
                // posting a comment is not counted.
                if (Request.QueryString["ArticleID"] != null && Request.QueryString["Comment"] == null)
                {
                    if (!IsPostBack) _product.IncreaseProductView(_articleID);
                }

                // Check rating star
                if (Request.QueryString["rate"] == "1" | Request.QueryString["rate"] == "2" | Request.QueryString["rate"] == "3" | Request.QueryString["rate"] == "4" | Request.QueryString["rate"] == "5")
                {
                    // Only "1" to "5" get here. A signed-in user's rating is saved or replaced;
                    // otherwise an alert is shown and the login form is toggled.
                    if (!IsPostBack)
                    {
                        if (Session["username"].ToString() != "")
                        {
                            string rating = Request.QueryString["rate"].ToString();
                            _rating.RatingCreateOrRecreate(_articleID, Session["memberID"].ToString(), rating);
                        }
                        else
                        {
                            string s = "<script language=JavaScript>alert('Đăng nhập để có thể đánh giá bài viết.');showhide('loginform');</script>";
                            this.Page.ClientScript.RegisterStartupScript(typeof(System.Web.UI.Page), "alert",s );
                        }
                    }
                }

                // An average of 3.5 gives 56.
                _starWidth = _rating.AverageMark(_articleID) * 16;
                Session["Common_articleTypeID"] = "4";
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.Message);
                Response.Redirect("../module/Home.aspx");
            }
           
        }


        #region Effect Control
        /// <summary>
        /// Page_Load has already run for this postback, so _articleID is set from the query string.
        /// The count is read again after saving so the redirect targets the last page. On error the
        /// catch redirects home, which ends the request before the final redirect.
        /// </summary>
        protected void btnPostComment_Click(object sender, EventArgs e)
        {
            try
            {
                Boolean kt = _comment.CommentCreate(_articleID, Session["memberID"].ToString(), txtComment.Text.Trim());
                _totalCommentNumber = _comment.TotalCommentOfOneProduct(_articleID).GetValueOrDefault();
                _totalPages = _general.Divide(_totalCommentNumber, 10);
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.Message);
                Response.Redirect("../module/Home.aspx");
            }
            Response.Redirect("TeachingDetails.aspx?ArticleID=" + _articleID + "&Comment=1&page=" + _totalPages);
        }
        #endregion
    }
}
