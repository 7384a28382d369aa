/*
 * Page_Load first lets only roles 3 and 4 in. It checks a numeric ConversationID against the
 * viewer's class or member ID and loads the conversation row, sending anyone who fails to
 * Home.aspx. It then saves a posted edit, marks the conversation for the viewer's side and picks
 * the page of messages and the group of five page links to show. That choice comes from the page
 * or a query arguments plus the CurrentBar cookie. btnMessageSend_Click adds a message and
 * redirects to the last page, so the next load recomputes it all.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text.RegularExpressions;
using ralvenia.AppCode;

namespace ralvenia.module
{
    /// <summary>
    /// One question of a parent to a class with its messages, ten to a page. Only the question's
    /// owner (role 4) or the teacher of its class (role 3) opens it, which marks it read for that
    /// side; a reply marks it unread for the other side; the writer of a message edits it.
    /// </summary>
    public class ConversationDetails : System.Web.UI.Page
    {
        private Conversation _conversation = new Conversation();
        private Message _message = new Message();
        protected General _general = new General();
        protected DataRow _dtrConversation;
        protected DataTable _dtMessage;
        /// <summary>
        /// Stays "" when the query has no ConversationID; "" fails the digits test, so check stays
        /// false and the viewer is sent home.
        /// </summary>
        protected string _conversationID = "";
        /// <summary>
        /// _pageflag is the page shown, counted from 1, at ten messages a page. A bar is a group of
        /// five page links, and _beginPage and _endPage bound the current bar's links.
        /// </summary>
        protected int _pageflag, _totalPages, _totalMessageNumber, _totalBars, _beginPage, _endPage;
        protected int _currentbar = 1;

        protected HtmlForm form1;
        protected TextBox txtMessage;
        protected Button btnMessageSend;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["memberID"].ToString() != "" && (Session["role"].ToString() == "3" || Session["role"].ToString() == "4"))
            {
                bool check = false;
                try
                {
                    if (Request.QueryString["ConversationID"] != null)
                    {
                        _conversationID = Request.QueryString["ConversationID"].ToString();
                    }
                    // Only one to six digits reach the owner checks.
                    Match numeric = Regex.Match(_conversationID, @"^[0-9]+$");
                    if (_conversationID.Length <= 6 && numeric.Success)
                    {
                        if (Session["role"].ToString() == "3")
                        {
                            // A teacher is checked through the class held in the session, a parent
                            // through their own member ID.
                            check = _conversation.checkConversationOwnerForTeacher(Session["classID"].ToString(), _conversationID);
                        }
                        else
                        {
                            check = _conversation.checkConversationOwnerForParent(Session["memberID"].ToString(), _conversationID);
                        }
                    }
                    if (check)
                    {
                        DataTable dt = _conversation.GetConversationByID(_conversationID);
                        // An owner check can pass while the row is missing; an empty table counts
                        // as a failure too.
                        check = dt.Rows.Count > 0;
                        if (check)
                        {
                            _dtrConversation = dt.Rows[0];
                        }
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                    // Any error while checking is treated as refusal.
                    check = false;
                }
                if (!check)
                {
                    // Response.Redirect ends the request here, so nothing below runs for a refused
                    // viewer.
                    Response.Redirect("../module/Home.aspx");
                }

                try
                {
                    //Sua tin nhan cua chinh minh
                    if (Request.Form["hidMessageID"] != null && Request.Form["txtNewMessage"] != null && Request.Form["txtNewMessage"].Trim() != "")
                    {
                        // The edit is saved only when the message belongs to the logged-in member;
                        // blank text was already ignored above.
                        if (_message.checkMessageOwner(Request.Form["hidMessageID"].ToString(), Session["memberID"].ToString()))
                        {
                            _message.ContentMessageUpdate(Request.Form["hidMessageID"].ToString(), Request.Form["txtNewMessage"].Trim());
                        }
                    }

                    //Danh dau da doc cho ben dang xem
                    if (Session["role"].ToString() == "3")
                    {
                        _conversation.ChangeStatusClass(_conversationID, "1");
                    }
                    else
                    {
                        _conversation.ChangeStatusOwner(_conversationID, "1");
                    }

                    _totalMessageNumber = _message.TotalMessageOfOneConversation(_conversationID).GetValueOrDefault();
                    // Pages hold ten messages and bars five pages; both counts come from
                    // _general.Divide.
                    _totalPages = _general.Divide(_totalMessageNumber, 10);
                    _totalBars = _general.Divide(_totalPages, 5);

                    if (Request.QueryString["page"] != null)
                    {
                        string getkey = Request.QueryString["page"].ToString();
                        Match pageMatch = Regex.Match(getkey, @"^[0-9]+$", RegexOptions.IgnoreCase);
                        // At most four digits keep the value within Convert.ToInt16's range. A
                        // page of 0 or beyond _totalPages falls back to page 1, bar 1.
                        if (getkey.Length <= 4 && pageMatch.Success)
                        {
                            _pageflag = Convert.ToInt16(getkey);
                            if (_pageflag > 0 && _pageflag <= _totalPages)
                            {
                                // The bar is stored in the CurrentBar cookie so a later a=1 or
                                // a=-1 request can step from it.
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
                    // With neither argument, the first page and bar are shown and the cookie is
                    // reset.
                    if (Request.QueryString["page"] == null && Request.QueryString["a"] == null)
                    {
                        _currentbar = 1;
                        _pageflag = 1;
                        Response.Cookies["CurrentBar"].Value = "1";
                    }
                    if (Request.QueryString["a"] != null && Request.QueryString["a"] == "1")
                    {
                        // Without a CurrentBar cookie in the request, reading its value throws,
                        // and the catch below sends the viewer home.
                        _currentbar = short.Parse(Request.Cookies["CurrentBar"].Value);
                        if (_currentbar < _totalBars)
                        {
                            _currentbar++;
                            Response.Cookies["CurrentBar"].Value = _currentbar.ToString();
                        }
                        // The view moves to the first page of the next bar, or stays on the last
                        // bar. For example, from bar 2 it moves to bar 3, whose first page is
                        // (3-1)*5+1 = 11.
                        _pageflag = (_currentbar - 1) * 5 + 1;
                    }
                    if (Request.QueryString["a"] != null && Request.QueryString["a"] == "-1")
                    {
                        _currentbar = short.Parse(Request.Cookies["CurrentBar"].Value);
                        // Mirrors a=1: bar 1 stays put, any later bar steps back one, and the view
                        // shows that bar's first page.
                        if (_currentbar > 1)
                        {
                            _currentbar--;
                            Response.Cookies["CurrentBar"].Value = _currentbar.ToString();
                        }
                        _pageflag = (_currentbar - 1) * 5 + 1;
                    }

                    _dtMessage = _message.GetMessagePaged(_pageflag, 10, _conversationID);

                    // Example: bar 2 with 8 pages gives _beginPage 6 and _endPage 10, cut down to
                    // 8.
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
            }
            else
            {
                Response.Redirect("../module/Home.aspx");
            }
            // Reached only when no redirect above has ended the request.
            Session["Common_articleTypeID"] = "1";
        }

        /// <summary>
        /// Runs after Page_Load on the same postback, which has already checked access and set
        /// _conversationID from the query string.
        /// </summary>
        protected void btnMessageSend_Click(object sender, EventArgs e)
        {
            try
            {
                // Blank text sends nothing, but the page still redirects to the last page.
                if (txtMessage.Text.Trim() != "")
                {
                    //Tin nhan moi: ben gui da doc, ben kia chua doc
                    if (Session["role"].ToString() == "3")
                    {
                        _message.MessageCreate(_conversationID, Session["memberID"].ToString(), txtMessage.Text.Trim(), "0", "1");
                    }
                    else
                    {
                        _message.MessageCreate(_conversationID, Session["memberID"].ToString(), txtMessage.Text.Trim(), "1", "0");
                    }
                    txtMessage.Text = "";
                }
                _totalMessageNumber = _message.TotalMessageOfOneConversation(_conversationID).GetValueOrDefault();
                // Counted after the insert, so the redirect's page number takes the new message
                // into account.
                _totalPages = _general.Divide(_totalMessageNumber, 10);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Response.Redirect("../module/Home.aspx");
            }
            // Also reached after a blank message; when the catch's own redirect ends the request,
            // this line does not run.
            Response.Redirect("ConversationDetails.aspx?ConversationID=" + _conversationID + "&page=" + _totalPages);
        }
    }
}
