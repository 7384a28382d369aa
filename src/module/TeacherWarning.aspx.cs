/*
 * Lets a signed-in teacher, session role 3, list the class's notices in pages of 20, delete one
 * they own and post a new one. Page_Load first handles an optional NoticeIDDelete query value. It
 * then loads the class name and the notices for Session classID, using the same page and five-page
 * bar scheme as the parent conversation page, with the bar kept in the CurrentBar cookie. The send
 * handler checks the editor text length, creates the notice and redirects back to reload the list.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text.RegularExpressions;
using ralvenia.AppCode;

namespace ralvenia.module
{
    public partial class TeacherWarning : System.Web.UI.Page
    {
        #region Private and Protected members

        protected Notice _notice = new Notice();
        protected Class _class = new Class();
        protected General _general = new General();
        protected DataTable _dt;
        /// <summary>
        /// Class name shown for the teacher, taken from the row returned by
        /// GetClassNameByTeacherID.
        /// </summary>
        protected string _className = "";
        /// <summary>
        /// _totalConversationNumber holds the notice count for the class.
        /// </summary>
        protected int _pageflag, _totalPages, _totalConversationNumber, _totalBars, _beginPage,
            _endPage;
        protected int _currentbar = 1;
        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["memberID"].ToString() != "" && Session["role"].ToString() == "3")
            {
                #region Directive local Notice
                //delete notice if teacher send from url
                if (Request.QueryString["NoticeIDDelete"] != null)
                {
                    string getkey = Request.QueryString["NoticeIDDelete"].ToString();
                    Match numeric = Regex.Match(getkey, @"^[0-9]+$", RegexOptions.IgnoreCase);

                    // Only IDs of up to four digits are accepted; anything else sends the user to
                    // Home.aspx.
                    if (getkey.Length <= 4 && numeric.Success)
                    {
                        string _noticeIDDelete = Request.QueryString["NoticeIDDelete"].ToString();
                        bool check = false;
                        try
                        {
                            // NoticeDelete runs only when checkNoticeOwnerForTeacher returns true
                            // for this member and notice; false leaves the notice in place without
                            // any message.
                            check = _notice.checkNoticeOwnerForTeacher(Session["memberID"].ToString(), _noticeIDDelete);
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine(ex.Message);
                            Response.Redirect("../module/Home.aspx");
                        }
                        if (check == true)
                        {
                            _notice.NoticeDelete(_noticeIDDelete);
                        }
                    }
                    else
                    {
                        Response.Redirect("Home.aspx");
                    }
                }
                try
                {
                    //Assign Class name for teacher
                    _className = _class.GetClassNameByTeacherID(Session["memberID"].ToString())["ClassName"].ToString();

                    // Notices are counted and paged by Session classID, not by the teacher's
                    // memberID.
                    _totalConversationNumber = _notice.TotalNoticeOfOneClass(Session["classID"].ToString()).GetValueOrDefault();
                    _totalPages = _general.Divide(_totalConversationNumber, 20);
                    _totalBars = _general.Divide(_totalPages, 5);

                    if (Request.QueryString["page"] != null)
                    {
                        string getkey = Request.QueryString["page"].ToString();
                        Match numeric = Regex.Match(getkey, @"^[0-9]+$", RegexOptions.IgnoreCase);

                        // The four-digit limit keeps the page number inside Int16 range before
                        // conversion; pages outside 1 to the total fall back to page 1.
                        if (getkey.Length <= 4 && numeric.Success)
                        {
                            _pageflag = Convert.ToInt16(Request.QueryString["page"]);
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

                    if (Request.QueryString["page"] == null && Request.QueryString["a"] == null)
                    {
                        _currentbar = 1;
                        _pageflag = 1;
                        Response.Cookies["CurrentBar"].Value = _currentbar.ToString();
                    }
                    // Moving from bar 2 with a=-1 gives bar 1 and page 1; with a=1 and 4 bars it
                    // gives bar 3 and page 11.
                    if (Request.QueryString["a"] != null)
                    {
                        if (Request.QueryString["a"] == "1")
                        {
                            // The CurrentBar cookie is the same one the parent conversation page
                            // uses, so both pages read and write one value.
                            _currentbar = short.Parse(Request.Cookies["CurrentBar"].Value);
                            if (_currentbar < _totalBars)
                            {
                                _currentbar++;
                                Response.Cookies["CurrentBar"].Value = _currentbar.ToString();
                            }
                            _pageflag = (_currentbar - 1) * 5 + 1;
                        }
                        if (Request.QueryString["a"] == "-1")
                        {
                            _currentbar = short.Parse(Request.Cookies["CurrentBar"].Value);
                            if (_currentbar > 1)
                            {
                                _currentbar--;
                                Response.Cookies["CurrentBar"].Value = _currentbar.ToString();
                            }
                            _pageflag = (_currentbar - 1) * 5 + 1;
                        }
                    }
                    _dt = _notice.GetNoticePaged(_pageflag, 20, Session["classID"].ToString());

                    //load bar info
                    _beginPage = (_currentbar - 1) * 5 + 1;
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
                #endregion

            }
            else
            {
                Response.Redirect("Home.aspx");
            }
            //set css
            Session["Common_articleTypeID"] = "1";
        }

        protected void btnWarningSend_Click(object sender, EventArgs e)
        {
            // Length is measured on the editor's raw Text before trimming, and only lengths from
            // 23 to 3500 characters are sent; the rest show an alert script instead.
            if (ckeWarning.Text.Length < 23)
            {
                this.Page.ClientScript.RegisterStartupScript(typeof(System.Web.UI.Page),
                    "alert", "<script language=javascript>alert('Nội dung thông báo phải nhiều hơn 10 ký tự.')</script>");
            }
            else
            {
                if (ckeWarning.Text.Length > 3500)
                {
                    this.Page.ClientScript.RegisterStartupScript(typeof(System.Web.UI.Page),
                        "alert", "<script language=javascript>alert('Nội dung thông báo quá giới hạn 3500 ký tự.')</script>");
                }
                else
                {
                    try
                    {
                        // The notice goes to the class in Session classID with this member's ID,
                        // storing the trimmed text.
                        _notice.NoticeCreate(Session["classID"].ToString(), Session["memberID"].ToString(), ckeWarning.Text.Trim());
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.Message);
                        Response.Redirect("../module/Home.aspx");
                    }
                    ckeWarning.Text = "";
                    // Redirecting reloads the page so the new notice appears in the list and the
                    // editor starts empty.
                    Response.Redirect("TeacherWarning.aspx");
                }
            }
        }
    }
}
