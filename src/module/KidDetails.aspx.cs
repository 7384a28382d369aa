/*
 * Shows one kid's details to a logged-in member with role "3" or "4". Role 3 looks the kid up by
 * the class in the session classID, and role 4 by the session memberID as parent. A KidID that is
 * empty, longer than six characters or not all digits returns early and leaves the labels blank,
 * as does a lookup that returns no row. Any other session is sent to Home.
 */
using System;
using System.Drawing;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Text.RegularExpressions;
using System.Web.UI.WebControls;
using ralvenia.AppCode;
namespace ralvenia.module
{
    public class KidDetails : System.Web.UI.Page
    {
        protected Kid _kid = new Kid();
        protected Teacher _teacher = new Teacher();
        protected General _general = new General();

        protected DataRow _dtrKid;
        protected string _kidID = "";

        protected System.Web.UI.WebControls.Image imgKid;
        protected Label lblFullName;
        protected Label lblSex;
        protected Label lblBirthday;
        protected Label lblFather;
        protected Label lblMother;
        protected Label lblClass;
        protected Label lblClassPosition;
        protected Label lblVisible;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["memberID"].ToString() != "" && (Session["role"].ToString() == "3" || Session["role"].ToString() == "4"))
            {
                try
                {
                    if (Request.QueryString["KidID"] != null && Request.QueryString["KidID"] != "")
                    {
                        _kidID = Request.QueryString["KidID"].ToString();
                        Match mKidID = Regex.Match(_kidID, @"^[0-9]+$");
                        // An early return also skips setting Common_articleTypeID at the end of
                        // Page_Load.
                        if (_kidID.Length > 6 | !mKidID.Success)
                            return;

                        if (Session["role"].ToString() == "3")
                        {
                            _dtrKid = _kid.GetKidInformationOfClass(_kidID, Session["classID"].ToString());
                        }
                        else if (Session["role"].ToString() == "4")
                        {
                            _dtrKid = _kid.GetKidInformationOfParent(_kidID, Session["memberID"].ToString());
                        }
                        if (_dtrKid == null)
                            return;

                        lblFullName.Text = _dtrKid["KidLastName"].ToString() + " " + _dtrKid["KidFirstName"].ToString();
                        lblBirthday.Text = _dtrKid["KidBirthday"].ToString();
                        // A KidSex of "1" picks the first label, and any other value picks the
                        // second.
                        lblSex.Text = _dtrKid["KidSex"].ToString()=="1"?"Nam":"Nữ";


                        lblFather.Text = _dtrKid["Father"].ToString();
                        lblMother.Text= _dtrKid["Mother"].ToString();

                        lblClass.Text = _dtrKid["ClassName"].ToString() + ", Khối: " + _dtrKid["ClassCategoryName"].ToString();
                        lblClassPosition.Text = _dtrKid["ClassPosition"].ToString();
                        // An empty KidAvatar falls back to the default kid icon file.
                        imgKid.ImageUrl = "../images/avatar/kid/" + (_dtrKid["KidAvatar"].ToString()==""?"icon-avatar-kid.png": _dtrKid["KidAvatar"].ToString());
                        // The boolean column is compared in lower case because its ToString gives
                        // "True" or "False".
                        lblVisible.Text = (_dtrKid["KidVisible"].ToString().ToLower() == "true") ? "Đang học ở trường" : "Đã ra trường";



                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                    Response.Redirect("../module/Home.aspx");
                }
            }else
            {
                Response.Redirect("../module/Home.aspx");
            }
            Session["Common_articleTypeID"] = "1";
        }
    }
}
