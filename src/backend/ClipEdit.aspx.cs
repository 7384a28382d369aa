/*
 * Lets a signed-in member whose role is 1, 2, 5 or 7 edit the title, description and video URL of
 * the clip named by the productID query value. Page_Load reads the clip into _dt on every request
 * and fills the text boxes from its first row only on first load. The button handlers run after
 * Page_Load, so they reuse the _dt and _productID it set.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ralvenia.AppCode;

namespace ralvenia.backend
{
    public class ClipEdit : System.Web.UI.Page
    {
        protected DataTable _dt;
        private Product _product = new Product();
        private VideoClip _videoClip = new VideoClip();
        protected String _productID = "";
        protected HtmlForm form1;
        protected TextBox txtTitleClip;
        protected TextBox txtURLClip;
        protected TextBox txtDescription;
        protected Button btnClipEdit;
        protected Button btnRefresh;
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // The role is checked by adding a comma and searching the list, so role "5" finds "5,"
            // at index 4, while "12" finds no "12," and is sent home.
            if ((Session["memberID"].ToString() != "") && ("1,2,5,7,".IndexOf(Session["role"].ToString() + ",") != -1))
            {
                try
                {
                    if (Request.QueryString["productID"] != null)
                    {
                        _productID = Request.QueryString["productID"].ToString();
                    }
                    _dt = _videoClip.GetVideoByID(_productID);
                    // Filling only on first load keeps text posted back by the user from being
                    // overwritten before the click handler reads it.
                    if (!IsPostBack)
                    {
                        txtTitleClip.Text = _dt.Rows[0]["Title"].ToString();
                        txtDescription.Text = _dt.Rows[0]["Introduce"].ToString();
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

        protected void btnClipEdit_Click(object sender, System.EventArgs e)
        {
            try
            {
                string video = txtURLClip.Text.Trim();
                // An empty URL box keeps the VideoURL already stored in _dt; otherwise the entered
                // text goes through CutVideoURL before saving.
                if (video == "")
                {
                    _videoClip.VideoUpdate(_productID, txtTitleClip.Text.Trim(), txtDescription.Text.Trim(), Session["username"].ToString(), _dt.Rows[0]["VideoURL"].ToString());
                }
                else
                {
                    _videoClip.VideoUpdate(_productID, txtTitleClip.Text.Trim(), txtDescription.Text.Trim(), Session["username"].ToString(), _videoClip.CutVideoURL(txtURLClip.Text.Trim()));

                }
                // The startup script shows an alert and reloads this page for the same product,
                // with the ID escaped for the JavaScript string literal.
                String msg = "<script language=JavaScript>alert('Cập nhật thành công'); window.location = '../backend/ClipEdit.aspx?productID=" + System.Web.HttpUtility.JavaScriptStringEncode(_productID) + "';</script>";
                this.Page.ClientScript.RegisterStartupScript(typeof(System.Web.UI.Page), "alert", msg);

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Response.Redirect("AdminError.aspx");

            }
        }

        protected void btnRefresh_Click(object sender, System.EventArgs e)
        {
            // Restores title and description from the row read in this request's Page_Load,
            // discarding unsaved edits; the URL box keeps whatever was typed.
            txtTitleClip.Text = _dt.Rows[0]["Title"].ToString();
            txtDescription.Text = _dt.Rows[0]["Introduce"].ToString();
        }
    }
}
