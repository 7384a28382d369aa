/*
 * Pages through a teacher's class conversations, 20 per page, for role 3 only, using the class ID
 * held in the session. The total count sets the number of pages and of five-page bars. The page
 * query value or the a step value then picks the bar and page, and the CurrentBar cookie carries
 * the bar between requests so the step links know where to start. The chosen page's rows go into
 * _dt, and the bar's first and last page numbers go into _beginPage and _endPage.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text.RegularExpressions;

using ralvenia.AppCode;

namespace ralvenia.module
{
public class TeacherConversation : System.Web.UI.Page
{
    private Conversation _conversation = new Conversation();

    protected General _general = new General();
    
    protected int _currentbar = 1;
	protected int _pageflag;
    protected int _totalPages;
    protected int _totalConversationNumber;
    protected int _totalBars;
    protected int _beginPage;
    protected int _endPage;

    protected DataTable _dt;

    protected Label Label6;
    protected Label Label1;
    protected Label Label2;

	protected void Page_Load(object sender, EventArgs e)
	{
        if (Session["memberID"].ToString() != "" && Session["role"].ToString() == "3")
        {
            try
            {
                // GetValueOrDefault turns a null count into 0.
                _totalConversationNumber = _conversation.TotalConversationOfOneClass(Session["classID"].ToString()).GetValueOrDefault();

                _totalPages = _general.Divide(_totalConversationNumber, 20);
                _totalBars = _general.Divide(_totalPages, 5);
            
              
                
                if (Request.QueryString["page"] != null)
                {
                    string strPage = Request.QueryString["page"].ToString();
                    Match CheckPage = Regex.Match(strPage, @"^[0-9]+$", RegexOptions.IgnoreCase);

                    // At most four digits keeps the number within Int16 range for Convert.ToInt16.
                    if (strPage.Length <= 4 && CheckPage.Success)
                    {
                        
                        _pageflag = Convert.ToInt16(Request.QueryString["page"].ToString());
                        // Page 0, or a page past the last one, resets to page 1 and bar 1.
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
    
                if(Request.QueryString["a"] != null && Request.QueryString["a"] == "1")      
                {
                    // The starting bar comes from the cookie written on an earlier request.
                    _currentbar = short.Parse(Request.Cookies["CurrentBar"].Value);
                    if (_currentbar < _totalBars)
                    {
                        _currentbar++;
                        Response.Cookies["CurrentBar"].Value = _currentbar.ToString();    
                    }

                    // Opens the first page of the new bar: bar 3 gives page 11.
                    _pageflag = (_currentbar - 1)*5 + 1;
      
                          
                }

                if(Request.QueryString["a"] != null && Request.QueryString["a"] == "-1")      
                {
                    _currentbar = short.Parse(Request.Cookies["CurrentBar"].Value);
                    if (_currentbar > 1)
                    {
                        _currentbar -= 1;
                        Response.Cookies["CurrentBar"].Value = _currentbar.ToString();    
                    }

                    // From bar 2 the step back gives bar 1 and page 1; at bar 1 the bar stays
                    // where it is.
                    _pageflag = (_currentbar - 1)*5 + 1;
      
                          
                }

       		    _dt = _conversation.GetConversationClassPaged(_pageflag, 20, Session["classID"].ToString());

                // Bar 1 lists pages 1 to 5, cut to the last page when fewer exist: with 3 pages
                // the range is 1 to 3.
                _beginPage = (_currentbar - 1) * 5 + 1;
                _endPage = _currentbar * 5;
                if ( _endPage > _totalPages ) _endPage = _totalPages;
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
		
		this.Session["Common_articleTypeID"] = "1";
		
	}
}
}
