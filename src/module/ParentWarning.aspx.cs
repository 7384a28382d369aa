/*
 * Lists notices for the classes linked to a parent account, twenty per page, with page links
 * grouped five to a bar. Page_Load admits only sessions whose role is "4". It builds the list only
 * when CheckParentAvailability returns "2"; otherwise _dt stays null. The parent's class IDs are
 * joined into one comma-separated string used both to count and to fetch notices. The page comes
 * from a validated page number, a next or previous bar request, or page 1 by default. The current
 * bar is kept in the CurrentBar cookie, the same name the article comment pager uses.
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
using System.Text.RegularExpressions;

namespace ralvenia.module
{
    public partial class ParentWarning : System.Web.UI.Page
    {
        Notice _notice = new Notice();
        Member _member = new Member();
        protected General _general = new General();
        protected Parent _parent = new Parent();

        protected DataTable _dt;
        protected DataTable _dtClass;

        //Dynamic pager
        protected int _pageflag;
        protected int _totalPages;//Tong so page trong table
        protected int _totalNoticeNumber;//Tong so dong cua table
        protected int _currentbar = 1;
        protected int _totalBars;//Tong so bar voi b = 5
        protected int _beginPage;
        protected int _endPage;


        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["memberID"].ToString() != "" && Session["role"].ToString() == "4")
            {
                try
                {
                    if (_parent.CheckParentAvailability(Session["memberID"].ToString()) == "2") //He thong da confirm
                    {
                        _dtClass = _member.GetClassByParent(Session["memberID"].ToString());
                        string strClassID = "";
                        string strClassIDTemp = "";
                        int numbClass = _dtClass.Rows.Count;
                        // Joins the ClassID values with commas and no trailing comma. Rows 3 and 8
                        // give "3,8"; no rows give "".
                        for (int i = 0; i < numbClass; i++)
                        {
                            if (i == numbClass - 1)
                            {
                                strClassIDTemp = _dtClass.Rows[i]["ClassID"].ToString();
                            }
                            else
                            {
                                strClassIDTemp = _dtClass.Rows[i]["ClassID"].ToString() + ",";
                            }
                            strClassID += strClassIDTemp;
                        }
                        
                        //Paging
                        _totalNoticeNumber = _notice.TotalNoticeOfOneClass(strClassID).GetValueOrDefault();

                        // For example, 130 notices give 7 pages, and Divide(7, 5) gives 2 bars.
                        _totalPages = _general.Divide(_totalNoticeNumber, 20);
                        _totalBars = _general.Divide(_totalPages, 5);

                        //Dynamic pager
                        //Begin Click the current page number
                        if (Request.QueryString["page"] != null)//Lay page duoc click
                        {
                            string tmp = Request.QueryString["page"].ToString();
                            Match m = Regex.Match(tmp, @"^[0-9]+$", RegexOptions.IgnoreCase);

                            // Only digits are allowed, and the four-character cap keeps the value
                            // at most 9999, inside Int16. A value failing either test leaves
                            // _pageflag at 0 and _currentbar at 1.
                            if (tmp.Length <= 4 && m.Success)
                            {
                                _pageflag = Convert.ToInt16(tmp);
                                // Pages outside 1 to _totalPages fall back to page 1. With no
                                // notices _totalPages is 0, so every page number falls back.
                                if (_pageflag > 0 && _pageflag <= _totalPages)
                                {
                                    // Page 7 gives bar 2.
                                    _currentbar = _general.Divide(_pageflag, 5);//Lay qua thanh bar ung voi page
                                    Response.Cookies["CurrentBar"].Value = _currentbar.ToString();
                                }
                                else
                                {//Login error, redirect to page = 1
                                    _pageflag = 1;
                                    _currentbar = 1;
                                    Response.Cookies["CurrentBar"].Value = _currentbar.ToString();
                                }
                            }
                        }
                        if (Request.QueryString["page"] == null && Request.QueryString["a"] == null)//Mac dinh hien thi page 1
                        {
                            _currentbar = 1;//Hien thi dau tien tren taskbar la page=1
                            _pageflag = 1;//Hien thi data page=1

                            Response.Cookies["CurrentBar"].Value = _currentbar.ToString();
                        }

                        if (Request.QueryString["a"] != null)
                        {
                            if (Request.QueryString["a"] == "1")//go to next bar
                            {
                                // short.Parse throws when the cookie is missing or not a number,
                                // and the catch sends the user to Home.aspx.
                                _currentbar = short.Parse(Request.Cookies["CurrentBar"].Value);

                                // Moving forward stops at the last bar. With 2 bars, a request
                                // from bar 2 stays on bar 2 and shows page 6.
                                if (_currentbar < _totalBars)
                                {
                                    _currentbar++;
                                    Response.Cookies["CurrentBar"].Value = _currentbar.ToString();
                                }
                                // The first page of bar b is (b-1)*5+1, so bar 2 starts at page 6.
                                _pageflag = (_currentbar - 1) * 5 + 1;//Hien thi page tiep theo
                            }


                            if (Request.QueryString["a"] == "-1")//back to pre bar
                            {
                                _currentbar = short.Parse(Request.Cookies["CurrentBar"].Value);

                                // Moving back stops at bar 1, which shows page 1.
                                if (_currentbar > 1)
                                {
                                    _currentbar--;
                                    Response.Cookies["CurrentBar"].Value = _currentbar.ToString();
                                }
                                _pageflag = (_currentbar - 1) * 5 + 1;//Hien thi page tiep theo
                            }
                        }
                        //End Click the current page number

                        _dt = _notice.GetNoticePaged(_pageflag, 20, strClassID);

                        // With bar 2 and 7 pages, the links run from 6 to 7 after the cap.
                        _beginPage = (_currentbar - 1) * 5 + 1;
                        _endPage = _currentbar * 5;
                        if (_endPage > _totalPages)
                        {
                            _endPage = _totalPages;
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
            // Response.Redirect ends the response, so this line runs only on requests that were
            // not redirected above.
            Session["Common_articleTypeID"] = "1";//Lay danh sach Notice
        }
    }
}
