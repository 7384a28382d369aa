/*
 * Admin page for the posts on one kid's wall. It lists the posts, loads one into the text box for
 * editing, deletes one, and saves new or edited text. Page_Load needs six query values, which it
 * copies into hidden fields. It then applies any posted edit or delete request and loads the wall
 * into _dttKidWall. hidKidWallID carries the state between requests: empty means Save creates a
 * post, and a post id means Save updates that post.
 */
using System;
using System.Data;
using ralvenia.AppCode;

namespace ralvenia.backend
{
    public class KidWall : System.Web.UI.Page
    {
        protected DataTable _dttKidWall;
        private DataRow _dtrKidWall;

        protected System.Web.UI.HtmlControls.HtmlForm form2;
        protected System.Web.UI.WebControls.Panel Panel2;
        protected System.Web.UI.WebControls.TextBox txtWall;
        protected System.Web.UI.WebControls.Button btnWallSave;
        protected System.Web.UI.WebControls.Button btnWallCreate;
        protected System.Web.UI.WebControls.HiddenField hidKidWallID;
        protected System.Web.UI.WebControls.HiddenField hidNamePage;
        protected System.Web.UI.WebControls.HiddenField hidKidID;
        protected System.Web.UI.WebControls.HiddenField hidKidFullName;
        protected System.Web.UI.WebControls.HiddenField hidClassID;
        protected System.Web.UI.WebControls.HiddenField hidClassName;
        protected System.Web.UI.WebControls.HiddenField hidParentID;
        protected System.Web.UI.WebControls.Label Label20;
        protected System.Web.UI.WebControls.Label Label21;
        protected System.Web.UI.WebControls.Label Label23;
        protected System.Web.UI.WebControls.Label Label5;
        protected System.Web.UI.WebControls.Label Label6;
        protected System.Web.UI.WebControls.Label Label90;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.Label Label22;
        protected System.Web.UI.WebControls.Label Label25;
        protected System.Web.UI.WebControls.Label Label24;
        protected System.Web.UI.WebControls.Label Label55;
        protected System.Web.UI.WebControls.Label Label26;

        protected AppCode.KidWall _kidWall = new AppCode.KidWall();

        protected General _general = new General();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["memberID"].ToString() != "" && "1,2,6,7,".IndexOf(Session["role"].ToString() + ",") != -1)
            {
                try
                {
                    // All six values must be present. Otherwise nothing is loaded and _dttKidWall
                    // stays null.
                    if (Request.QueryString["KidID"] != null && Request.QueryString["KidFullName"] != null && Request.QueryString["hidNamePage"] != null
                       && Request.QueryString["hidClassID"] != null && Request.QueryString["hidClassName"] != null && Request.QueryString["hidParentID"] != null)
                    {
                        hidKidID.Value = Request.QueryString["KidID"].ToString();
                        hidKidFullName.Value = Request.QueryString["KidFullName"].ToString();
                        hidNamePage.Value = Request.QueryString["hidNamePage"].ToString();
                        hidClassID.Value = Request.QueryString["hidClassID"].ToString();
                        hidClassName.Value = Request.QueryString["hidClassName"].ToString();
                        hidParentID.Value = Request.QueryString["hidParentID"].ToString();

                        // Choosing a post to edit puts its id in hidKidWallID and its Content in
                        // the text box, so the next Save updates that post.
                        if (Request.Form["hidEditKidWallID"] != null)
                        {
                            hidKidWallID.Value = Request.Form["hidEditKidWallID"].ToString();
                            _dtrKidWall = _kidWall.GetOneRecordOfKidWall(Request.Form["hidEditKidWallID"].ToString());
                            txtWall.Text = _dtrKidWall["Content"].ToString();
                        }
                        // A posted hidKidWallID value is passed to DeleteKidWall. This runs after
                        // the edit load and before the wall is read, so the list read below no
                        // longer holds the deleted post.
                        if (Request.Form["hidKidWallID"] != null)
                        {
                            _kidWall.DeleteKidWall(Request.Form["hidKidWallID"].ToString());
                        }

                        // The wall is read on every request using the kid id held in the hidden
                        // field. Save handlers run after this and read it again after a change.
                        _dttKidWall = _kidWall.GetKidWall(hidKidID.Value);
                    }
                }
                catch (Exception ex) { Console.WriteLine(ex.Message); Response.Redirect("AdminError.aspx"); }
            }
            else
            {
                Response.Redirect("../module/Home.aspx");
            }
        }

        /// <summary>
        /// Clearing the id switches the next Save from update to create.
        /// </summary>
        protected void btnWallCreate_Click(object sender, EventArgs e)
        {
            hidKidWallID.Value = "";
            txtWall.Text = "";
        }

        protected void btnWallSave_Click(object sender, EventArgs e)
        {
            try
            {
                bool ok;
                // An empty id means a new post by the logged-in member for this kid. TrimEnd(null)
                // trims only trailing white space from the text.
                if (hidKidWallID.Value == "")
                {
                    ok = _kidWall.KidWallCreate(Session["memberID"].ToString(), hidKidID.Value, txtWall.Text.TrimEnd(null));
                    if (!ok)
                    {
                        // On failure a browser alert is queued, and the text box keeps the text so
                        // it can be saved again.
                        Page.ClientScript.RegisterStartupScript(this.GetType(), "alert", "alert('Có lỗi hệ thống khi lưu thông tin.\\n Xin vui lòng làm lại.')", true);
                    }
                    else
                    {
                        // After a successful create the box is cleared, ready for another new
                        // post.
                        txtWall.Text = "";
                        _dttKidWall = _kidWall.GetKidWall(hidKidID.Value);
                    }
                }
                else
                {
                    ok = _kidWall.KidWallUpdate(hidKidWallID.Value, Session["memberID"].ToString(), txtWall.Text.TrimEnd(null));
                    if (!ok)
                    {
                        Page.ClientScript.RegisterStartupScript(this.GetType(), "alert", "alert('Có lỗi hệ thống khi lưu thông tin.\\n Xin vui lòng làm lại.')", true);
                    }
                    else
                    {
                        // After an update, the edited text and the id stay in place, so another
                        // Save updates the same post again.
                        _dttKidWall = _kidWall.GetKidWall(hidKidID.Value);
                    }
                }
            }
            catch (Exception ex) { Console.WriteLine(ex.Message); Response.Redirect("AdminError.aspx"); }
        }
    }
}
