/*
 * Builds the home page and, when a SubArticle query value names a permitted article type, a paged
 * list of that type's enabled articles. Page_Load first validates the query string. It then
 * derives page and bar numbers from the page and a query values plus a CurrentBar cookie; a page
 * holds ten articles and a bar groups five page links. It also picks one content article for the
 * page and sets session keys for the current type name and ID. Rejected input redirects to
 * Home.aspx, and failures redirect to ErrorPage.aspx.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using System.Text.RegularExpressions;
using ralvenia.AppCode;




namespace ralvenia.module
{
    public partial class Home : System.Web.UI.Page
    {
        private AppCode.Article _article = new AppCode.Article();
        private ArticleType _articleType = new ArticleType();
        protected General _general = new General();
        protected Conversation _conversation = new Conversation();
        private KidWall _kidWall = new KidWall();
        /// <summary>
        /// Empty until a SubArticle value is accepted, and cleared again for three specific IDs
        /// near the end of Page_Load.
        /// </summary>
        protected string _currentSubArticleID = "";

        protected Product _product = new Product();
        protected Comment _comment = new Comment();
        
        protected DataTable _dHome;
        protected DataTable _dt;
        protected int _currentbar = 1;
        protected int _pageflag;
        protected int _totalPages;
        protected int _totalArticleNumber;
        protected int _totalBars;
        protected int _beginPage;
        protected int _endPage;

        protected string _notice ="";
        protected string _currentLink = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            // Defaults to "1", so with no SubArticle value the content article comes from type 1.
            string checkInt = "1";
            // Cleared on every load, so it holds a name only when set below.
            Session["Common_articleTypeName"] = "";
            if (Request.QueryString["SubArticle"] != null)
            {
                checkInt = Request.QueryString["SubArticle"].ToString();
                Match match = Regex.Match(checkInt, @"^[0-9]+$", RegexOptions.IgnoreCase);
                // Accepts one to four digits only: "12" passes, while "12a" and "12345" redirect.
                if (checkInt.Length <= 4 && match.Success)
                /*cho su dung tu sub article*/
                {
                    bool check = false;
                    try
                    {
                        // The type is used only if checkArticleSuperior returns true for it
                        // against "1"; a database error goes to the error page.
                        check = _articleType.checkArticleSuperior(checkInt, "1");
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.Message);
                        Response.Redirect("../module/ErrorPage.aspx");
                    }

                    if (check)
                    { /* chac chan cho su dung*/
                        try
                        {
                            _currentSubArticleID = checkInt;
                            Session["Common_articleTypeName"] = _articleType.GetOneArticleTypeByID(_currentSubArticleID)["ArticleTypeName"].ToString();
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine(ex.Message);
                            Response.Redirect("../module/ErrorPage.aspx");
                        }                       
                    }
                    else
                    {/* khong cho su dung*/
                        // Response.Redirect with one argument ends the response, so nothing after
                        // it runs for a rejected value.
                        Response.Redirect("Home.aspx");
                    }
                }
                else 
                {/* khong phai la so */
                    Response.Redirect("Home.aspx");
                }
                
                try
                {
                    _totalArticleNumber = _article.TotalArticleOfOneType(_currentSubArticleID).GetValueOrDefault();
            
                    // Ten articles per page and five page links per bar; these totals bound the
                    // page and bar checks below.
                    _totalPages = _general.Divide(_totalArticleNumber, 10);
                    _totalBars = _general.Divide(_totalPages, 5);
                    if (Request.QueryString["page"] != null)
                    {
                        string _pageCheck = Request.QueryString["page"].ToString();
                        Match pageMatch = Regex.Match(_pageCheck, @"^[0-9]+$", RegexOptions.IgnoreCase);
                        // If page fails this check and no a value is sent, _pageflag stays 0, and
                        // GetArticlePaged then asks for rows -9 to 0, which is an empty list.
                        if (_pageCheck.Length <= 4 && pageMatch.Success)
                        {
                            _pageflag = Convert.ToInt16(_pageCheck);
                            // An in-range page derives its bar and stores it in the cookie; an
                            // out-of-range number falls back to page 1, bar 1.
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

                    // A first visit with neither page nor a starts at page 1 and resets the stored
                    // bar.
                    if (Request.QueryString["page"] == null && Request.QueryString["a"] == null)
                    {
                        _currentbar = 1;
                        _pageflag = 1;
                        Response.Cookies["CurrentBar"].Value = "1";
                    }
                    /*Endblock Get page number from querystring*/
                    /*Block change current bar*/

                    /*Block next 1 bar*/
                    if (Request.QueryString["a"] != null && Request.QueryString["a"] == "1")
                    {
                        // a=1 and a=-1 move one bar forward or back from the cookie's value, kept
                        // within 1 to _totalBars, and open that bar's first page: bar 3 gives
                        // (3-1)*5+1 = 11. A missing or non-numeric cookie throws, and the catch
                        // sends the user to the error page.
                        _currentbar = Int16.Parse(Request.Cookies["CurrentBar"].Value);
                        if (_currentbar < _totalBars)
                        {
                            _currentbar += 1;
                            Response.Cookies["CurrentBar"].Value = _currentbar.ToString();
                        }
                        _pageflag = (_currentbar - 1) * 5 + 1;
                    }
                    /*Endblock again*/
                    /*Block previous 1 bar*/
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
                    _dt = _article.GetArticlePaged(_pageflag, 10, _currentSubArticleID);
            


                    // The page links shown for the current bar: bar 2 covers pages 6 to 10, cut to
                    // 6 to 8 when there are only 8 pages.
                    _beginPage = (_currentbar - 1) * 5 + 1;
                    _endPage = (_currentbar) * 5;
                    if (_endPage > _totalPages)
                    {
                        _endPage = _totalPages;
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                    Response.Redirect("../module/ErrorPage.aspx");
                }
            }

            if (_currentSubArticleID == "")
            {
                Session["Common_articleTypeName"] = "Giới thiệu";
            }
            
            // These IDs are blanked only after the paged list has loaded, so the change affects
            // only later readers of the field.
            if (_currentSubArticleID == "20" || _currentSubArticleID == "18" || _currentSubArticleID == "19")
            {
                _currentSubArticleID = "";
            }
            // Uses checkInt rather than _currentSubArticleID, so the single newest content article
            // comes from the requested sub-type, or from type 1 when none was given.
            _dHome = _article.GetSomeTopArticleContentByType("1", checkInt);

            if (Request.QueryString["notice"] != null && Request.QueryString["notice"].ToString() != "")
            {
                _notice = Request.QueryString["notice"].ToString();
                _currentLink = Session["Common_currentPageLink"].ToString();
                // Drops the query string from the stored link, so "Home.aspx?SubArticle=5" becomes
                // "Home.aspx"; other links are kept whole.
                if (_currentLink.IndexOf("Home.aspx?") !=-1)
                {
                    _currentLink = _currentLink.Substring(0, _currentLink.IndexOf("?"));
                }
                
            }

            Session["Common_articleTypeID"] = "1";
        }
    }
}
