/*
 * Shows and records a kid's health entries (weight, height, notes, result) for a teacher (role 3)
 * or a parent (role 4). Page_Load validates the KidID query value and checks that the kid is found
 * for the session's class or member. It then deletes a posted entry belonging to that kid and
 * works out which page of 20 entries to show, grouping page links into bars of five tracked in the
 * CurrentBar cookie. btnSave_Click relies on the validity flag and page number set by Page_Load,
 * which runs first on the postback.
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
public class KidHealInfoView : System.Web.UI.Page
{
    protected DataRow _dtrKid;
    
    protected Kid _kid = new Kid();
	protected Teacher _teacher = new Teacher();
    protected General _general = new General();
    
	private KidWall _kidWall = new KidWall();
    private KidHeal _kidHeal = new KidHeal();  

	protected string _kidID = "";
    /// <summary>
    /// Kept as a string; btnSave_Click saves only when it reads "true".
    /// </summary>
    protected string _checkValidKid = "false";

	/// <summary>
	/// Pagination state: the current bar of five page links, the page to fetch, and the first and
	/// last page numbers shown in the bar.
	/// </summary>
	protected int _currentbarH = 1;
	protected int _pageflagH;
    protected int _totalPagesH;
    protected int _totalHealNumber;
    protected int _totalBarsH;
    protected int _beginPageH;
    protected int _endPageH;

    protected DataTable _dttKidHeal;

    protected HtmlForm form1;
    protected Panel Panel1;
    protected TextBox txtKidWeight;
    protected TextBox txtWeightNotice;
    protected TextBox txtKidHeight;
    protected TextBox txtHeightNotice;
    protected TextBox txtResult;
    protected Button btnSave;
    protected Button btnCancel;

	protected void Page_Load(object sender, System.EventArgs e)
	{
        if (Session["memberID"].ToString() != "" && (Session["role"].ToString() == "3" || Session["role"].ToString()=="4"))
        {

            try
            {
                if (Request.QueryString["KidID"] != null && Request.QueryString["KidID"].ToString() != "")
                {
                    _kidID = Request.QueryString["KidID"].ToString();

                    // Only digits are accepted, at most six of them; "12a" or "1234567" ends the
                    // load with nothing shown.
                    Match CheckID = Regex.Match(_kidID, @"^[0-9]+$");
                    if (_kidID.Length > 6 || !CheckID.Success)
                    {
                        return;
                    }

               

                   // A teacher's lookup is scoped by the session class ID, and a parent's by the
                   // session member ID.
                   if (Session["role"].ToString() == "3")
                    {
                         _dtrKid = _kid.GetKidInformationOfClass(_kidID, Session["classID"].ToString());
                    }
                
                    else if (Session["role"].ToString() == "4")
                    {
                        
                         _dtrKid = _kid.GetKidInformationOfParent(_kidID, Session["memberID"].ToString());
                    }

                     // A null row means the kid is not available to this user, so the page stops
                     // with _checkValidKid set to "false".
                     if (_dtrKid == null) 
                     {
                        _checkValidKid = "false";
                        return;
                     }

                    _checkValidKid = "true";    

                    // The posted entry is deleted only when its stored KidID equals the kid in the
                    // query string, so an entry of another kid is left alone.
                    if (Request.Form["hidKidInformationID"] != null && Request.Form["hidKidInformationID"].ToString() != "" && _kidHeal.GetOneRecordKidHealthInformation(Request.Form["hidKidInformationID"].ToString())["KidID"].ToString() == _kidID)
                    {
                        _kidHeal.DeleteKidHealInfo(Request.Form["hidKidInformationID"].ToString());
                    }

                      _totalHealNumber = _kidHeal.TotalHealOfOneKid(_kidID).GetValueOrDefault();

                      // Entries are split into pages of 20, and pages into bars of five.
                      _totalPagesH = _general.Divide(_totalHealNumber, 20);
                      _totalBarsH = _general.Divide(_totalPagesH, 5);
                
              
                
                      if (Request.QueryString["pageH"] != null)
                      {
                        string strPage = Request.QueryString["pageH"].ToString();
                        Match CheckPage = Regex.Match(strPage, @"^[0-9]+$", RegexOptions.IgnoreCase);
                        // At most four digits keeps the value within Int16 range for
                        // Convert.ToInt16: 9999 fits, while 99999 would overflow.
                        if (strPage.Length <= 4 && CheckPage.Success)
                        {

                            _pageflagH = Convert.ToInt16(Request.QueryString["pageH"].ToString());
                            // A page beyond the last one falls back to page 1 and bar 1.
                            if (_pageflagH <= _totalPagesH)
                            {
                                _currentbarH = _general.Divide(_pageflagH, 5);
                                Response.Cookies["CurrentBar"].Value = _currentbarH.ToString();
                            }

                        else
                        {
                            _pageflagH = 1;
                            _currentbarH = 1;
                            Response.Cookies["CurrentBar"].Value = _currentbarH.ToString();
                        }
                    }
                }

                // With neither pageH nor aH in the query string, the first page and first bar are
                // shown.
                if (Request.QueryString["pageH"] == null && Request.QueryString["aH"] == null)
                {
                    _currentbarH = 1;
                    _pageflagH = 1;
                    Response.Cookies["CurrentBar"].Value = _currentbarH.ToString();
                }
    
                // aH=1 moves to the next bar unless already on the last one, then opens that bar's
                // first page: from bar 2, bar 3 opens page 11.
                if(Request.QueryString["aH"] != null && Request.QueryString["aH"] == "1")      
                {
                    _currentbarH = short.Parse(Request.Cookies["CurrentBar"].Value);
                    if (_currentbarH < _totalBarsH)
                    {
                        _currentbarH++;
                        Response.Cookies["CurrentBar"].Value = _currentbarH.ToString();    
                    }

                    _pageflagH = (_currentbarH - 1)*5 + 1;
      
                          
                }

                // aH=-1 moves back one bar, never below bar 1, and opens that bar's first page:
                // from bar 3, bar 2 opens page 6.
                if(Request.QueryString["aH"] != null && Request.QueryString["aH"] == "-1")      
                {
                    _currentbarH = short.Parse(Request.Cookies["CurrentBar"].Value);
                    if (_currentbarH > 1)
                    {
                        _currentbarH -= 1;
                        Response.Cookies["CurrentBar"].Value = _currentbarH.ToString();    
                    }

                    _pageflagH = (_currentbarH - 1)*5 + 1;
      
                          
                }

       		    _dttKidHeal = _kidHeal.GetHealPaged(_pageflagH, 20, _kidID);

                // The bar's link range: bar 2 covers pages 6 to 10, and with 8 total pages the end
                // is clipped to 8.
                _beginPageH = (_currentbarH - 1) * 5 + 1;
                _endPageH = _currentbarH * 5;
                if ( _endPageH > _totalPagesH ) _endPageH = _totalPagesH;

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
		
		// The early returns above skip this assignment.
		this.Session["Common_articleTypeID"] = "1";
		
	}
	
	protected void btnSave_Click(object sender, System.EventArgs e)
	{
        try
        {
            // On a postback Page_Load has already run, so this flag reflects the kid check for the
            // current request.
            if (_checkValidKid == "true" && Request.QueryString["KidID"] != null && Request.QueryString["KidID"].ToString() != "")
            {
                _kidID = Request.QueryString["KidID"].ToString();
                
                bool check = _kidHeal.KidHealCreate(Session["memberID"].ToString(), _kidID, txtKidWeight.Text.Trim(), txtWeightNotice.Text.Trim(), txtKidHeight.Text.Trim(), txtHeightNotice.Text.Trim(), txtResult.Text.Trim());
                
                if (!check)
                {
                    Page.ClientScript.RegisterStartupScript(this.GetType(), "alert", "alert('Có lỗi hệ thống khi lưu thông tin.\\n Xin vui lòng làm lại.')", true);
                }
            
                else
                {
                    // After a save the current page is read again so the new entry can appear, and
                    // the inputs are cleared; on failure the inputs keep their text and an alert
                    // is shown.
                    _dttKidHeal = _kidHeal.GetHealPaged(_pageflagH, 20, _kidID);
                    ResetInformation();
                }
            }
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex.Message);
            Response.Redirect("../module/Home.aspx");
        }
	}

	protected void btnCancel_Click(object sender, System.EventArgs e)
	{
        try
        {
            ResetInformation();
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex.Message);
            Response.Redirect("../module/Home.aspx");
        }
	}

    private void ResetInformation()
    {
        txtKidHeight.Text = "";
        txtKidWeight.Text = "";
        txtHeightNotice.Text = "";
        txtWeightNotice.Text = "";
        txtResult.Text = "";
    }
}
}
