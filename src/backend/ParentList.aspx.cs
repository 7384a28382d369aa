/*
 * Admin page that searches parents by five text fields and shows the results 15 per page, with
 * page links grouped into bars of five. The search terms persist in the ParentList_memSearch
 * cookie as five values joined by '*'. A later first load restores them into the boxes and repeats
 * the search. Paging reads a page number or a bar step from the query string and keeps the current
 * bar in the CurrentBar cookie between requests. It then loads one page of rows into _dt and sets
 * the range of page links for the markup. Page_Load calls it on first load, and the search button
 * calls it on postback.
 */
using System;
using System.Data;
using System.Web;

namespace ralvenia.backend
{
    public class ParentList : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.TextBox txtFullName;
        protected System.Web.UI.WebControls.TextBox txtMemberName;
        protected System.Web.UI.WebControls.TextBox txtEmail;
        protected System.Web.UI.WebControls.TextBox txtPhone;
        protected System.Web.UI.WebControls.TextBox txtKid;
        protected System.Web.UI.WebControls.Button btnSearch;
        protected System.Web.UI.WebControls.Label Label3;
        protected System.Web.UI.WebControls.Label Label4;
        protected System.Web.UI.WebControls.Label Label7;
        protected System.Web.UI.WebControls.Label Label8;
        protected System.Web.UI.WebControls.Label Label9;

