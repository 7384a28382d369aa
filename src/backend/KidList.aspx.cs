/*
 * Admin page listing kids filtered by a status value remembered in the KidList_ddlStatus cookie.
 * Page_Load refuses anyone without a member ID and an allowed role. On a first load it applies any
 * visibility change posted in hidden fields, then loads _dttKid for the cookie's status, creating
 * the cookie with "1" when absent. Choosing another status posts back, reloads the list and writes
 * the choice into the cookie for later visits.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using ralvenia.AppCode;

namespace ralvenia.backend
{
public class KidList : System.Web.UI.Page
{
    protected HtmlForm formddl;
    protected DropDownList ddlShowKid;
    protected DataTable _dttKid;

	protected void Page_Load(object sender, System.EventArgs e)
	{
        // The comma appended to the role makes the match whole: role "2" finds "2,", while role
        // "12" looks for "12," and is refused.
        if (Session["memberID"].ToString() != "" && "1,2,6,7,".IndexOf(Session["role"].ToString() + ",") != -1)
        {
            try
            {
                if (!IsPostBack)
                {
                    // Handled only outside postbacks. A posted "true" stores "0" and "false"
                    // stores "1" for the kid in hidKidID; any other value changes nothing.
                    if (Request.Form["hidKidVisible"] != null)
                    {
                        if (Request.Form["hidKidVisible"].ToString() == "true")
                        {
                            _kid.SetKidVisible(Request.Form["hidKidID"].ToString(), "0");
                        }

                        else if (Request.Form["hidKidVisible"].ToString() == "false")
                        {
                            _kid.SetKidVisible(Request.Form["hidKidID"].ToString(), "1");
                        }
                    }

                    if (Request.Cookies["KidList_ddlStatus"] == null)
                    {
                        HttpCookie cookie = new HttpCookie("KidList_ddlStatus", "1");
                        Response.Cookies.Add(cookie);
                        Request.Cookies.Add(cookie); // read below; Mono does not copy a response cookie into the request as .NET does
                        // Setting Expires after Add still applies, because the collection holds
                        // this same cookie object; the cookie lasts one day.
                        cookie.Expires = DateTime.Now.AddDays(1);
                    }

                    _dttKid = _kid.GetKidList(Request.Cookies["KidList_ddlStatus"].Value);
                    ddlShowKid.SelectedValue = Request.Cookies["KidList_ddlStatus"].Value;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Response.Redirect("AdminError.aspx");
            }
        }

        else
        {
            Response.Redirect("../module/Home.aspx");
        }
	}
    
    /// <summary>
    /// On a postback Page_Load loads nothing, so this handler alone fills _dttKid, from the newly
    /// selected value.
    /// </summary>
    protected void ddlShowKid_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            _dttKid = _kid.GetKidList(ddlShowKid.SelectedValue);
            if (Request.Cookies["KidList_ddlStatus"] == null)
            {
                HttpCookie cookie = new HttpCookie("KidList_ddlStatus", ddlShowKid.SelectedValue); 
                Response.Cookies.Add(cookie);
            }

            else 
            {
                Response.Cookies["KidList_ddlStatus"].Value = ddlShowKid.SelectedValue;
            }
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex.Message);
            Response.Redirect("AdminError.aspx");
        }
    }

    /// <summary>
    /// The single data object that both handlers use for listing kids and changing their
    /// visibility.
    /// </summary>
    public Kid _kid = new Kid();
}
}
