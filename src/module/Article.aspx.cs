/*
 * Lists articles of article type "3" to role "1" only, 10 per page, with page links in bars of
 * five. Page_Load counts the articles, then loads one page from ?page=, a first visit, or ?a=1 /
 * ?a=-1, which step the bar stored in the CurrentBar cookie. It then sets _beginPage and _endPage
 * for the markup. Each branch calls GetArticlePaged itself.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using ralvenia.AppCode;
using System.Data;

namespace ralvenia.module
{
    public partial class Article : System.Web.UI.Page
    {
        AppCode.Article _article = new AppCode.Article();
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

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["memberID"].ToString() != "" && Session["role"].ToString()=="1")
            {
                try
                {
                    _totalArticleNumber = _article.TotalArticleOfOneType("3").GetValueOrDefault();
                    _totalPages = _general.Divide(_totalArticleNumber, 10);
                    _totalBars = _general.Divide(_totalPages, 5);

                    if (Request.QueryString["page"] != null)
                    {
                        // The page value is not validated here, so a non-numeric or too-large
                        // value makes Convert.ToInt16 throw, and the catch sends the user to Home.
                        _pageflag = Convert.ToInt16(Request.QueryString["page"].ToString());
                        _dt = _article.GetArticlePaged(_pageflag, 10, "3");
                        _currentbar = _general.Divide(_pageflag, 5);
                        Response.Cookies["CurrentBar"].Value = _currentbar.ToString();
                    }

                    if (Request.QueryString["page"] == null && Request.QueryString["a"] == null)  // lan dau xuat hien trang
                    {
                        _currentbar = 1;
                        _pageflag = 1;
                        _dt = _article.GetArticlePaged(1, 10, "3");
                        Response.Cookies["CurrentBar"].Value = "1";

                    }

                    if (Request.QueryString["a"] != null && Request.QueryString["a"] == "1")   // Neu yeu cau tang page
                    {
                        _currentbar = short.Parse(Request.Cookies["CurrentBar"].Value);
                        // Stepping up computes the first page of the next bar before incrementing,
                        // so cookie bar 2 gives page 11 and bar 3.
                        _pageflag = (_currentbar * 5) + 1;
                        _dt = _article.GetArticlePaged(_pageflag, 10, "3");
                        _currentbar++;
                        Response.Cookies["CurrentBar"].Value = _currentbar.ToString();
                    }

                    if (Request.QueryString["a"] != null && Request.QueryString["a"] == "-1")   // Neu yeu cau giam page
                    {
                        _currentbar = short.Parse(Request.Cookies["CurrentBar"].Value);
                        // Stepping down decrements first, so cookie bar 3 gives bar 2 and page 6.
                        _currentbar--;
                        Response.Cookies["CurrentBar"].Value = _currentbar.ToString();
                        _pageflag = ((_currentbar - 1) * 5) + 1;
                        _dt = _article.GetArticlePaged(_pageflag, 10, "3");
                    }

                    // Bar 2 gives links 6 to 10, cut to _totalPages when there are fewer pages.
                    _beginPage = (((_currentbar - 1) * 5) + 1);
                    _endPage = _currentbar * 5;

                    if (_endPage > _totalPages)
                    {
                        _endPage = _totalPages;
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
    }
}
