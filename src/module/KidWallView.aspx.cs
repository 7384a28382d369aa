/*
 * Shows and collects wall messages about one kid for teachers (role "3") and parents (role "4").
 * Page_Load first deletes a posted wall entry when CheckWallOwner confirms that the current member
 * owns it. It then validates KidID and checks access: a teacher's kid must be in
 * Session["classID"], and a parent's kid must be linked to the parent's member ID. For a valid kid
 * it counts the wall entries and pages them 15 at a time, in bars of five, through the CurrentBar
 * cookie. btnWallSend_Click posts a new message and depends on Page_Load having run first in the
 * same request.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Data;
using ralvenia.AppCode;

namespace ralvenia.module
{
    public partial class KidWallView : System.Web.UI.Page
    {
        protected Kid _kid = new Kid();
        protected Teacher _teacher = new Teacher();
        protected General _general = new General();
        protected KidWall _kidWall = new KidWall();
        protected DataRow _dtrKid;
        protected DataTable _dtWall;
        protected string _kidID;

        /// <summary>
        /// Allow access to this kid page
        /// </summary>
        protected bool _checkValidKid;

        /// <summary>
        /// Pagination
        /// </summary>
        protected int _pageflag;
        protected int _totalPages;
        protected int _totalWallNumber;
        protected int _totalBars;
        protected int _beginPage;
        protected int _endPage;
        protected int _currentbar = 1;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["memberID"].ToString() != "" && (Session["role"].ToString() == "3" || Session["role"].ToString() == "4"))
            {
                try
                {
                    // CheckWallOwner is called only when the delete field is present, and this
                    // runs before the kid is validated.
                    if (Request.Form["hidWallIDDelete"] != null && _kidWall.CheckWallOwner(Session["memberID"].ToString(), Request.Form["hidWallIDDelete"].ToString()))
                    {
                        string deleteID = Request.Form["hidWallIDDelete"].ToString();
                        _kidWall.WallDelete(deleteID);
                    }

                    if (Request.QueryString["KidID"] != null)
                    {
                        _kidID = Request.QueryString["KidID"].ToString();
                    }

                    if (_kidID != null && _kidID != "")
                    {
                        System.Text.RegularExpressions.Match match2 = System.Text.RegularExpressions.Regex.Match(_kidID, @"^[0-9]+$");
                        // The ID must be 1 to 6 digits; otherwise Page_Load stops with
                        // _checkValidKid false and nothing loaded.
                        if (_kidID.Length > 6 || !match2.Success)
                        {
                            return;
                        }
                        if (Session["role"].ToString() == "3") // Role la co giao
                        {
                            _dtrKid = _kid.GetKidInformationOfClass(_kidID, Session["classID"].ToString());
                        }
                        else if (Session["role"].ToString() == "4") // Role la phu huynh
                        {
                            // For parents, ChangeWallStatus runs with the member and kid IDs on
                            // every view, before the kid row is checked for null.
                            _dtrKid = _kid.GetKidInformationOfParent(_kidID, Session["memberID"].ToString());
                            _kidWall.ChangeWallStatus(Session["memberID"].ToString(), _kidID);
                        }

                        if (_dtrKid == null)
                        {
                            _checkValidKid = false;
                            return;
                        }
                        _checkValidKid = true;

                        _totalWallNumber = _kidWall.TotalWallOfOneKid(_kidID).GetValueOrDefault();
                        _totalPages = _general.Divide(_totalWallNumber, 15);
                        _totalBars = _general.Divide(_totalPages, 5);

                        if (Request.QueryString["page"] != null)
                        {

                            string strPage = Request.QueryString["page"].ToString();
                            System.Text.RegularExpressions.Match match1 = System.Text.RegularExpressions.Regex.Match(strPage, @"^[0-9]+$", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

                            // Up to four digits fits Int16, and an out-of-range page falls back to
                            // page 1 in bar 1.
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
                            // This needs the CurrentBar cookie from an earlier response; without
                            // it the exception path redirects to Home. Bar 2 leads to bar 3 and
                            // page 11 unless bar 2 is already the last.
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
                            // Stepping down stops at bar 1; bar 3 becomes bar 2 and page 6.
                            _pageflag = ((_currentbar - 1) * 5) + 1;
                        }


                        _dtWall = _kidWall.GetWallPaged(_pageflag, 15, _kidID);

                        // Bar 2 gives links 6 to 10, cut to _totalPages when there are fewer
                        // pages.
                        _beginPage = (((_currentbar - 1) * 5) + 1);
                        _endPage = _currentbar * 5;

                        if (_endPage > _totalPages)
                        {
                            _endPage = _totalPages;
                        }
                    }
                    else
                    {
                        Response.Redirect("../module/Home.aspx");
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

            // Reached only when Page_Load neither returned early nor redirected.
            Session["Common_articleTypeID"] = "1";
        }

        protected void btnWallSend_Click(object sender, EventArgs e)
        {
            // Page_Load has no IsPostBack guard, so on this postback it has already validated the
            // kid and set _kidID and _checkValidKid; for an invalid kid the click does nothing.
            if (!_checkValidKid)
            {
                return;
            }
            try
            {
                // Only trailing whitespace is trimmed from the message.
                bool addSuccess = _kidWall.KidWallCreate(Session["memberID"].ToString(), _kidID, txtWall.Text.TrimEnd());

                txtWall.Text = "";
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Response.Redirect("../module/Home.aspx");
            }

            // Reloads the kid's wall with a GET after the message is stored.
            Response.Redirect("KidWallView.aspx?KidID=" + _kidID);
        }
    }
}
