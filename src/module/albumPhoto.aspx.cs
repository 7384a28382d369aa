/*
 * Works out which page of the photo album listing to show and which group of page links goes with
 * it. Albums are paged 12 at a time, and page links are grouped five to a bar. The page comes
 * either from a numeric page query value or from stepping the bar stored in the CurrentBar cookie
 * with a=1 or a=-1. The chosen rows are left in _dt, _beginPage and _endPage bound the link bar,
 * and any exception sends the visitor to the home page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ralvenia.AppCode;
using System.Text.RegularExpressions;
using ralvenia.module;
using System.Data;
namespace ralvenia.module
{
    public class AlbumPhoto : System.Web.UI.Page
    {
        private Album _album = new Album();
        protected AppCode.Product _product = new AppCode.Product();
        protected AppCode.General _general = new AppCode.General();
        protected AppCode.Comment _comment = new AppCode.Comment();

        /// <summary>
        /// Number of the current group of five page links; starts at 1.
        /// </summary>
        protected int _currentbar = 1;
        protected int _pageflag;
        protected int _totalPages = 0;
        protected int _totalAlbumNumber = 0;
        protected int _totalBars = 0;
        protected int _beginPage = 0;
        protected int _endPage = 0;
        protected DataTable _dt;
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                _totalAlbumNumber = Convert.ToInt32(_album.TotalNumberOfAlbum());
                _totalPages = _general.Divide(_totalAlbumNumber, 12);
                // _totalBars is the upper limit for stepping forward with a=1 below.
                _totalBars = _general.Divide(_totalPages, 5);
                if (Request.QueryString["page"] != null)
                {
                    string IDgoto = Request.QueryString["page"].ToString();
                    Match m = Regex.Match(IDgoto, @"^[0-9]+$", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    // The value must be digits only and at most four characters, so
                    // Convert.ToInt16 cannot overflow: the largest value accepted, 9999, is below
                    // Int16.MaxValue.
                    if (IDgoto.Length <= 4 && m.Success)
                    {
                        _pageflag = Convert.ToInt16(IDgoto);
                        // A page outside 1 to _totalPages falls back to page 1 and bar 1, so the
                        // query never asks for a page that holds no albums.
                        if (_pageflag > 0 && _pageflag <= _totalPages)
                        {
                            _currentbar = _general.Divide(_pageflag, 5); //the so bar hien tai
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
                // With neither parameter, the listing opens at page 1 and resets the cookie to bar
                // 1.
                if (Request.QueryString["page"] == null && Request.QueryString["a"] == null)
                {
                    _currentbar = 1; //the so bar hien tai
                    _pageflag = 1;
                    Response.Cookies["CurrentBar"].Value = "1";
                }
                // This check runs after the page value, so when both are present the bar step
                // decides the page.
                if (Request.QueryString["a"] != null)
                {
                    if (Request.QueryString["a"] == "1")
                    {
                        // Session_Start normally seeds this cookie; if it is missing, the lookup
                        // fails into the catch and the home-page redirect. Example: cookie "2",
                        // a=1 and _totalBars 4 give bar 3 and page (3-1)*5+1 = 11, the first page
                        // of that bar.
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
                        // At bar 1 the step back is ignored, and page 1 is shown.
                        if (_currentbar > 1)
                        {
                            _currentbar--;
                            Response.Cookies["CurrentBar"].Value = _currentbar.ToString();
                        }
                        _pageflag = (_currentbar - 1) * 5 + 1;
                    }
                }
                _dt = _album.GetAlbumPaged(_pageflag, 12);
                // Example: bar 3 gives links 11 to 15; with 13 pages in total, _endPage is capped
                // to 13 on the next line.
                _beginPage = (_currentbar - 1) * 5 + 1; //begin page
                _endPage = _currentbar * 5; //end page
                if (_endPage > _totalPages) { _endPage = _totalPages; }
                Session["Common_articleTypeID"] = "1";
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Response.Redirect("../module/Home.aspx");
            }
        }
    }
}
