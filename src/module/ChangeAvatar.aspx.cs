/*
 * Lets any signed-in member replace their avatar. Page_Load shows the current picture from
 * Session["avatar"], or a default icon when that value is empty. The button works out a base file
 * name, then uploads the chosen file and resizes it to 128 by 128. It writes the returned name to
 * the member record and to the session, then redirects back here so the new picture shows. A
 * missing file, an oversize file or a failed upload stops with a notice and no redirect.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using ralvenia.AppCode;
namespace ralvenia.module
{
    public partial class ChangeAvatar : System.Web.UI.Page
    {
        protected AppCode.Member _member = new AppCode.Member();
        protected AppCode.General _general = new AppCode.General();
        private ThumbnailClass _thumbnailClass = new ThumbnailClass();
        private Class _class = new Class();
        protected System.Data.DataRow _dtrMember;

        protected void Page_Load(object sender, EventArgs e)
        {
            // There is no role check here: a non-empty memberID is enough.
            if (Session["memberID"].ToString() != "")
            {
                try
                {
                    imgMember.ImageUrl = "../images/avatar/teacher_parents/" + (Session["avatar"].ToString() == "" ? "icon-avatar.png" : Session["avatar"].ToString());
                }
                catch (Exception ex)
                {
                    System.Console.WriteLine(ex.Message);
                    Response.Redirect("../module/Home.aspx");
                }
            }
            else
            {
                Response.Redirect("../module/Home.aspx");
            }
        }

        protected void btnChangeAvatar_Click(object sender, EventArgs e)
        {
            try
            {
                string _avatarUpload = "";

                //-------------------up hinh-------------------
                if (Session["avatar"].ToString() == "")
                {
                    // For a first avatar the name comes from the full name and the member ID, so
                    // "A/B" and 7 give "A_B-7".
                    _avatarUpload = ToFileName(Session["fullname"].ToString() + "-" + Session["memberID"].ToString());
                }
                else
                {
                    // An existing avatar's name is reused without its extension, so "A_B-7.png"
                    // becomes "A_B-7". A stored name with no dot makes LastIndexOf return -1 and
                    // Substring throw, and the catch then redirects to Home.
                    _avatarUpload = Session["avatar"].ToString().Substring(0, Session["avatar"].ToString().LastIndexOf('.'));
                }

                if (fulAvatar.FileName != "" && fulAvatar.FileName != null)
                {
                    if (fulAvatar.FileBytes.Count() / 1024 > 6144)
                    {
                        lblNotice.Visible = true;
                        lblNotice.Text = "Dung lượng hình ảnh phải dưới 6MB.";
                        return;
                    }

                    // The current stored name is passed along with the new base name, and whatever
                    // name comes back is the one saved.
                    _avatarUpload = _thumbnailClass.UploadResizedImage(fulAvatar, Request.PhysicalApplicationPath + "images/avatar/teacher_parents/", _avatarUpload, 128, 128, Session["avatar"].ToString());
                    // An empty string back from UploadResizedImage is treated as a failed upload.
                    if (_avatarUpload == "")
                    {
                        lblNotice.Visible = true;
                        lblNotice.Text = "Hình của bạn không thể upload được. File hình chỉ hỗ trợ những file: jpg, jpeg, gif, png, bmp, tiff";
                        return;
                    }
                }
                else
                {
                    lblNotice.Visible = true;
                    lblNotice.Text = "Bạn chưa chọn hình upload.";
                    return;
                }
                //------------update database--------------------------
                _member.UpdateAvatar(Session["memberID"].ToString(), _avatarUpload);

                // Kept in the session so Page_Load can show the new picture after the redirect
                // without reading the database.
                Session["avatar"] = _avatarUpload;
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.Message);
                Response.Redirect("../module/Home.aspx");
            }
            // Reached only after the upload and update succeed, since every notice path returns
            // early. Redirecting reloads the page so Page_Load shows the new image.
            Response.Redirect("ChangeAvatar.aspx");

        }

        private static string ToFileName(string name)
        {
            foreach (char c in Path.GetInvalidFileNameChars())
            {
                name = name.Replace(c, '_');
            }
            return name;
        }
    }
}
