/*
 * Admin page that shows the kids of one class and disables the ones ticked in the posted form. The
 * class id and name come from the query string. The kid list is loaded, each kid's checkbox is
 * looked up by a name built from its id, and the chosen ids go to KidDisable as one comma-joined
 * string. The list is then loaded again for display.
 */
using System;
using System.Data;
using ralvenia.AppCode;

namespace ralvenia.backend
{
    public class ClassKidDisable : System.Web.UI.Page
    {
        protected DataTable _dttKid;

        protected System.Web.UI.WebControls.Label Label20;
        protected System.Web.UI.WebControls.Label Label21;
        protected System.Web.UI.WebControls.Label Label23;
        protected System.Web.UI.WebControls.Label Label5;
        protected System.Web.UI.WebControls.Label Label6;
        protected System.Web.UI.WebControls.Label Label90;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.Label Label25;
        protected System.Web.UI.WebControls.Label Label24;
        protected System.Web.UI.WebControls.Label Label55;
        protected System.Web.UI.WebControls.Label Label26;

        protected Kid _kid = new Kid();
        protected string _className = "";
        protected string _classID = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["memberID"].ToString() != "" && "1,2,6,7,".IndexOf(Session["role"].ToString() + ",") != -1)
            {
                try
                {
                    // Without both query values nothing is loaded, and _dttKid stays null.
                    if (Request.QueryString["hidClassID"] != null && Request.QueryString["hidClassName"] != null)
                    {
                        _classID = Request.QueryString["hidClassID"].ToString();
                        _className = Request.QueryString["hidClassName"].ToString();

                        _dttKid = _kid.GetKidClassList(_classID);

                        //***** disable selected kid *****//
                        string kidIDArray = "";
                        for (int i = 0; i < _dttKid.Rows.Count; i++)
                        {
                            // A ticked checkbox named Kid_<KidID> posts "on" when it has no value
                            // attribute, and an unticked box posts nothing. Only ticked kids are
                            // collected.
                            if (Request.Form["Kid_"+_dttKid.Rows[i]["KidID"].ToString()] != null && Request.Form["Kid_"+_dttKid.Rows[i]["KidID"].ToString()].ToString().ToLower().Equals("on"))
                            {
                                kidIDArray += _dttKid.Rows[i]["KidID"].ToString() + ",";
                            }
                        }
                        if (kidIDArray != "")
                        {
                            // Drops the trailing comma: ticking kids 3 and 8 builds "3,8," and
                            // then "3,8".
                            kidIDArray = kidIDArray.Substring(0, kidIDArray.Length - 1);
                            _kid.KidDisable(_classID, kidIDArray);
                            // Reloads the list so the page shows the class after the change.
                            _dttKid = _kid.GetKidClassList(_classID);
                        }

                        //***** end disable selected kid *****//
                        
                    }
                }
                catch (Exception ex) { Console.WriteLine(ex.Message); Response.Redirect("AdminError.aspx"); }
            }
            else
            {
                Response.Redirect("../module/Home.aspx");
            }
        }
    }
}
