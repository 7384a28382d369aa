/*
 * Lists the articles of one sub-type ten per page, with page links grouped five to a bar. The type
 * defaults to "2". A SubArticle query value replaces it only when the value has at most four
 * digits and checkArticleSuperior accepts it against "2"; otherwise the browser goes to Home. The
 * page number comes from the page query value or, when a is 1 or -1, from the CurrentBar cookie
 * moved one bar forward or back. That cookie carries the current bar between requests.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Text.RegularExpressions;
using ralvenia.AppCode;
namespace ralvenia.module
{
    public class Health : System.Web.UI.Page
    {
        AppCode.Article _article = new AppCode.Article();
        ArticleType _articleType = new ArticleType();
        protected Product _product = new Product();
        protected General _general = new General();
        protected Comment _comment = new Comment();

        protected DataTable _dt;
        protected int _pageflag;
        protected int _totalPages;
        protected int _totalArticleNumber;
        protected int _totalBars;
        protected int _currentbar = 1;
        protected int _beginPage;
        protected int _endPage;
        protected string _currentSubArticleID = "2";
        protected void Page_Load(object sender, EventArgs e)
        {
           


            // Cleared first, so a type name left by another page is not shown when no valid
            // SubArticle is given.
            Session["Common_articleTypeName"] = "";

            if (Request.QueryString["SubArticle"] != null)
            {
                string strSubArticleID = Request.QueryString["SubArticle"].ToString();
                Match mSubArticleID = Regex.Match(strSubArticleID, @"^[0-9]+$", RegexOptions.IgnoreCase);
                if (strSubArticleID.Length <= 4 && mSubArticleID.Success) //Kiem tra xem du lieu co phai so nguyen tren 4 chu so khong
                {
                    bool checkDataExist = false;
                    
                        try{             
                            checkDataExist = _articleType.checkArticleSuperior(strSubArticleID, "2");
                        }catch(Exception ex)
                        {
                           Console.WriteLine(ex.Message);
                            Response.Redirect("../module/Home.aspx");
                        }
                    if (checkDataExist) //neu du lieu ton tai thi thuc hien cac cong doan tiep theo
                    {
                        try
                        { 
                            _currentSubArticleID = strSubArticleID;
                            Session["Common_articleTypeName"] = _articleType.GetOneArticleTypeByID(_currentSubArticleID)["ArticleTypeName"].ToString();
                        }catch(Exception ex)
                        {
                            Console.WriteLine(ex.Message);
                            Response.Redirect("../module/Home.aspx");
                        }
                    }
                    else
                    {
                        Response.Redirect("Home.aspx");
                    }

                }
                else
                {
                    Response.Redirect("Home.aspx");
                }
            }

            try
            {
                // A null count from TotalArticleOfOneType becomes 0.
                _totalArticleNumber = _article.TotalArticleOfOneType(_currentSubArticleID).GetValueOrDefault();
                //Phan phan trang
                _totalPages = _general.Divide(_totalArticleNumber, 10);


                _totalBars = _general.Divide(_totalPages, 5);


                if (Request.QueryString["page"] != null)
                {
                    string strpageflag = Request.QueryString["page"].ToString();
                    Match mArticleID = Regex.Match(strpageflag, "^[0-9]+$", RegexOptions.IgnoreCase);
                    if (strpageflag.Length <= 4 && mArticleID.Success)
                    {
                        
                        // The four-digit limit keeps the value at most 9999, inside the Int16
                        // range that Convert.ToInt16 needs.
                        _pageflag = System.Convert.ToInt16(strpageflag);

                        if (_pageflag > 0 && _pageflag <= _totalPages)
                        {
                            // The bar that holds the requested page also comes from Divide by
                            // five; a page outside 1.._totalPages falls back to page 1 on bar 1.
                            _currentbar = _general.Divide(_pageflag, 5); //Lay dc so thanh hien tai
                            Response.Cookies["CurrentBar"].Value = _currentbar.ToString();
                        }else
                        {
                            _pageflag = 1;
                            _currentbar = 1;
                            Response.Cookies["CurrentBar"].Value = _currentbar.ToString();
                        }
                    }
                }

                // With neither page nor a given, the list starts at page 1 and the cookie is
                // reset, so later bar moves begin from bar 1.
                if (Request.QueryString["page"] == null && Request.QueryString["a"] == null)
                {
                    _currentbar = 1;
                    _pageflag = 1;
                    Response.Cookies["CurrentBar"].Value = _currentbar.ToString();
                }

                // This runs after the page branch, so when both page and a are present, the bar
                // move decides _pageflag.
                if (Request.QueryString["a"] != null && Request.QueryString["a"] == "1")  //Chuyen sang phan trang tiep theo
                {
                    // The bar is read from the request cookie written on an earlier response, and
                    // moving forward stops at _totalBars. The page becomes the first one of the
                    // bar, e.g. bar 3 gives (3 - 1) * 5 + 1 = 11.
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
                    // Moving back stops at bar 1, which gives page 1.
                    if (_currentbar > 1)
                    {
                        _currentbar = _currentbar - 1;
                        Response.Cookies["CurrentBar"].Value = _currentbar.ToString();
                    }
                    _pageflag = (_currentbar - 1) * 5 + 1;
                }

                _dt = _article.GetArticlePaged(_pageflag, 10, _currentSubArticleID); //Lay 10 bai viet trong trang
                // The page links shown run from the bar's first page to its fifth, cut at the last
                // page; with bar 3 and 13 pages they are 11 to 13.
                _beginPage = (_currentbar - 1) * 5 + 1;
                _endPage = _currentbar * 5;
                if (_endPage > _totalPages) _endPage = _totalPages;
                Session["Common_articleTypeID"] = "2";
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Response.Redirect("../module/Home.aspx");
            }

        }

       
    }
}
