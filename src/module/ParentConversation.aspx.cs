/*
 * Shows a parent's conversation messages in pages of 20 and lets the parent post a new one to a
 * class they are registered in. Page_Load admits only session role 4 and loads data only when
 * Parent.CheckParentAvailability returns 2. It binds the class list once, counts messages, and
 * finds the current page from a page query value or a bar move value a of 1 or -1. Page links are
 * grouped in bars of five, with the current bar kept in the CurrentBar cookie between requests.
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
    public partial class ParentConversation : System.Web.UI.Page
    {
        #region Private and Protected members
        Member _member = new Member();
        protected Parent _parent = new Parent();
        Conversation _conversation = new Conversation();
        protected General _general = new General();
        protected DataTable _dt;
        /// <summary>
        /// Set only on the first request, when the class list is bound; on postbacks it stays 0.
        /// </summary>
        protected int _classCount = 0;
        /// <summary>
        /// _pageflag is the page to load, each bar groups five page links, and _beginPage to
        /// _endPage is the range of links for the current bar.
        /// </summary>
        protected int _pageflag, _totalPages, _totalConversationNumber, _totalBars, _beginPage,
            _endPage;
        protected int _currentbar = 1;
        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                if (Session["memberID"].ToString() != "" && Session["role"].ToString() == "4")
                {
                    if (_parent.CheckParentAvailability(Session["memberID"].ToString()) == "2")
                    {
                        if (!IsPostBack)
                        {
                            //Load class that parent registered
                            DataTable dtClass = _member.GetClassByParent(Session["memberID"].ToString());
                            _classCount = dtClass.Rows.Count;
                            ddlClass.DataSource = dtClass;
                            ddlClass.DataTextField = "ClassName";
                            ddlClass.DataValueField = "ClassID";
                            ddlClass.DataBind();
                        }

                        _totalConversationNumber = _conversation.TotalConversationOfOneMember(Session["memberID"].ToString()).GetValueOrDefault();
                        // 20 rows per page matches the page size passed to GetConversationPaged,
                        // and five pages make a bar.
                        _totalPages = _general.Divide(_totalConversationNumber, 20);
                        _totalBars = _general.Divide(_totalPages, 5);


                        if (Request.QueryString["page"] != null)
                        {
                            string getkey = Request.QueryString["page"].ToString();
                            Match numeric = Regex.Match(getkey, @"^[0-9]+$", RegexOptions.IgnoreCase);

                            // Up to four digits keeps the value below 10000, within Int16 range,
                            // so Convert.ToInt16 cannot overflow; other values are ignored.
                            if (getkey.Length <= 4 && numeric.Success)
                            {
                                _pageflag = Convert.ToInt16(Request.QueryString["page"]);
                                // Out-of-range pages fall back to page 1 in bar 1.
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
                        // The a value moves one bar from the one stored in the CurrentBar cookie
                        // and opens that bar's first page. Moving forward from bar 1 gives bar 2
                        // and page (2-1)*5+1 = 6. Moves stop at bar 1 and at the last bar.
                        if (Request.QueryString["a"] != null)
                        {
                            if (Request.QueryString["a"] == "1")
                            {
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

                        // Loads the 20 messages of the chosen page for this member.
                        _dt = _conversation.GetConversationPaged(_pageflag, 20, Session["memberID"].ToString());

                        //load bar info
                        _beginPage = (_currentbar - 1) * 5 + 1;
                        _endPage = _currentbar * 5;
                        if (_endPage > _totalPages)
                        {
                            _endPage = _totalPages;
                        }

                    }
                }
                else
                {
                    Response.Redirect("../module/Home.aspx");
                }
                //set css
                Session["Common_articleTypeID"] = "1";   
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Response.Redirect("../module/Home.aspx");
            }
        }

        protected void btnConversationSend_Click(object sender, EventArgs e)
        {
            try
            {
                // Availability is checked again because Page_Load does not stop the click event
                // when its own check fails.
                if (_parent.CheckParentAvailability(Session["memberID"].ToString()) != "2")
                {
                    return;
                }
                _conversation.ConversationCreate(ddlClass.SelectedValue, txtConversation.Text.Trim(),
                                            Session["memberID"].ToString());
                txtConversation.Text = "";
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Response.Redirect("../module/Home.aspx");
            }
            // Redirecting after a send reloads the page with a fresh GET, rebuilding the list with
            // the new message.
            Response.Redirect("ParentConversation.aspx");
        }
    }
}
