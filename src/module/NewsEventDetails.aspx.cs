/*
 * Shows one article with its comments, related links and star rating, and handles the actions that
 * arrive with it: editing or deleting a comment, counting a view, recording a rating and posting a
 * new comment. Page_Load validates ArticleID and applies any comment edit or delete first, so the
 * comment list loaded afterwards already reflects it. It then loads the article and pages its
 * comments, ten per page in bars of five, using the same page, a and CurrentBar cookie scheme as
 * Home. btnPostComment_Click runs after Page_Load on postback. Exceptions inside either handler
 * redirect to Home.aspx.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;




namespace ralvenia.module
{
    public partial class NewsEventDetails : System.Web.UI.Page
    {
        private AppCode.Article _article = new AppCode.Article();
        protected AppCode.Product _product = new AppCode.Product();
        protected AppCode.General _general = new AppCode.General();
        protected AppCode.Comment _comment = new AppCode.Comment();
        protected AppCode.Rating _rating = new AppCode.Rating();

        protected DataTable _dt;
        protected DataTable _dtLink;
        protected DataTable _dtComment;
        protected double _starWidth = 0;
        protected double rate;
        protected int _currentbar = 1;
        /// <summary>
        /// Set only from a one-to-four-digit ArticleID value; it stays null when no ArticleID is
        /// given.
        /// </summary>
        protected string _articleID;
        protected int _pageflag;
        protected int _totalPages;
        protected int _totalCommentNumber;
        protected int _totalBars;
        protected int _beginPage;
        protected int _endPage;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request.QueryString["ArticleID"] != null)
            {
                string _check = Request.QueryString["ArticleID"].ToString();
                System.Text.RegularExpressions.Match match = System.Text.RegularExpressions.Regex.Match(_check, @"^[0-9]+$", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

                if (_check.Length <= 4 && match.Success)
                {
                    _articleID = _check;
                    
                }
                else
                {
                    Response.Redirect("Home.aspx");
                }
            }

            try
            {
                
                // Edits a comment only when the form carries a comment id and a status and the
                // session user owns that comment. An absent txtNewComment is null, which still
                // differs from "". The && chain short-circuits, so the username lookup and the
                // ownership query run only after the form fields are found. A missing username in
                // session throws into the catch.
                if (Request.Form["txtNewComment"] != "" && Request.Form["hidCommentID"] != null && Request.Form["hidStatus"] != null && _comment.checkCommentOwner(Session["username"].ToString(), Request.Form["hidCommentID"]))
                {
                    string commentID = Request.Form["hidCommentID"].ToString();
                    string commentContent = Request.Form["txtNewComment"].ToString();
                    bool check = _comment.ContentCommentUpdate(commentID, commentContent);
                }
                if (Request.QueryString["b"] != null)
                {                   
                    // Deletion through b is limited to the four listed role values and a
                    // one-to-four-digit id, with no ownership check. A missing role in session
                    // throws into the catch.
                    if (Session["role"].ToString()=="1" || Session["role"].ToString() == "2" || Session["role"].ToString() == "5" || Session["role"].ToString() == "7")
                    {
                        string _delComment = Request.QueryString["b"].ToString();
                        System.Text.RegularExpressions.Match delMatch = System.Text.RegularExpressions.Regex.Match(_delComment, @"^[0-9]+$", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

                        if (_delComment.Length <= 4 && delMatch.Success)
                        {                            
                                bool check = _comment.CommentDelete(_delComment);
                        }
                    }
                }

                // GetArticleByID returns only status-0 articles, so an unknown or disabled ID
                // leaves _dt empty; Rows[0] then throws and the catch redirects to Home.aspx.
                // _dtLink holds the six newest enabled articles of the same type.
                _dt = _article.GetArticleByID(_articleID);
                _dtLink = _article.GetSomeTopArticleByType("6", _dt.Rows[0]["ArticleTypeID"].ToString());
                _totalCommentNumber = _comment.TotalCommentOfOneProduct(_articleID).GetValueOrDefault();
                // Ten comments per page and five page links per bar.
                _totalPages = _general.Divide(_totalCommentNumber, 10);
                _totalBars = _general.Divide(_totalPages, 5);

                if (Request.QueryString["page"] != null)
                {
                    string _pageCheck = Request.QueryString["page"].ToString();
                    System.Text.RegularExpressions.Match pageMatch = System.Text.RegularExpressions.Regex.Match(_pageCheck, @"^[0-9]+$", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

                    // A non-numeric page with no a value leaves _pageflag at 0, which selects
                    // comment rows -9 to 0 and shows none. An in-range page sets the bar and the
                    // cookie; an out-of-range page falls back to page 1.
                    if (_pageCheck.Length <= 4 && pageMatch.Success)
                    {
                        _pageflag = Convert.ToInt16(_pageCheck);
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

                if (Request.QueryString["page"] == null && Request.QueryString["a"] == null)
                {
                    _currentbar = 1;
                    _pageflag = 1;
                    Response.Cookies["CurrentBar"].Value = "1";
                }
        
                if (Request.QueryString["a"] != null && Request.QueryString["a"] == "1")
                {
                    // a=1 and a=-1 step the cookie's bar within 1 to _totalBars and open its first
                    // page, so bar 2 gives page 6. A missing cookie throws into the catch.
                    _currentbar = Int16.Parse(Request.Cookies["CurrentBar"].Value);
                    if (_currentbar < _totalBars)
                    {
                        _currentbar += 1;
                        Response.Cookies["CurrentBar"].Value = _currentbar.ToString();
                    }
                    _pageflag = (_currentbar - 1) * 5 + 1;
                }

                if (Request.QueryString["a"] != null && Request.QueryString["a"] == "-1")
                {
                    _currentbar = Int16.Parse(Request.Cookies["CurrentBar"].Value);
                    if (_currentbar > 1)
                    {
                        _currentbar -= 1;
                        Response.Cookies["CurrentBar"].Value = _currentbar.ToString();
                    }
                    _pageflag = (_currentbar - 1) * 5 + 1;
                }

                _dtComment = _comment.GetCommentPaged(_pageflag, 10, _articleID);

                // The visible page links: bar 3 covers pages 11 to 15, capped at _totalPages.
                _beginPage = (_currentbar - 1) * 5 + 1;
                _endPage = (_currentbar) * 5;
                if (_endPage > _totalPages)
                {
                    _endPage = _totalPages;
                }
				
                if (Request.QueryString["ArticleID"] != null)
                {
                    // A view is counted only on a non-postback request without Comment. The
                    // redirect after posting a comment carries Comment=1, so it is not counted.
                    if (Request.QueryString["Comment"] == null)
                    {
                                   
                            if (!IsPostBack)
                            {
                               _product.IncreaseProductView(_articleID);
                            }                        
                    }              
                }
                

                // Only an exact rate value of 1 to 5 is acted on. The non-short-circuit |
                // evaluates every comparison but gives the same result as ||.
                if (Request.QueryString["rate"] == "1" | Request.QueryString["rate"] == "2" | Request.QueryString["rate"] == "3"
                    | Request.QueryString["rate"] == "4" | Request.QueryString["rate"] == "5")
                {

                    if (!IsPostBack)
                    {
                        // A non-empty username records the rating against the session's member ID.
                        // An empty username instead registers a startup script that shows an alert
                        // and calls showhide('loginform'). A missing username value throws into
                        // the catch.
                        if (Session["username"].ToString() != "")
                        {
                            string rate = Request.QueryString["rate"].ToString();
                            _rating.RatingCreateOrRecreate(_articleID, Session["memberID"].ToString(), rate);
                        }
                        else
                        {
                            string showhide = "<script language=JavaScript>alert('Đăng nhập để có thể đánh giá bài viết.');showhide('loginform');</script>";
                            this.Page.ClientScript.RegisterStartupScript(typeof(Page), "alert", showhide);
                        }
                        
                    }

                }

                // Scales the average mark by 16; an average of 3.5 gives 56.
                _starWidth = _rating.AverageMark(_articleID) * 16;

                Session["Common_articleTypeID"] = "5";

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Response.Redirect("../module/Home.aspx");
            }
        }

        /// <summary>
        /// Runs after Page_Load on postback, so _articleID is already set from the query string. It
        /// stores the trimmed text for the session's member, clears the box and recounts the pages.
        /// It then redirects to page _totalPages with Comment=1; because comments are numbered by
        /// ascending CommentID, the newest sit on the highest page. An exception redirects to
        /// Home.aspx instead.
        /// </summary>
        protected void btnPostComment_Click(object sender, EventArgs e)
        {
            try
            {
                bool commentPosted = _comment.CommentCreate(_articleID, Session["memberID"].ToString(), txtComment.Text.Trim());
                txtComment.Text = "";
                _totalCommentNumber = _comment.TotalCommentOfOneProduct(_articleID).GetValueOrDefault();
                _totalPages = _general.Divide(_totalCommentNumber, 10);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Response.Redirect("../module/Home.aspx");
            }
            Response.Redirect("NewsEventDetails.aspx?ArticleID=" + _articleID+"&Comment=1&page="+ _totalPages);
        }
    }
}
