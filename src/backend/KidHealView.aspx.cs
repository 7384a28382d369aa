/*
 * Shows one kid's health history to a teacher (role "3"), 15 records per page, with page links
 * grouped in bars of five. Page_Load checks that the kid belongs to the teacher's class, records
 * the answer in _checkValidKid for the markup and counts the records. It picks the page from
 * ?page=, a first visit, or ?a=1 / ?a=-1, which move one bar using the CurrentBar cookie. It then
 * loads that page through KidHeal.GetHealPaged and sets _beginPage and _endPage for the current
 * bar's links.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Data;
using System.Text.RegularExpressions;
using ralvenia.AppCode;

namespace ralvenia.backend
{
    public partial class KidHealView : System.Web.UI.Page
    {
        public KidHeal _kidHeal = new KidHeal();
        protected Kid _kid = new Kid();
        protected Teacher _teacher = new Teacher();
        protected General _general = new General();
        
        protected DataRow _dtrKid;
        protected DataTable _dtKidHealHistory;
        protected string _kidID;
        
        protected DataRow _dtrHeal;
        protected string _healID;

        /// <summary>
        /// Pagination
        /// </summary>
        protected int _pageflag;
        protected int _totalPages;
        protected int _totalHealNumber;
        protected int _totalBars;
        protected int _beginPage;
        protected int _endPage;
        protected int _currentbar = 1;
        protected bool _checkValidKid;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["memberID"].ToString() != "" && Session["role"].ToString() == "3")
            {
                try
                {

                    if (Request.QueryString["KidID"] != null)
                    {
                        _kidID = Request.QueryString["KidID"].ToString();
                        _dtrKid = _kid.GetKidInformationOfClass(_kidID, Session["classID"].ToString());

                        // A null kid row for a non-empty ID stops loading and leaves
                        // _checkValidKid false.
                        if (_kidID != "" && _dtrKid == null)
                        {
                            _checkValidKid = false;
                            return;
                        }
                        _checkValidKid = true;

                        #region Pagination

                        _totalHealNumber = _kidHeal.TotalHealOfOneKid(_kidID).GetValueOrDefault();
                        _totalPages = _general.Divide(_totalHealNumber, 15);
                        _totalBars = _general.Divide(_totalPages, 5);

                        if (Request.QueryString["page"] != null)
                        {
                            // One to four digits means at most 9999, which fits Convert.ToInt16. A
                            // value that fails the pattern leaves _pageflag at 0, which
                            // GetHealPaged turns into rows -14 to 0, so no records come back.
                            String checkRegex = @"^[0-9]{1,4}$";
                            string strPage = Request.QueryString["page"].ToString();

                            if (Regex.IsMatch(strPage, checkRegex))
                            {
                                _pageflag = Convert.ToInt16(strPage);

                                if (_pageflag > 0 && _pageflag <= _totalPages)
                                {
                                    _currentbar = _general.Divide(_pageflag, 5);
                                    Response.Cookies["CurrentBar"].Value = _currentbar.ToString();
                                }
                                else
                                {
                                    // An out-of-range page falls back to page 1 in bar 1; with no
                                    // records, every page number is out of range.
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
                            // The bar is read from the request cookie; if the cookie is missing,
                            // the exception path redirects to Home.
                            _currentbar = Int16.Parse(Request.Cookies["CurrentBar"].Value);

                            if (_currentbar < _totalBars)
                            {
                                _currentbar = _currentbar + 1;
                                Response.Cookies["CurrentBar"].Value = _currentbar.ToString();
                            }

                            // The page becomes the first page of the bar, so bar 3 gives page 11.
                            // The bar is capped at _totalBars here and kept at 1 or more in the
                            // branch below.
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


                        _dtKidHealHistory = _kidHeal.GetHealPaged(_pageflag, 15, _kidID);

                        // Bar 3 gives links 11 to 15; with 12 total pages, _endPage is cut to 12.
                        _beginPage = (((_currentbar - 1) * 5) + 1);
                        _endPage = _currentbar * 5;

                        if (_endPage > _totalPages)
                        {
                            _endPage = _totalPages;
                        }

                        #endregion
                    }
                    else
                    {
                        // Without KidID nothing is loaded and _checkValidKid stays false.
                        return;
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                    Response.Redirect("~/module/Home.aspx");
                }
            }
            else
            {
                Response.Redirect("~/module/Home.aspx");
            }
        }

    }
}
