/*
 * Creates an article from the form. On first load it fills the article-type dropdown. On submit it
 * stores an optional image first, then calls ArticleCreateBySP with the session member, the form
 * fields and the saved image URL. Any exception is written to the console and sends the user to
 * AdminError.aspx, and users who fail the role check go to the home page.
 */
using System;
using System.Linq;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;

using ralvenia.AppCode;

namespace ralvenia.backend
{
    public partial class ArticleCreate : System.Web.UI.Page
    {
        private ArticleType _articleType = new ArticleType();
        private Article _article = new Article();
        private Product _product = new Product();
        private Member _mem = new Member();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["memberID"].ToString() != "" && "1,2,5,7,".IndexOf(Session["role"].ToString() + ",") != -1)
            {
                try
                {
                    // Binding only on the first request keeps the user's chosen type across the
                    // postback from the create button.
                    if (!IsPostBack)
                    {
                        DataTable _dt = _articleType.GetAllArticleType();
                        ddlArticleType.DataSource = _dt;
                        ddlArticleType.DataTextField = "ArticleTypeName";
                        ddlArticleType.DataValueField = "ArticleTypeID";
                        ddlArticleType.DataBind();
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

        protected void btArticleCreate_Click(object sender, EventArgs e)
        {
            try
            {
                // UploadImage returns "" when no file is chosen or the image is rejected, and the
                // article is still created in that case with an empty image URL.
                string fileURL = UploadImage();

                bool isSuccess = _article.ArticleCreateBySP("1",
                                                            Session["memberID"].ToString(), txtTitleName.Text,
                                                            txtDescription.Text,
                                                            "0", "1",
                                                            Session["username"].ToString(),
                                                            ddlArticleType.SelectedValue, string.Empty,
                                                            ckeContent.Text, fileURL);
                if (isSuccess)
                {
                    // On success the alert is followed by a reload of this page, which shows an
                    // empty form.
                    string script = "<script language=JavaScript>alert('Tạo bài viết thành công'); window.location = '../backend/ArticleCreate.aspx';</script>";
                    this.Page.ClientScript.RegisterStartupScript(typeof(Page), "alert", script);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Response.Redirect("AdminError.aspx");
            }
        }

        private string UploadImage()
        {
            if (!string.IsNullOrEmpty(fulPhoto.FileName))
            {
                // Size is checked in whole kilobytes by integer division: 6,291,456 bytes gives
                // 6144 and passes, while 6,292,480 bytes gives 6145 and is rejected.
                if ((fulPhoto.FileBytes.Count() / 1024 > 6144))
                {
                    string script = "<script language=JavaScript>alert('Dung lượng hình ảnh phải dưới 6mb')</script>";
                    this.Page.ClientScript.RegisterStartupScript(typeof(Page), "alert", script);
                    return "";
                }
                string sourceFileName = fulPhoto.FileName;
                // The name is split at its last dot, so "a.b.PNG" yields extension "png". A name
                // with no dot makes Substring throw, and the click handler's catch turns that into
                // the AdminError redirect.
                string fileName = sourceFileName.Substring(0, sourceFileName.LastIndexOf('.'));
                string fileExt = sourceFileName.Substring(sourceFileName.LastIndexOf('.') + 1, sourceFileName.Length - (sourceFileName.LastIndexOf('.') + 1)).ToLower();

                if (fileExt == "jpg" ||
                    fileExt == "gif" ||
                    fileExt == "jpeg" ||
                    fileExt == "png" ||
                    fileExt == "bmp" ||
                    fileExt == "tiff")
                {
                    string pyPath = Request.PhysicalApplicationPath + "images/article/";
                    // The saved name and the thumbnail name are both the title plus a hyphen and
                    // the current tick count.
                    string savedFileName = txtTitleName.Text + "-" + DateTime.Now.Ticks;
                    string thumbFileName = txtTitleName.Text + "-" + DateTime.Now.Ticks;

                    ThumbnailClass myTn = new ThumbnailClass();
                    string fileURL;

                    fileURL = myTn.UploadImage(fulPhoto, pyPath, savedFileName, thumbFileName, 150, true, true);
                    return fileURL;
                }
                else
                {
                    string script = "<script language=JavaScript>alert('Chỉ hỗ trợ những file: jpg, jpeg, gif, png, bmp, tiff')</script>";
                    this.Page.ClientScript.RegisterStartupScript(typeof(Page), "alert", script);
                }
            }
            // "" tells the caller that no image was stored.
            return "";
        }

    }
}
