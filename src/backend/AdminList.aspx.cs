/*
 * Lists admin members for roles 1 and 2 and applies admin actions sent through hidden form fields.
 * On a non-postback request, Page_Load first runs any posted visibility toggle, role change or
 * password reset. It then loads _dttAdmin, filtered by the current member and by a status kept in
 * the ParentList_ddlStatus cookie. Changing ddlShowStatus posts back, reloads the list with the
 * new status and writes that status to the cookie.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Data;

using ralvenia.AppCode;
using System.Web.UI.WebControls;


namespace ralvenia.backend
{
    public partial class AdminList : System.Web.UI.Page
    {
        public Member _admin = new Member();
        protected General _general = new General(); 
        protected DataTable _dttAdmin;
      
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["memberID"].ToString() != "" && "1,2,".IndexOf(Session["role"].ToString()+",") != -1)
            {
                try
                {
                    // The hidden-field actions sit inside the !IsPostBack branch, so they run only
                    // for a posted form that ASP.NET does not treat as a postback of this page.
                    if (!IsPostBack)
                    {
                        
                        if (Request.Form["hidAdminVisible"] != null)
                        {
                            // "true" sends "0" and "false" sends "1" to SetMemberVisible for
                            // hidAdminID; any other value does nothing.
                            if (Request.Form["hidAdminVisible"].ToString() == "true")
                            {
                                _admin.SetMemberVisible(Request.Form["hidAdminID"].ToString(), "0");
                            }
                            else if (Request.Form["hidAdminVisible"].ToString() == "false")
                            {
                                _admin.SetMemberVisible(Request.Form["hidAdminID"].ToString(), "1");
                            }
                        }
                        
                        if (Request.Form["hidAdminPermission"] != null)
                        {
                            // Both alerts use the same type and key, and ClientScriptManager keeps
                            // only the first script registered under a key, so a failed role
                            // change shows just the error alert.
                            if (_admin.SetAdminRole(Request.Form["hidAdminID"].ToString(), Request.Form["hidAdminPermission"].ToString()) == false)
                            {
                                Page.ClientScript.RegisterStartupScript(GetType(), "alert", "alert('" + "Có lỗi hệ thống. Xin vui long làm lại." + "')", true);

                            }
                            Page.ClientScript.RegisterStartupScript(GetType(), "alert", "alert('" + "Đã thay đổi quyền" + "')", true);
                        }

                        if (Request.Form["hidAdminResetPass"] != null)
                        {
                            // This field carries the member ID itself, unlike the other actions,
                            // which read it from hidAdminID.
                            _admin.ResetDefaultPass(Request.Form["hidAdminResetPass"].ToString());

                            Page.ClientScript.RegisterStartupScript(GetType(), "alert", "alert('" + "Đã tạo lại mật khẩu mặc định." + "')", true);
                        }

                        // With no cookie yet, status "1" is used and remembered for one day.
                        if (Request.Cookies["ParentList_ddlStatus"] == null)
                        {
                            HttpCookie cookie = new HttpCookie("ParentList_ddlStatus", "1");
                            Response.Cookies.Add(cookie);
                            Request.Cookies.Add(cookie); // read below; Mono does not copy a response cookie into the request as .NET does
                            // Setting Expires after Add still takes effect, because the collection
                            // holds this same cookie object.
                            cookie.Expires = DateTime.Now.AddDays(1);
                        }
                        
                        _dttAdmin = _admin.GetAdminList(Request.Cookies["ParentList_ddlStatus"].Value, Session["memberID"].ToString());
                        ddlShowStatus.SelectedValue = Request.Cookies["ParentList_ddlStatus"].Value;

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


        protected void ddlShowStatus_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // On a postback Page_Load skips its list load, so this handler is what fills
                // _dttAdmin.
                _dttAdmin = _admin.GetAdminList(ddlShowStatus.SelectedValue, Session["memberID"].ToString());

                if (Request.Cookies["ParentList_ddlStatus"] == null)
                {
                    // A cookie created here has no Expires, so it lasts only for the browser
                    // session.
                    HttpCookie cookie = new HttpCookie("ParentList_ddlStatus", ddlShowStatus.SelectedValue);
                    Response.Cookies.Add(cookie);
                }
                else
                {
                    Response.Cookies["ParentList_ddlStatus"].Value = ddlShowStatus.SelectedValue;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Response.Redirect("AdminError.aspx");
            }
        }
    }
}
