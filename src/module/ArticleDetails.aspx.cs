/*
 * Shows one article with its comments to sessions whose role is "1". Comments are paged ten per
 * page, with page links grouped five to a bar. Page_Load loads the article, two linked articles
 * and the comment count. It then picks the comment page from a clicked page number, a next or
 * previous bar request, or page 1 by default. The current bar is carried between requests in the
 * CurrentBar cookie.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using ralvenia.AppCode;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI.HtmlControls;

namespace ralvenia.module
{
    public partial class ArticleDetails : System.Web.UI.Page
    {
        AppCode.Article _article = new AppCode.Article();
        protected Product _product = new Product();
        protected General _general = new General();
        protected Comment _comment = new Comment();
        protected DataTable _dt;
        protected DataTable _dtLink;
        protected DataTable _dtComment;
        /// <summary>
        /// Holds the ArticleID query value. It is passed to IncreaseProductView and used as the
        /// target of new comments.
        /// </summary>
        protected string _productID;
        protected int _pageflag;
        protected int _totalPages;
        protected int _totalCommentNumber;
        protected int _currentbar = 1;
        protected int _totalBars;
        protected int _beginPage;
        protected int _endPage;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["memberID"].ToString() != "" && Session["role"].ToString() == "1" )
            {
                try
                {
                    //Kiem tra ArticleID
                    if (Request.QueryString["ArticleID"] != null)
                    {
                        _productID = Request.QueryString["ArticleID"].ToString();
                    }

                    //Lấy chi tiết thông tin của 1 sản phẩm
                    _dt = _article.GetArticleByID(_productID);
                    _dtLink = _article.GetSomeTopArticleByType("6", "2"); //Lấy top những bài viết giới thiệu ArticleTypeID=6, 2 bài

                    //Comment paging
                    _totalCommentNumber = _comment.TotalCommentOfOneProduct(_productID).GetValueOrDefault();
                    // For example, 23 comments give 3 pages, and Divide(3, 5) gives 1 bar.
                    _totalPages = _general.Divide(_totalCommentNumber, 10);
                    _totalBars = _general.Divide(_totalPages, 5);

                    //Begin Click the current page number
                    if (Request.QueryString["page"] != null )//Lay page duoc click
                    {
                        // A non-numeric page value makes Convert.ToInt16 throw, and the catch
                        // sends the visitor to Home.aspx.
                        _pageflag = Convert.ToInt16(Request.QueryString["page"].ToString());
                        _dtComment = _comment.GetCommentPaged(_pageflag, 10, _productID);
                        // The bar is the page divided by five, rounded up. Page 7 is on bar 2,
                        // which lists pages 6 to 10.
                        _currentbar = _general.Divide(_pageflag, 5);
                        Response.Cookies["CurrentBar"].Value = _currentbar.ToString();
                    }

                    if (Request.QueryString["page"] == null && Request.QueryString["a"] == null)//Mac dinh hien thi page 1
                    {
                        _currentbar = 1;//Hien thi dau tien tren taskbar la page=1
                        _pageflag = 1;//Hien thi data page=1
                        _dtComment = _comment.GetCommentPaged(1, 10, _productID);
                        Response.Cookies["CurrentBar"].Value = "1";
                    }

                    if (Request.QueryString["a"] != null)
                    {
                        if (Request.QueryString["a"] == "1")//go to next bar
                        {
                            _currentbar = short.Parse(Request.Cookies["CurrentBar"].Value);
                            // Bar b ends at page b*5, so the next bar starts at b*5+1. From bar 1
                            // this loads page 6 and stores bar 2.
                            _pageflag = _currentbar * 5 + 1;//Hien thi page tiep theo
                            _dtComment = _comment.GetCommentPaged(_pageflag, 10, _productID);
                            _currentbar++;
                            Response.Cookies["CurrentBar"].Value = _currentbar.ToString();
                        }


                        if (Request.QueryString["a"] == "-1")//back to pre bar
                        {
                            _currentbar = short.Parse(Request.Cookies["CurrentBar"].Value);
                            _currentbar--;
                            Response.Cookies["CurrentBar"].Value = _currentbar.ToString();
                            // After stepping back from bar b to b-1, the first page of the new bar
                            // is (b-2)*5+1. From bar 2 this is page 1.
                            _pageflag = (_currentbar - 1) * 5 + 1;//Hien thi page tiep theo
                            _dtComment = _comment.GetCommentPaged(_pageflag, 10, _productID);
                        }
                    }

                    // Bar 2 with 7 pages gives links 6 to 7, because _endPage is capped at
                    // _totalPages.
                    _beginPage = (_currentbar - 1) * 5 + 1;
                    _endPage = _currentbar * 5;
                    if (_endPage > _totalPages)
                    {
                        _endPage = _totalPages;
                    }
                    //End Click the current page number

                    //Tang luot xem khi view
                    if (Request.QueryString["ArticleID"] != null && Request.QueryString["Comment"] == null)
                    {
                        // Counting only on the first GET skips postbacks such as posting a
                        // comment. The Comment check skips the redirect that follows a post.
                        if (!IsPostBack)
                        {
                            _product.IncreaseProductView(_productID);
                        }
                    }
                }

                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                    Response.Redirect("../module/Home.aspx");
                }
            }
            else
            {
                Response.Redirect("../module/Home.aspx");
            }
        }

        protected void btnPostComment_Click(object sender, EventArgs e)
        {
            try
            {
                // _productID was set by Page_Load from this postback's query string.
                bool flagComment = _comment.CommentCreate(_productID, Session["memberID"].ToString(), txtComment.Text.Trim());
                txtComment.Text="";
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Response.Redirect("../module/Home.aspx");
            }
            // Coming back with Comment=1 shows the new comment, and Page_Load skips the view
            // increment.
            Response.Redirect("ArticleDetails.aspx?ArticleID=" + _productID +"&Comment=1");
        }
    }
}
