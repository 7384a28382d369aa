/*
 * Shows one article with its related links, paged comments and star rating, and handles the
 * actions posted or linked from that view. The article ID comes from the query string. Before the
 * article is read, a comment may be edited by its owner or deleted by a moderator role. The
 * comment page is then chosen the same way as in the album listing, the view count is raised, a
 * rating may be recorded and the average mark is turned into a star width. Posting a new comment
 * redirects back with Comment=1 and the last page number, so the reload is not counted as a view.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text.RegularExpressions;
using System.Data;
using System.Net.Configuration;
namespace ralvenia.module
{
    public class NutritionDetails : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.TextBox txtComment;
        protected System.Web.UI.WebControls.Button btnPostComment;
        
        protected System.Data.DataTable _dt;
        protected System.Data.DataTable _dtLink;
        protected System.Data.DataTable _dtComment;
        /// <summary>
        /// The rating branch declares a local string of the same name, so this method leaves the
        /// field at 0.
        /// </summary>
        protected double rate = 0;
        protected string _articleID;

        //comment paging
        protected int _pageflag=0;
        /// <summary>
        /// Comment paging uses ten comments per page and five page links per bar.
        /// </summary>
        protected int _totalPages = 0;
        protected int _totalCommentNumber = 0;
        protected int _totalBars = 0;
        protected int _beginPage = 0;
        protected int _endPage = 0;

        private AppCode.Article _article = new AppCode.Article();
        protected AppCode.Product _product = new AppCode.Product();
        protected AppCode.General _general = new AppCode.General();
        protected AppCode.Comment _comment = new AppCode.Comment();
        protected AppCode.Rating _rating = new AppCode.Rating();
        /// <summary>
        /// Set to the article's average mark times 16 near the end of Page_Load.
        /// </summary>
        protected double _starWidth = 0;
        protected int _currentbar=1;
        protected void Page_Load(object sender, System.EventArgs e)
        {

            // With no ArticleID in the query string, _articleID stays null.
            if (Request.QueryString["ArticleID"] != null)
            {
                String strArticleID= Request.QueryString["ArticleID"].ToString();
                Match m2 = Regex.Match(strArticleID, @"^[0-9]+$", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                // The ID must be digits only and at most four characters. Anything else leaves
                // through Response.Redirect, which ends the response, so the code below does not
                // run.
                if (strArticleID.Length <= 4 && m2.Success)
                {
                    _articleID = strArticleID;
                }
                else
                {
                    Response.Redirect("Home.aspx");
                }
            }
            try
            {
                // An edit needs both hidden fields present and checkCommentOwner to accept the
                // session username for that comment. The && order keeps the owner check from
                // running with a missing comment ID.
                if (Request.Form["txtNewComment"] != "" && Request.Form["hidCommentID"] != null && Request.Form["hidStatus"] != null && _comment.checkCommentOwner(Session["username"].ToString(), Request.Form["hidCommentID"]))
                {
                    string idcomment = Request.Form["hidCommentID"].ToString();
                    string newContent = Request.Form["txtNewComment"].ToString();
                    _comment.ContentCommentUpdate(idcomment, newContent);
                }

                //xóa bình luận
                if (Request.QueryString["b"] != null && (Session["role"].ToString() == "1" || Session["role"].ToString() == "2" || Session["role"].ToString() == "5" || Session["role"].ToString() == "7"))
                {
                    // Only roles 1, 2, 5 and 7 reach this point. The comment ID gets the same
                    // digits-and-length check as the article ID, and an invalid ID is ignored
                    // rather than redirected.
                    string idComment = Request.QueryString["b"].ToString();
                    Match m1 = Regex.Match(idComment, @"^[0-9]+$", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    if (idComment.Length <= 4 && m1.Success)
                    {
                        _comment.CommentDelete(idComment);
                    }
                }
                
                // The edit and delete above run first, so the count and comment page read below
                // already reflect them. If no article row comes back, Rows[0] throws, and the
                // catch sends the visitor home.
                _dt = _article.GetArticleByID(_articleID);
                // Related links are chosen by the current article's own type ID.
                _dtLink = _article.GetSomeTopArticleByType("6", _dt.Rows[0]["ArticleTypeID"].ToString());

                //phan trang comment
                _totalCommentNumber = Convert.ToInt32(_comment.TotalCommentOfOneProduct(_articleID));
                _totalPages = _general.Divide(_totalCommentNumber, 10);//10 commnet 1 trang
                _totalBars = _general.Divide(_totalPages, 5);//5 pages 1 bar

                // Same page and bar rules as the album listing. A numeric page of at most four
                // digits inside 1 to _totalPages sets the bar; any other number falls back to page
                // 1.
                if (Request.QueryString["page"] != null)
                {
                    string IDgoto = Request.QueryString["page"].ToString();
                    Match m = Regex.Match(IDgoto, @"^[0-9]+$", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    if (IDgoto.Length <= 4 && m.Success)
                    {
                        _pageflag = Convert.ToInt16(IDgoto);
                        if (_pageflag > 0 && _pageflag <= _totalPages)
                        {
                            _currentbar = _general.Divide(_pageflag,5); //the so bar hien tai
                            Response.Cookies["CurrentBar"].Value = _currentbar.ToString();
                        }
                        else 
                        { 
                            //đảm bảo cái page này tồn tại chứ không # 1
                            _pageflag = 1;
                            _currentbar = 1; //the so bar hien tai
                            Response.Cookies["CurrentBar"].Value = _currentbar.ToString();
                        }                       
                    }
                }
                if (Request.QueryString["page"] == null && Request.QueryString["a"] == null)
                {
                    _currentbar = 1; //the so bar hien tai
                    _pageflag = 1;
                    Response.Cookies["CurrentBar"].Value = _currentbar.ToString();
                }
                // Checked after the page value, so a bar step overrides it. Example: cookie "1",
                // a=1 and three bars give bar 2 and page (2-1)*5+1 = 6.
                if (Request.QueryString["a"] != null)
                {
                    if (Request.QueryString["a"] == "1")
                    {
                        _currentbar = Int16.Parse(Request.Cookies["CurrentBar"].Value);
                        if (_currentbar < _totalBars)
                        {
                            _currentbar++;
                            Response.Cookies["CurrentBar"].Value = _currentbar.ToString();
                        }
                        _pageflag = (_currentbar - 1) * 5 + 1;
                    }
                    if (Request.QueryString["a"] == "-1")
                    {
                        _currentbar = Int16.Parse(Request.Cookies["CurrentBar"].Value);
                        if (_currentbar > 1)
                        {
                            _currentbar--;
                            Response.Cookies["CurrentBar"].Value = _currentbar.ToString();
                        }
                        _pageflag = (_currentbar - 1) * 5 + 1;
                    }
                }
                _dtComment = _comment.GetCommentPaged(_pageflag, 10,_articleID);
                _beginPage = (_currentbar - 1) * 5 + 1; //begin page
                _endPage = _currentbar * 5; //end page
                if (_endPage > _totalPages) { _endPage = _totalPages; }
                // Comment marks the redirect made after posting a comment, and postbacks are
                // skipped too, so neither raises the view count a second time.
                if (Request.QueryString["ArticleID"] != null && Request.QueryString["Comment"] == null)
                {
                    if (!IsPostBack)
                    {
                        _product.IncreaseProductView(_articleID);
                    }
                }
                // Only the literal values "1" to "5" are accepted; any other rate value records
                // nothing.
                if (Request.QueryString["rate"] == "1" | Request.QueryString["rate"] == "2" | Request.QueryString["rate"] == "3" | Request.QueryString["rate"] == "4" | Request.QueryString["rate"] == "5")
                {
                    if (!IsPostBack)
                    {
                        // A logged-in visitor's rating is stored against their memberID. A guest
                        // instead gets a startup script that shows an alert and calls
                        // showhide('loginform').
                        if (Session["username"].ToString() != "")
                        {
                            string rate = Request.QueryString["rate"].ToString();
                            _rating.RatingCreateOrRecreate(_articleID, Session["memberID"].ToString(), rate);
                        }
                        else
                        {
                            string jsFunction = "<script language=JavaScript>alert('Đăng nhập để có thể đánh giá bài viết.');showhide('loginform');</script>";
                            this.Page.ClientScript.RegisterStartupScript(typeof(Page), "alert", jsFunction);
                        }
                    }
                }
                // Example: an average mark of 3.5 gives a width of 56, at 16 per star.
                _starWidth = _rating.AverageMark(_articleID) * 16;
                Session["Common_articleTypeID"] = "3";
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Response.Redirect("../module/Home.aspx");
            }
        }
        /// <summary>
        /// Page_Load runs before this handler in the same request and sets _articleID from the
        /// query string; the insert and recount depend on it.
        /// </summary>
        protected void btnPostComment_Click(object sender, EventArgs e)
        {
            try
            {
                Boolean result = _comment.CommentCreate(_articleID, Session["memberID"].ToString(), txtComment.Text.Trim());
                txtComment.Text = "";
                _totalCommentNumber = Convert.ToInt32(_comment.TotalCommentOfOneProduct(_articleID));
                // Recounting after the insert makes _totalPages the last page number, including
                // the new comment, for the redirect below.
                _totalPages = _general.Divide(_totalCommentNumber, 10);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Response.Redirect("../module/Home.aspx");
            }
            // This line is outside the try, so a successful post always ends here; after a caught
            // exception, the earlier Redirect has already ended the response. Comment=1 keeps the
            // reload from raising the view count.
            Response.Redirect("NutritionDetails.aspx?ArticleID=" + _articleID + "&Comment=1&page=" + _totalPages);
        }
    }
}
