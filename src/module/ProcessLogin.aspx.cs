/*
 * Handles login and logout requests sent to this page. With action=logout it blanks the six
 * session values set at login and returns to the stored current page link or to Home. Otherwise,
 * on a first request carrying txtUsername and txtPassword, it checks the trimmed username and a
 * SHA-256 hash of the trimmed password through Member.checkLogin. For an authorized and visible
 * member it copies the returned fields into session before redirecting back. Failed or incomplete
 * logins go to Home with a notice in the query string.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
using ralvenia.AppCode;
using System.Security.Cryptography;
namespace ralvenia.module
{
    public class ProcessLogin : System.Web.UI.Page
    {
        AppCode.Article _article = new AppCode.Article();
        Member _member = new Member();
        Parent _parent = new Parent();
        General _general = new General();
        protected string _notice = "";
        protected void Page_Load(object sender, EventArgs e)
        {

            if (Request.QueryString["action"] != null && Request.QueryString["action"].ToString().Equals("logout"))
            {
                Session["username"] = "";
                Session["role"] = "";
                Session["memberID"] = "";
                Session["avatar"] = "";
                Session["fullname"] = "";
                Session["classID"] = "";


                if (Session["Common_currentPageLink"] == null)
                {
                    Response.Redirect("../module/Home.aspx");
                }
                else
                {
                    // This Redirect ends the request, so the login code below does not run after a
                    // logout.
                    Response.Redirect(Session["Common_currentPageLink"].ToString());
                }


            }

            try { 
		// Only a first request is processed; a postback of this page does nothing.
		if (!Page.IsPostBack)
		{           
                if (Request.Form["txtUsername"] != null & Request.Form["txtPassword"] != null)
                {
                   
                    if (!Request.Form["txtUsername"].ToString().Equals("") && !Request.Form["txtPassword"].ToString().Equals(""))
                    {
                        // The password is hashed by _general.ComputeHash with a SHA-256 provider
                        // before the call, so checkLogin receives the hash rather than the typed
                        // text.
                        MemberObjectForAuthorrization returnObj = _member.checkLogin(Request.Form["txtUsername"].ToString().Trim(), _general.ComputeHash(Request.Form["txtPassword"].ToString().Trim(), new SHA256CryptoServiceProvider()));
                        if (returnObj.IsAuthorized == true && returnObj.MemberVisible == true)
                        {
                            Session["username"] = returnObj.username;
                            Session["role"] = returnObj.RoleID;
                            Session["memberID"] = returnObj.MemberID;
                            Session["avatar"] = returnObj.Avatar;
                            Session["fullname"] = returnObj.Fullname;
                            Session["classID"] = returnObj.ClassID;



                            // Only a role "4" member for whom CheckParentAvailability returns "2"
                            // gets the list of class ids.
                            if (returnObj.RoleID.ToString()=="4")
                            {
                                if(_parent.CheckParentAvailability(returnObj.MemberID)=="2")
                                {
                                    DataTable dtt_class = _member.GetClassByParent(returnObj.MemberID);
                                    string strClassID = "";
                                    string strClassIDTemp = "";
                                    int row = 0;
                                    if (dtt_class!=null)
                                    { 
                                        row = dtt_class.Rows.Count;
                                    }
                                        
                                    // The ids are joined with commas and no trailing comma, e.g.
                                    // classes 3, 7 and 9 give "3,7,9". Session["strClassID"] is
                                    // rewritten on each pass, so it ends with the full list; with
                                    // no rows it is left unchanged.
                                    for(int i=0;i<row;i++)
                                    {
                                        if (i == row - 1)
                                            strClassIDTemp = dtt_class.Rows[i]["ClassID"].ToString();
                                        else
                                            strClassIDTemp = dtt_class.Rows[i]["ClassID"].ToString() + ",";
                                        strClassID += strClassIDTemp;
                                        Session["strClassID"] = strClassID;
                                    }
                                }
                            }


                            if (Session["Common_currentPageLink"] == null)
                            {
                                // Passing false stops Redirect from ending the request with a
                                // ThreadAbortException, which the catch below would otherwise turn
                                // into the error-notice redirect.
                                Response.Redirect("../module/Home.aspx", false);
                            }
                            else
                            {
                                Response.Redirect(Session["Common_currentPageLink"].ToString(), false);
                            }
                        }
                        else
                        {
                            Response.Redirect("../module/Home.aspx?notice=Tên đăng nhập hoặc mật khẩu không chính xác.", false);
                        }
                    }else
                    {
                         Response.Redirect("../module/Home.aspx?notice=Đăng nhập không hợp lệ", false);
                    }
                }
                else
                {
                    Response.Redirect("../module/Home.aspx", false);
                }
		}
            }catch(Exception ex)
            {
                Console.WriteLine(ex.Message);
                Response.Redirect("../module/Home.aspx?notice=Có lỗi hệ thống hoặc mạng. Xin vui lòng đăng nhập lại.");
            }
        }
    }
}
