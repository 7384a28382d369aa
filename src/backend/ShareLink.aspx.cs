/*
 * Manages linked websites. Users with role 1, 2, 6 or 7 can delete a link by posting its ID, add a
 * link from the name and address fields, and see all links in _dttShareLink, which is reloaded on
 * every request.
 */
using System;
using System.Data;
using System.Web.UI;

using ralvenia.AppCode;

namespace ralvenia.backend
{
    public partial class ShareLink : Page
    {
        private Link _shareLink = new Link();
        protected DataTable _dttShareLink = new DataTable();
        protected General _general = new General();
        
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["memberID"].ToString() != "" && "1,2,6,7,".IndexOf(Session["role"].ToString() + ",") != -1)
            {
                try
                {
                    if (!IsPostBack)
                    {
                        // Deletion runs only when the request is not an ASP.NET postback yet
                        // carries a non-empty hidShareLinkID field.
                        if (Request.Form["hidShareLinkID"] != null && Request.Form["hidShareLinkID"] != string.Empty)
                        {
                            _shareLink.DeleteShareLink(Request.Form["hidShareLinkID"]);
                        }
                    }
                    _dttShareLink = _shareLink.GetAllShareLink();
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

        protected void btnShareLinkCreate_Click(object sender, EventArgs e)
        {
            try
            {
                // Both fields are required. If either is empty, an alert is registered and the
                // list is reloaded before returning.
                if (txtCompanyName.Text.Trim() == "" || txtLinkWebsite.Text.Trim() == "")
                {
                    string script = "<script language=JavaScript>alert('Tên website liên kết và địa chỉ website không được bỏ trống. ')</script>";
                    this.Page.ClientScript.RegisterStartupScript(typeof(Page), "alert", script);
                    _dttShareLink = _shareLink.GetAllShareLink();
                    return;
                }

                string linkWebsite = txtLinkWebsite.Text.Trim();
                if (linkWebsite.IndexOf("http://") != -1)
                {
                    linkWebsite = linkWebsite.Substring(7);
                }

                _shareLink.ShareLinkCreate(txtCompanyName.Text.Trim(), linkWebsite);
                txtCompanyName.Text = "";
                txtLinkWebsite.Text = "";

                // Reloading after the insert makes the new link appear in this response.
                _dttShareLink = _shareLink.GetAllShareLink();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Response.Redirect("AdminError.aspx");
            }
        }

        /// <summary>
        /// Cancel only clears the two text boxes.
        /// </summary>
        protected void btnCancle_Click(object sender, EventArgs e)
        {
            txtCompanyName.Text = "";
            txtLinkWebsite.Text = "";
        }

    }
}