        // init class
        private AppCode.Parent _parent = new AppCode.Parent();
        protected AppCode.Product _product = new AppCode.Product();
        protected AppCode.General _general = new AppCode.General();
        protected DataTable _dt; 
        /// <summary>
        /// _pageflag is the page number to fetch, and _currentbar is the group of five page links
        /// that page belongs to.
        /// </summary>
        protected int _pageflag;
        protected int _totalPages;
        protected int _totalParentNumber;
        protected int _totalBars;
        protected int _currentbar = 1;
        protected int _beginPage;
        protected int _endPage;
        private string _memCookieSearch = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["memberID"].ToString() != "" && "1,2,6,7,".IndexOf(Session["role"].ToString() + ",") != -1)
            {
                try
                {
                    if (!IsPostBack)
                    {
                        // When there is no cookie yet, one is written holding four separators,
                        // which split into five empty search terms.
                        if (Request.Cookies["ParentList_memSearch"] == null)
                        {
                            HttpCookie cookie = new HttpCookie("ParentList_memSearch", Server.UrlEncode("****"));
                            Response.Cookies.Add(cookie);
                            cookie.Expires = DateTime.Now.AddDays(1);
                        }
                        else
                        {
                            try
                            {
                                // A cookie with fewer than five parts makes the indexing throw.
                                // The error is only written out, and the boxes keep whatever was
                                // filled before the failure.
                                string[] arr = Server.UrlDecode(Request.Cookies["ParentList_memSearch"].Value).Split('*');
                                txtFullName.Text = arr[0];
                                txtMemberName.Text = arr[1];
                                txtEmail.Text = arr[2];
                                txtPhone.Text = arr[3];
                                txtKid.Text = arr[4];
                            }
                            catch(Exception ex) { Console.WriteLine(ex.Message);  }
                        }

                        // Searches with the restored or empty terms so that the first view matches
                        // the last search.
                        Paging(txtFullName.Text.Trim(), txtMemberName.Text.Trim(), txtEmail.Text.Trim(), txtPhone.Text.Trim(), txtKid.Text.Trim());
                    }
                }
                catch (Exception ex){ Console.WriteLine(ex.Message); Response.Redirect("AdminError.aspx"); }
            }
            else
            {
                Response.Redirect("../module/Home.aspx");
            }
        }

        private void Paging(string fullName, string memberName, string email, string phone, string allKid)
        {
            // Row and page counts come from the same five terms, using _general.Divide with 15
            // rows per page and 5 pages per bar.
            _totalParentNumber = _parent.TotalParentOfOneSearchTimes(fullName, memberName, email, phone, allKid).GetValueOrDefault();
            _totalPages = _general.Divide(_totalParentNumber, 15);
            _totalBars = _general.Divide(_totalPages, 5);

            if (Request.QueryString["page"] != null)
            {
                string pageString = Request.QueryString["page"].ToString();
                System.Text.RegularExpressions.Match NumberMatch = System.Text.RegularExpressions.Regex.Match(pageString, @"^[0-9]+$", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                // At most four digits are accepted, so the largest value, 9999, fits
                // Convert.ToInt16. A page within 1 to _totalPages sets its bar and stores it in
                // the cookie, and any other value falls back to page 1.
                if (pageString.Length <= 4 && NumberMatch.Success)
                {
                    _pageflag = Convert.ToInt16(pageString);
                    if (_pageflag > 0 && _pageflag <= _totalPages)
                    {
                        _currentbar = _general.Divide(_pageflag, 5);
                        Response.Cookies["CurrentBar"].Value = _currentbar.ToString();
                    }
                    else
                    {
                        _pageflag = 1;
                    }
                }
            }

            // With neither page nor a in the query string, the view starts at bar 1, page 1.
            if (Request.QueryString["page"] == null && Request.QueryString["a"] == null)
            {
                _currentbar = 1;
                _pageflag = 1;
                Response.Cookies["CurrentBar"].Value = _currentbar.ToString();
            }

            // truong hop click vao nex hay forward
            if (Request.QueryString["a"] != null && Request.QueryString["a"] == "1")
            {
                // With a=1, the bar read from the CurrentBar cookie steps forward unless it is
                // already the last bar, and the bar's first page is shown. For example, bar 3
                // gives page (3 - 1) * 5 + 1 = 11.
                _currentbar = Int16.Parse(Request.Cookies["CurrentBar"].Value);
                if (_currentbar < _totalBars)
                {
                    _currentbar = _currentbar + 1;
                    Response.Cookies["CurrentBar"].Value = _currentbar.ToString();
                }
                _pageflag = ((_currentbar - 1) * 5) + 1;
            }
            if (Request.QueryString["a"] != null && Request.QueryString["a"] == "-1")
            {
                // With a=-1, the bar steps back, never below bar 1, and likewise opens that bar's
                // first page.
                _currentbar = Int16.Parse(Request.Cookies["CurrentBar"].Value);
                if (_currentbar > 1)
                {
                    _currentbar = _currentbar - 1;
                    Response.Cookies["CurrentBar"].Value = _currentbar.ToString();
                }
                _pageflag = ((_currentbar - 1) * 5) + 1;
            }
            // Fetches one page of 15 rows for the chosen page number and search terms.
            _dt = _parent.GetParentPaged(_pageflag, 15, fullName, memberName, email, phone, allKid);

            // Page links shown for the bar are clipped to the total. Bar 2 spans pages 6 to 10, or
            // 6 to 8 when there are only 8 pages.
            _beginPage = ((_currentbar - 1) * 5) + 1;
            _endPage = _currentbar * 5;
            if (_endPage > _totalPages)
            {
                _endPage = _totalPages;
            }
        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                // Page_Load skips Paging on postback, so a search starts over from page 1 here.
                _pageflag = 1;
                _currentbar = 1;

                Paging(txtFullName.Text.Trim(), txtMemberName.Text.Trim(), txtEmail.Text.Trim(), txtPhone.Text.Trim(), txtKid.Text.Trim());

                // Stores the terms url-encoded in the same five-part '*' form that the first load
                // splits apart.
                _memCookieSearch = txtFullName.Text.Trim() + "*" + txtMemberName.Text.Trim() + "*" + txtEmail.Text.Trim() + "*" + txtPhone.Text.Trim() + "*" + txtKid.Text.Trim();
                if (Request.Cookies["ParentList_memSearch"] == null)
                {
                    HttpCookie cookie = new HttpCookie("ParentList_memSearch", Server.UrlEncode(_memCookieSearch));
                    Response.Cookies.Add(cookie);
                    cookie.Expires = DateTime.Now.AddDays(1);
                }
                else
                {
                    Response.Cookies["ParentList_memSearch"].Value = Server.UrlEncode(_memCookieSearch);
                }
            }
            catch (Exception ex) { Console.WriteLine(ex.Message); Response.Redirect("AdminError.aspx"); }
        }
    }
}
