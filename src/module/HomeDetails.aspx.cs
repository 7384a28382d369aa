/*
 * Shows one article with related links, its comments ten per page and its star rating, and handles
 * comment edits, deletions, new comments, view counting and votes. Page_Load validates ArticleID
 * first. It then applies any posted comment edit and any delete request before loading, so the
 * comment list it reads already reflects them. Comment paging follows the same page, a and
 * CurrentBar cookie scheme as the article lists. btnPostComment_Click runs after Page_Load on the
 * postback and redirects with Comment=1 to the last comment page, which keeps that request from
 * counting a view.
 */
using System;
using System.Data;
using System.Web;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using System.Text.RegularExpressions;
using ralvenia.AppCode;
using System.Web.UI.HtmlControls;
namespace ralvenia.module
{
    public class HomeDetails : System.Web.UI.Page
    {
        AppCode.Article _article = new AppCode.Article();
        protected Product _product = new Product();
        protected General _general = new General();

        protected Comment _comment = new Comment();

        protected Rating _rating = new Rating();
        protected double _starWidth = 0;



        protected DataTable _dt;
        protected DataTable _dtLink;
        protected DataTable _dtComment;

        protected double rate;

        protected string _articleID;
        protected int _pageflag;
        protected int _totalPages;
        protected int _totalCommentNumber;
        protected int _totalBars;
        protected int _currentbar = 1;
        protected int _beginPage;
        protected int _endPage;

        protected HtmlForm form1;
        protected TextBox txtComment;
        protected Button btnPostComment;

