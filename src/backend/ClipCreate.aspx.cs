/*
 * Creates a video clip record from the title, description and URL fields for users who pass the
 * role check, and sends everyone else to the home page.
 */
using System;
using System.Web.UI;
using ralvenia.AppCode;

namespace ralvenia.backend
{
    public partial class ClipCreate : Page
    {
        VideoClip _videoClip = new VideoClip();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Users who pass the role check need no setup on load.
            if (Session["memberID"].ToString() != "" && "1,2,5,7,".IndexOf(Session["role"].ToString() + ",") != -1)
            {
                
            }
            else
            {
                Response.Redirect("../module/Home.aspx");
            }
        }

        protected void btnClipCreate_Click(object sender, EventArgs e)
        {
            bool isSuccess = false;
            try
            {
                // Inputs are trimmed, and the URL goes through CutVideoURL before it is saved.
                isSuccess = _videoClip.VideoCreateBySP("3", Session["memberID"].ToString(),
                                                        txtTitleClip.Text.Trim(), txtDescription.Text.Trim(),
                                                        "0",
                                                        "1", Session["username"].ToString(),
                                                        _videoClip.CutVideoURL(txtURLClip.Text.Trim()));
                // The fields are cleared only when the create call reports success.
                if (isSuccess)
                {
                    txtTitleClip.Text = "";
                    txtURLClip.Text = "";
                    txtDescription.Text = "";
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Response.Redirect("AdminError.aspx");
            }

            // isSuccess stays false when an exception occurred, so the success alert and reload
            // run only after a completed create.
            if (isSuccess)
            {
                string notices = "<script language=JavaScript>alert('Tạo Clip thành công'); window.location = '../backend/ClipCreate.aspx';</script>";
                this.Page.ClientScript.RegisterStartupScript(typeof(Page), "alert", notices);
            }
        }
    }
}
