/*
 * Moves kids into a class from a posted checklist. On every load it reads the class ID and name
 * from the query string and fetches the kids available for that class through
 * Kid.GetAvailableKidsList. It then collects each kid whose checkbox field was posted as "on".
 * When at least one kid was picked, it calls KidChangeClass once with their comma-joined IDs and
 * fetches the list again into _dttKid.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using ralvenia.AppCode;

namespace ralvenia.backend
{
    public class ClassKidAdd : System.Web.UI.Page
    {
        #region Controls
        protected Label Label20;
        protected Label Label21;
        protected Label Label23;
        protected Label Label5;
        protected Label Label6;
        protected Label Label90;
        protected Label Label1;
        protected Label Label2;
        protected Label Label25;
        protected Label Label24;
        protected Label Label55;
        protected Label Label26;
        #endregion


        #region Declarations
        protected string _className = "";
        protected string _classID = "";

        protected Kid _kid = new Kid();
        protected DataTable _dttKid;
        #endregion


        #region Main Methods
        protected void Page_Load(object sender, EventArgs e)
        {
            // The role plus a comma must occur in "1,2,6,7,". Role "6" gives "6," and passes; role
            // "5" gives "5," and the user is sent to the home page.
            if (Session["memberID"].ToString() != "" && "1,2,6,7,".IndexOf(Session["role"].ToString() + ",") != -1)
            {
                try
                {
                    if (Request.QueryString["hidClassID"] != null && Request.QueryString["hidClassName"] != null)
                    {
                        _classID = Request.QueryString["hidClassID"].ToString();
                        _className = Request.QueryString["hidClassName"].ToString();
                        this._dttKid = _kid.GetAvailableKidsList(_classID);
                        string _kidChecked = "";

                        // This runs on first load too, but then Request.Form is empty, so no kid
                        // matches and nothing is changed.
                        for (int i = 0; i < this._dttKid.Rows.Count; i++)
                        {
                            // A checkbox named "Kid_<KidID>" posts the value "on" when ticked and
                            // posts nothing when clear, so only ticked kids are matched.
                            if (Request.Form["Kid_" + this._dttKid.Rows[i]["KidID"].ToString()] != null && Request.Form["Kid_" + this._dttKid.Rows[i]["KidID"].ToString()].ToString().ToLower().Equals("on"))
                            {
                                //danh sach cac kidid duoc chon
                                _kidChecked += this._dttKid.Rows[i]["KidID"].ToString() + ",";
                            }
                        }

                        // Example: ticking kids 3 and 8 builds "3,8,", which is trimmed to "3,8"
                        // before the update.
                        if (_kidChecked != "")
                        {
                            //Xoa phay cuoi cung
                            _kidChecked = _kidChecked.Substring(0, _kidChecked.Length - 1);

                            //Update class cua cac kidid duoc chon
                            _kid.KidChangeClass(_classID, _kidChecked);
                            // The list is fetched again after the change so that what is shown
                            // reflects the new class assignments.
                            this._dttKid = _kid.GetAvailableKidsList(_classID);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any failure while loading or updating is written to the console, and the
                    // user is sent to AdminError.aspx.
                    Console.WriteLine(ex.Message);
                    Response.Redirect("AdminError.aspx");
                }
            }
            else
            {
                Response.Redirect("../module/Home.aspx");
            }
        }
        #endregion
    }
}
