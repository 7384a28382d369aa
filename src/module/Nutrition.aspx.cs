/*
 * Lists articles of article type "3", or of one accepted sub-type, with no session check, 10 per
 * page and page links in bars of five. A SubArticle query value replaces the default type only
 * when it has up to four digits and ArticleType.checkArticleSuperior accepts it against "3". The
 * sub-type's name is then stored in Session["Common_articleTypeName"]. Paging follows the same
 * CurrentBar cookie scheme as the other list pages, and the page is loaded through
 * Article.GetArticlePaged.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using ralvenia.AppCode;
using System.Data;

namespace ralvenia.module
{
    public partial class Nutrition : System.Web.UI.Page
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
        protected int _beginPage;
        protected int _endPage;
        protected int _currentbar = 1;
        protected string _currentSubArticleID = "3";

        protected void Page_Load(object sender, EventArgs e)
        {
            // Cleared on every request, so a name from an earlier sub-type does not remain when no
            // sub-type is given.
            Session["Common_articleTypeName"] = "";

            if (Request.QueryString["SubArticle"] != null)
            {

                string subArticleParam = Request.QueryString["SubArticle"].ToString();
                System.Text.RegularExpressions.Match match1 = System.Text.RegularExpressions.Regex.Match(subArticleParam, @"^[0-9]+$", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

                // Anything other than 1 to 4 digits sends the visitor to Home.aspx.
                if (subArticleParam.Length <= 4 && match1.Success)
                {
                    // checkSuperior starts false, so an exception during the check is never
                    // treated as acceptance, and a false answer redirects below.
                    bool checkSuperior = false;

                    try
                    {
                        checkSuperior = _articleType.checkArticleSuperior(subArticleParam, "3");
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.Message);
                        Response.Redirect("../module/Home.aspx");
                    }

                    if (checkSuperior == true)
                    {
                        try
                        {
                            _currentSubArticleID = subArticleParam;
                            // The accepted sub-type's row supplies ArticleTypeName; if the lookup
                            // fails, the catch redirects to Home.
                            Session["Common_articleTypeName"] = _articleType.GetOneArticleTypeByID(_currentSubArticleID)["ArticleTypeName"].ToString();
                        }
                        catch (Exception ex)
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
                _totalArticleNumber = _article.TotalArticleOfOneType(_currentSubArticleID).GetValueOrDefault();
                _totalPages = _general.Divide(_totalArticleNumber, 10);
                _totalBars = _general.Divide(_totalPages, 5);

                if (Request.QueryString["page"] != null)
                {

                    string strPage = Request.QueryString["page"].ToString();
                    System.Text.RegularExpressions.Match match1 = System.Text.RegularExpressions.Regex.Match(strPage, @"^[0-9]+$", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

                    // Up to four digits fits Int16, and an out-of-range page falls back to page 1
                    // in bar 1.
                    if (strPage.Length <= 4 && match1.Success)
                    {
                        _pageflag = Convert.ToInt16(strPage);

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

                if (Request.QueryString["page"] == null && Request.QueryString["a"] == null)  // lan dau xuat hien trang
                {
                    _currentbar = 1;
                    _pageflag = 1;
                    Response.Cookies["CurrentBar"].Value = "1";
                }

                if (Request.QueryString["a"] != null && Request.QueryString["a"] == "1")   // Neu yeu cau tang page
                {
                    // This needs the CurrentBar cookie; bar 2 steps to bar 3 and page 11 unless it
                    // is already at _totalBars, and stepping down stops at bar 1.
                    _currentbar = Int16.Parse(Request.Cookies["CurrentBar"].Value);

                    if (_currentbar < _totalBars)
                    {
                        _currentbar = _currentbar + 1;
                        Response.Cookies["CurrentBar"].Value = _currentbar.ToString();
                    }

                    _pageflag = ((_currentbar - 1) * 5) + 1;
                }

                if (Request.QueryString["a"] != null && Request.QueryString["a"] == "-1")   // Neu yeu cau giam page
                {
                    _currentbar = Int16.Parse(Request.Cookies["CurrentBar"].Value);
                    if (_currentbar > 1)
                    {
                        _currentbar = _currentbar - 1;
                        Response.Cookies["CurrentBar"].Value = _currentbar.ToString();
                    }
                    _pageflag = ((_currentbar - 1) * 5) + 1;
                }


                // Uses the accepted sub-type, or the default "3".
                _dt = _article.GetArticlePaged(_pageflag, 10, _currentSubArticleID);

                // Bar 3 gives links 11 to 15, cut to _totalPages when there are fewer pages.
                _beginPage = (((_currentbar - 1) * 5) + 1);
                _endPage = _currentbar * 5;

                if (_endPage > _totalPages)
                {
                    _endPage = _totalPages;
                }

                // Set to "3" on this path even when a sub-type was chosen.
                Session["Common_articleTypeID"] = "3";

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Response.Redirect("../module/Home.aspx");
            }

        }
    }
}
