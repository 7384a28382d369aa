/*
 * Shows a health article chosen by a numeric ArticleID, with related articles of the same type,
 * its paged comments and a star rating. It also handles posting, editing and deleting comments and
 * rating the article. Page_Load validates the ID, applies comment edits and deletes, and loads the
 * article and its links. It then picks the comment page and the group of five page links, keeping
 * the group in the CurrentBar cookie. After that it counts a view, records any rate value from 1
 * to 5 and sets the star width from the average mark. btnPostComment_Click runs after Page_Load,
 * adds a comment and redirects to the last comment page with Comment=1.
 */
using System;
using System.Data;
using System.Text.RegularExpressions;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using ralvenia.AppCode;

namespace ralvenia.module
{
    public class HealthDetails : System.Web.UI.Page
    {
        protected DataTable _dt;
        private AppCode.Article _article = new AppCode.Article();
        protected Product _product = new Product();
        protected General _general = new General();
        protected Comment _comment = new Comment();
        protected Rating _rating = new Rating();
        protected DataTable _dtLink;
        protected DataTable _dtComment;
        /// <summary>
        /// Width of the star bar, set at the end of Page_Load to the average mark times 16.
        /// </summary>
        protected double _starWidth = 0;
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
        protected void Page_Load(object sender, System.EventArgs e)
        {
            String chkStr;
            Match match;
            if (Request.QueryString["ArticleID"] != null)
            {
                chkStr = Request.QueryString["ArticleID"];
                match = Regex.Match(chkStr, @"^[0-9]+$", RegexOptions.IgnoreCase);
                // Only up to four digits are accepted, so "42" passes while "4x2" or "10000" go to
                // Home.aspx.
                if (chkStr.Length <= 4 && match.Success)
                {
                    _articleID = chkStr;
                }
                else
                {
                    Response.Redirect("Home.aspx");
                }
            }
            try
            {
                String msg;
                // The owner check sits last in the && chain, so it is called only once an edit
                // text, a comment ID and a status field were all posted.
                if (Request.Form["txtNewComment"] != "" && Request.Form["hidCommentID"] != null && Request.Form["hidStatus"] != null && _comment.checkCommentOwner(Session["username"].ToString(), Request.Form["hidCommentID"]))
                {
                    String idComment = Request.Form["hidCommentID"].ToString();
                    String newComment = Request.Form["txtNewComment"].ToString();
                    _comment.ContentCommentUpdate(idComment, newComment);
                }
                //Xoa binh luan
                if (Request.QueryString["b"] != null)
                {
                    // Only roles 1, 2, 5 and 7 may delete, and only a comment ID of at most four
                    // digits is passed on.
                    if (Session["role"].ToString() == "1" || Session["role"].ToString() == "2" || Session["role"].ToString() == "5" || Session["role"].ToString() == "7")
                    {
                        String idComm = Request.QueryString["b"].ToString();
                        Match matchComm = Regex.Match(idComm, @"^[0-9]+$", RegexOptions.IgnoreCase);
                        if (idComm.Length <= 4 && matchComm.Success)
                        {
                            _comment.CommentDelete(idComm);
                        }
                    }
                }
                //Lay du lieu
                _dt = _article.GetArticleByID(_articleID);
                // Related links use the ArticleTypeID of the first row of the loaded article; if
                // no row comes back, the exception sends the visitor home through the catch.
                _dtLink = _article.GetSomeTopArticleByType("6", _dt.Rows[0]["ArticleTypeID"].ToString());
                _totalCommentNumber = _comment.TotalCommentOfOneProduct(_articleID).GetValueOrDefault();
                _totalPages = _general.Divide(_totalCommentNumber, 10);
                _totalBars = _general.Divide(_totalPages, 5);
                if (Request.QueryString["page"] != null)
                {
                    chkStr = Request.QueryString["page"];
                    match = Regex.Match(chkStr, @"^[0-9]+$", RegexOptions.IgnoreCase);
                    if (chkStr.Length <= 4 && match.Success)
                    {
                        // At most four digits keeps the value within Int16, whose largest value is
                        // 32767.
                        _pageflag = System.Convert.ToInt16(chkStr);

                        // A page inside 1.._totalPages sets the group from Divide(page, 5) and
                        // saves it in the cookie; 0 or a page past the end falls back to page 1 of
                        // group 1.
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
                // With neither page nor a, as on a first visit, paging restarts at page 1 and the
                // cookie is reset.
                if (Request.QueryString["page"] == null && Request.QueryString["a"] == null)
                {
                    _currentbar = 1;
                    _pageflag = 1;
                    Response.Cookies["CurrentBar"].Value = "1";
                }
                // a=1 reads the group from the request cookie and moves forward unless it is
                // already at _totalBars. It then shows the first page of that group: group 2
                // becomes 3 and shows page 11. Because this runs after the page block, a wins when
                // both are given.
                if (Request.QueryString["a"] != null && Request.QueryString["a"] == "1")
                {
                    _currentbar = System.Int16.Parse(Request.Cookies["CurrentBar"].Value);
                    if (_currentbar < _totalBars)
                    {
                        _currentbar++;
                        Response.Cookies["CurrentBar"].Value = _currentbar.ToString();
                    }
                    _pageflag = ((_currentbar - 1) * 5) + 1;
                }
                // a=-1 mirrors this but never goes below group 1: group 3 becomes 2 and shows page
                // 6.
                if (Request.QueryString["a"] != null && Request.QueryString["a"] == "-1")
                {
                    _currentbar = System.Int16.Parse(Request.Cookies["CurrentBar"].Value);
                    if (_currentbar > 1)
                    {
                        _currentbar--;
                        Response.Cookies["CurrentBar"].Value = _currentbar.ToString();
                    }
                    _pageflag = ((_currentbar - 1) * 5) + 1;
                }
                _dtComment = _comment.GetCommentPaged(_pageflag, 10, _articleID);
                // For group 2 this gives pages 6 to 10, cut down to 6 to 8 when there are only 8
                // pages.
                _beginPage = ((_currentbar - 1) * 5) + 1;
                _endPage = _currentbar * 5;
                if (_endPage > _totalPages)
                {
                    _endPage = _totalPages;
                }


                // A view is counted only on a first load that has ArticleID and no Comment value.
                // The redirect after posting a comment adds Comment=1, so it does not count again.
                if (Request.QueryString["ArticleID"] != null && Request.QueryString["Comment"] == null)
                {
                    if (!IsPostBack)
                        _product.IncreaseProductView(_articleID);
                }
                //Rating
                if ((Request.QueryString["rate"] == "1") | (Request.QueryString["rate"] == "2") | (Request.QueryString["rate"] == "3") | (Request.QueryString["rate"] == "4") | (Request.QueryString["rate"] == "5"))
                {
                    if (!IsPostBack)
                    {
                        // A signed-in member's rating is created or replaced under the session
                        // memberID; a guest instead gets an alert and a client-side showhide call
                        // with 'loginform'.
                        if (Session["username"].ToString() != "")
                        {
                            String rating = Request.QueryString["rate"].ToString();
                            _rating.RatingCreateOrRecreate(_articleID, Session["memberID"].ToString(), rating);
                        }
                        else
                        {
                            msg = "<script language=JavaScript>alert('Đăng nhập để có thể đánh giá bài viết.');showhide('loginform');</script>";
                            this.Page.ClientScript.RegisterStartupScript(typeof(System.Web.UI.Page), "alert", msg);
                        }
                    }
                }
                // Computed after any new rating is stored, so the average includes it; an average
                // of 3.5 gives 56.
                _starWidth = _rating.AverageMark(_articleID) * 16;
                Session["Common_articleTypeID"] = "2";
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Response.Redirect("../module/Home.aspx");
            }
        }
        protected void btnPostComment_Click(object sender, EventArgs e)
        {
            //add binh luan
            try
            {
                // Adds the comment under the session member, then counts the pages again so the
                // redirect lands on the page numbered _totalPages.
                bool cmt = _comment.CommentCreate(_articleID, Session["memberID"].ToString(), txtComment.Text.Trim());
                txtComment.Text = "";
                _totalCommentNumber = _comment.TotalCommentOfOneProduct(_articleID).GetValueOrDefault();
                _totalPages = _general.Divide(_totalCommentNumber, 10);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Response.Redirect("../module/Home.aspx");
            }
            // Reached only when the try block succeeds, because the redirect in the catch ends the
            // response first.
            Response.Redirect("HealthDetails.aspx?ArticleID=" + _articleID + "&Comment=1&page=" + _totalPages);
        }
    }
}
