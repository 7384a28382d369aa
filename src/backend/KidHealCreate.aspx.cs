/*
 * Lets a teacher (role "3") add a health record for a kid in the class held in Session["classID"].
 * The kid comes from the KidID query value. When hidKidWeight is posted, the five health values
 * are read from hidden fields and passed, with the teacher's member ID, to KidHeal.KidHealCreate.
 */
using System;
using System.Web;
using ralvenia.AppCode;

namespace ralvenia.backend
{
    public partial class KidHealCreate : System.Web.UI.Page
    {
        public KidHeal _kidHeal = new KidHeal();
        protected Kid _kid = new Kid();
        protected Teacher _teacher = new Teacher();
        protected General _general = new General();
        protected string _kidID;
        protected string _kidName;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["memberID"].ToString() != "" && Session["role"].ToString() == "3") //role == 3 =>cac co giao
            {
                try
                {
                    if (Request.QueryString["KidID"] != null)
                    {
                        _kidID = Request.QueryString["KidID"].ToString();
                        // Takes the FullName column of the kid row looked up for the session's
                        // class.
                        _kidName = _kid.GetKidInformationOfClass(_kidID, Session["classID"].ToString())["FullName"].ToString();

                        if (_kidName == null)
                        {
                            Response.Redirect("KidHealView.aspx");
                        }

                        if (Request.Form["hidKidWeight"] != null)
                        {
                            string teacherID = Session["memberID"].ToString();
                            string kidWeight = Request.Form["hidKidWeight"].ToString();
                            string weightNotice = Request.Form["hidWeightNotice"].ToString();
                            string kidHeight = Request.Form["hidKidHeight"].ToString();
                            string heightNotice = Request.Form["hidHeightNotice"].ToString();
                            string result = Request.Form["hidResult"].ToString();

                            // The bool result is not used, and the page redirects to itself either
                            // way. Passing false to Redirect does not end the request, so the rest
                            // of the page still runs.
                            _kidHeal.KidHealCreate(teacherID, _kidID, kidWeight, weightNotice, kidHeight, heightNotice, result);
                            Response.Redirect("KidHealCreate.aspx?KidID=" + _kidID, false);
                        }
                    }
                    else {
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
        }

    }
}