        protected void Page_Load(object sender, EventArgs e)
        {

            // An ArticleID longer than four characters or containing a non-digit sends the browser
            // to Home; with no ArticleID, _articleID stays null.
            if (Request.QueryString["ArticleID"] != null && Request.QueryString["ArticleID"].ToString() != "")
            {
                string strArticleID = Request.QueryString["ArticleID"].ToString();
                Match mArticleID = Regex.Match(strArticleID, "^[0-9]+$", RegexOptions.IgnoreCase);
                if (strArticleID.Length <= 4 && mArticleID.Success)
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
                // An edit needs the hidden comment id and status fields, and it is applied only
                // when checkCommentOwner accepts the session username for that id; because of the
                // && order, the owner check runs only after the field checks pass.
                if (Request.Form["txtNewComment"] != "" && Request.Form["hidCommentID"] != null && Request.Form["hidStatus"] != null && _comment.checkCommentOwner(Session["username"].ToString(), Request.Form["hidCommentID"]))
                {
                    string strCommentID = Request.Form["hidCommentID"].ToString();
                    string strComment = Request.Form["txtNewComment"].ToString();
                    _comment.ContentCommentUpdate(strCommentID, strComment);

                }

                if (Request.QueryString["b"] != null)
                {
                    // Deleting through the b query value is limited to roles 1, 2, 5 and 7, and
                    // the id must be one to four digits.
                    if (Session["role"].ToString() == "1" || Session["role"].ToString() == "2" || Session["role"].ToString() == "5" || Session["role"].ToString() == "7")
                    {
                        string commentID = Request.QueryString["b"].ToString();
                        Match mCommentID = Regex.Match(commentID, "^[0-9]+$", RegexOptions.IgnoreCase);
                        if (commentID.Length <= 4 && mCommentID.Success)
                        {
                            _comment.CommentDelete(commentID);
                        }
                    }
                }

                _dt = _article.GetArticleByID(_articleID);

                // Related links come from the type of the loaded article; an ArticleID with no row
                // makes Rows[0] throw, which the catch turns into a redirect to Home.
                _dtLink = _article.GetSomeTopArticleByType("6", _dt.Rows[0]["ArticleTypeID"].ToString());




                //Phan comment va phan quan sat

                _totalCommentNumber = _comment.TotalCommentOfOneProduct(_articleID).GetValueOrDefault();
                //Phan phan trang
                _totalPages = _general.Divide(_totalCommentNumber, 10);


                _totalBars = _general.Divide(_totalPages, 5);


                if (Request.QueryString["page"] != null)
                {
                    string strpageflag = Request.QueryString["page"].ToString();
                    Match mArticleID = Regex.Match(strpageflag, "^[0-9]+$", RegexOptions.IgnoreCase);
                    if (strpageflag.Length <= 4 && mArticleID.Success)
                    {

                        // At most four digits keeps the value inside Int16; a page out of range
                        // resets to page 1 on bar 1.
                        _pageflag = System.Convert.ToInt16(strpageflag);

                        if (_pageflag > 0 && _pageflag <= _totalPages)
                        {
                            _currentbar = _general.Divide(_pageflag, 5); //Lay dc so thanh hien tai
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

                if (Request.QueryString["a"] != null && Request.QueryString["a"] == "1")  //Chuyen sang phan trang tiep theo
                {
                    // The bar comes from the cookie set on an earlier response, and the page
                    // becomes the bar's first, e.g. bar 2 gives page 6.
                    _currentbar = System.Int16.Parse(Request.Cookies["CurrentBar"].Value);
                    if (_currentbar < _totalBars)
                    {
                        _currentbar = _currentbar + 1;
                        Response.Cookies["CurrentBar"].Value = _currentbar.ToString();
                    }
                    _pageflag = (_currentbar - 1) * 5 + 1;
                }

                if (Request.QueryString["a"] != null && Request.QueryString["a"] == "-1") //Chuyen ve phan trang truoc
                {
                    _currentbar = System.Int16.Parse(Request.Cookies["CurrentBar"].Value);
                    if (_currentbar > 1)
                    {
                        _currentbar = _currentbar - 1;
                        Response.Cookies["CurrentBar"].Value = _currentbar.ToString();
                    }
                    _pageflag = (_currentbar - 1) * 5 + 1;
                }

                _dtComment = _comment.GetCommentPaged(_pageflag, 10, _articleID); //Lay 10 danh gia trong trang
                // Page links span the current bar's five pages, cut at _totalPages; with bar 2 and
                // 7 pages they run from 6 to 7.
                _beginPage = (_currentbar - 1) * 5 + 1;
                _endPage = _currentbar * 5;
                if (_endPage > _totalPages) _endPage = _totalPages;


                //Phan tang luot xem
                if (Request.QueryString["ArticleID"] != null && Request.QueryString["Comment"] == null)
                {
                    if (!Page.IsPostBack)
                    {
                        _product.IncreaseProductView(_articleID);
                    }

                }

                //Phan vote (rate)
                if (Request.QueryString["rate"] == "1" | Request.QueryString["rate"] == "2" | Request.QueryString["rate"] == "3" | Request.QueryString["rate"] == "4" | Request.QueryString["rate"] == "5")
                {
                    if (!Page.IsPostBack)
                    {
                        // A logged-in user's vote goes to RatingCreateOrRecreate with the session
                        // memberID; an empty username instead registers a script that shows an
                        // alert and calls the client showhide function on loginform.
                        if (Session["username"].ToString() != "")
                        {
                            string rating = Request.QueryString["rate"].ToString();
                            _rating.RatingCreateOrRecreate(_articleID, Session["memberID"].ToString(), rating);
                        }
                        else
                        {
                            string aJavaScript = "<script language=JavaScript>alert('Đăng nhập để có thể đánh giá bài viết.');showhide('loginform');</script>";
                            this.Page.ClientScript.RegisterStartupScript(typeof(System.Web.UI.Page), "alert", aJavaScript);
                        }
                    }

                }

                // The average mark times 16 gives the filled star width, e.g. an average of 3.5
                // gives 56.
                _starWidth = _rating.AverageMark(_articleID) * 16;

                Session["Common_articleTypeID"] = "1";
            }catch(Exception ex)
            {
                Console.WriteLine(ex.Message);
                Response.Redirect("../module/Home.aspx");
            }
        }

        protected void btnPostComment_Click(object sender, EventArgs e)
        {
            try { 
            // _articleID was set from the query string by Page_Load on this same postback.
            bool isSuccessfull = _comment.CommentCreate(_articleID, Session["memberID"].ToString(), txtComment.Text.Trim());
            txtComment.Text = "";


            // The count is read again after the insert, so _totalPages includes the new comment
            // and the redirect lands on the last page.
            _totalCommentNumber = _comment.TotalCommentOfOneProduct(_articleID).GetValueOrDefault();
            //Phan phan trang
            _totalPages = _general.Divide(_totalCommentNumber, 10);
            }catch(Exception ex)
            {
                Console.WriteLine(ex.Message);
                Response.Redirect("../module/Home.aspx");
            }
            // This Redirect sits outside the try, so the ThreadAbortException it raises to end the
            // request is not caught by the catch above.
            Response.Redirect("HomeDetails.aspx?ArticleID=" + _articleID + "&Comment=1&page=" + _totalPages);
        }
    }
}
