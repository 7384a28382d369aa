/*
 * Admin page that lists contact messages and applies delete and mark-answered actions sent in the
 * same post. After the same session and role check as the other back-end pages, Page_Load reads
 * two raw form fields, hidContactIDDelete and hidContactID. It runs the matching Contact call for
 * each field that is present, and only then reloads the list so it reflects those changes.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using ralvenia.AppCode;
namespace ralvenia.backend
{
    public partial class ContactList : System.Web.UI.Page
    {
        private Contact _contact = new Contact();
        protected AppCode.General _general = new AppCode.General();
        protected System.Data.DataTable _dt;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["memberID"].ToString() != "" && "1,2,6,7,".IndexOf(Session["role"].ToString() + ",") != -1)
            {
                try
                {
                    // The delete runs before the status change, so if both fields carry the same
                    // ID the update then matches no row. The bool returned by ContactDelete is
                    // ignored.
                    if (Request.Form["hidContactIDDelete"] != null)
                    {
                        string _contactIDDelete = Request.Form["hidContactIDDelete"].ToString();
                        _contact.ContactDelete(_contactIDDelete);
                    }
                    if (Request.Form["hidContactID"] != null)
                    {
                        string _contactID = Request.Form["hidContactID"].ToString();
                        _contact.ChangeContactStatus(_contactID);
                    }
                    _dt = _contact.GetContact();
                }
                catch (Exception ex)
                {
                    System.Console.WriteLine(ex.Message);
                    Response.Redirect("AdminError.aspx");
                }
            }
            else
            {
                Response.Redirect("../module/Home.aspx");
            }
        }
    }
}
