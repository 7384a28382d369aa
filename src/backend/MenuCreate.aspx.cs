/*
 * Creates a weekly menu article. The first load fills the rich-text editor with a blank HTML menu
 * table. The create button first stores an optional photo through UploadImage, then calls
 * Article.ArticleCreateBySP with the title, description, editor content, photo name, and the
 * logged-in member's ID and username. UploadImage returns the stored image name or an empty
 * string, and reports size or type problems through a startup alert script. On success, a script
 * alerts the user and reloads this page.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ralvenia.AppCode;

namespace ralvenia.backend
{
    public class MenuCreate : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected FileUpload fulPhoto;
        protected TextBox txtTitleName;
        protected TextBox txtDescription;
        protected CKEditor.NET.CKEditorControl ckeContent;
        protected Button btArticleCreate;

        Article _article = new Article();
        /// <summary>
        /// Access needs a role in "1,2,5,7,", the same set as the clip list. An empty member ID or
        /// any other role goes to the home page.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // kiểm tra đăng nhập
            if (Session["memberID"].ToString() != "" && "1,2,5,7,".IndexOf(Session["role"].ToString() + ",") != -1)
            {
                try
                {
                    // The template is set only on first load. On postback the editor keeps what
                    // the user typed, and btArticleCreate_Click then saves that text.
                    if (!IsPostBack)
                    {
                        // The template has a centered title, a week-range line to fill in, and a
                        // table with one row per weekday from Thứ 2 to Thứ 6. Its columns cover
                        // morning, three lunch dishes, afternoon and an extra-feeding column.
                        ckeContent.Text = @"<div style='width:685px; margin:0 auto;'><p style='text-align: center;'><span style='font-size: 20px;color: rgb(255, 0, 0); font-weight: 600;'>KẾ HOẠCH THỰC ĐƠN</span></p><p style='text-align: center;'><span style='color: rgb(0, 0, 102);font-size: 16px;'>TUẦN LỄ TỪ: ngày/tháng/năm ĐẾN: ngày/tháng/năm.</span></p><table style='width:100%; text-align:center;border:1px solid;' border='1' cellpadding='0' cellspacing='0'><tr><th rowspan='2' style='padding:3px;'><span style='color: rgb(255, 0, 0);'>Ngày</span></th><th rowspan='2' style='padding:3px;'><span style='color: rgb(0, 204, 255);'>Sáng</span></th><th colspan='3' style='padding:3px;'><span style='color: rgb(0, 204, 255);'>Trưa</span></th><th rowspan='2' style='padding:3px;'><span style='color: rgb(0, 204, 255);'>Xế</span></th><th rowspan='2' style='padding:3px;'><span style='color: rgb(255, 0, 0);'>Bồi dưỡng trẻ SDD-Nhà trẻ khối 3T</span></th></tr><tr><th style='padding:3px;'><span style='color: rgb(0, 153, 0);'>Món mặn</span></th><th style='padding:3px;'><span style='color: rgb(0, 153, 0);'>Món canh</span></th><th style='padding:3px;'><span style='color: rgb(0, 153, 0);'>Tráng miệng</span></th></tr><tr><td style='word-wrap:break-word; padding:3px 3px 5px; vertical-align:top; line-height:17px;'>Thứ 2<br />ng/th</td><td style='text-align:left; width:94px; word-wrap:break-word; padding:3px 3px 5px; line-height:17px; vertical-align:top;'></td><td style='text-align:left; width:94px; word-wrap:break-word; padding:3px 3px 5px; line-height:17px; vertical-align:top;'></td><td style='text-align:left; width:94px; word-wrap:break-word; padding:3px 3px 5px; line-height:17px; vertical-align:top;'></td><td style='text-align:left; width:94px; word-wrap:break-word; padding:3px 3px 5px; line-height:17px; vertical-align:top;'></td><td style='text-align:left; width:94px; word-wrap:break-word; padding:3px 3px 5px; line-height:17px; vertical-align:top;'></td><td style='text-align:left; width:94px; word-wrap:break-word; padding:3px 3px 5px; line-height:17px; vertical-align:top;'></td></tr><tr><td style='word-wrap:break-word; padding:3px 3px 5px; vertical-align:top; line-height:17px;'>Thứ 3<br />ng/th</td><td style='text-align:left; width:94px; word-wrap:break-word; padding:3px 3px 5px; line-height:17px; vertical-align:top;'></td><td style='text-align:left; width:94px; word-wrap:break-word; padding:3px 3px 5px; line-height:17px; vertical-align:top;'></td><td style='text-align:left; width:94px; word-wrap:break-word; padding:3px 3px 5px; line-height:17px; vertical-align:top;'></td><td style='text-align:left; width:94px; word-wrap:break-word; padding:3px 3px 5px; line-height:17px; vertical-align:top;'></td><td style='text-align:left; width:94px; word-wrap:break-word; padding:3px 3px 5px; line-height:17px; vertical-align:top;'></td><td style='text-align:left; width:94px; word-wrap:break-word; padding:3px 3px 5px; line-height:17px; vertical-align:top;'></td></tr><tr><td style='word-wrap:break-word; padding:3px 3px 5px; vertical-align:top; line-height:17px;'>Thứ 4<br />ng/th</td><td style='text-align:left; width:94px; word-wrap:break-word; padding:3px 3px 5px; line-height:17px; vertical-align:top;'></td><td style='text-align:left; width:94px; word-wrap:break-word; padding:3px 3px 5px; line-height:17px; vertical-align:top;'></td><td style='text-align:left; width:94px; word-wrap:break-word; padding:3px 3px 5px; line-height:17px; vertical-align:top;'></td><td style='text-align:left; width:94px; word-wrap:break-word; padding:3px 3px 5px; line-height:17px; vertical-align:top;'></td><td style='text-align:left; width:94px; word-wrap:break-word; padding:3px 3px 5px; line-height:17px; vertical-align:top;'></td><td style='text-align:left; width:94px; word-wrap:break-word; padding:3px 3px 5px; line-height:17px; vertical-align:top;'></td></tr><tr><td style='word-wrap:break-word; padding:3px 3px 5px; vertical-align:top; line-height:17px;'>Thứ 5<br />ng/th</td><td style='text-align:left; width:94px; word-wrap:break-word; padding:3px 3px 5px; line-height:17px; vertical-align:top;'></td><td style='text-align:left; width:94px; word-wrap:break-word; padding:3px 3px 5px; line-height:17px; vertical-align:top;'></td><td style='text-align:left; width:94px; word-wrap:break-word; padding:3px 3px 5px; line-height:17px; vertical-align:top;'></td><td style='text-align:left; width:94px; word-wrap:break-word; padding:3px 3px 5px; line-height:17px; vertical-align:top;'></td><td style='text-align:left; width:94px; word-wrap:break-word; padding:3px 3px 5px; line-height:17px; vertical-align:top;'></td><td style='text-align:left; width:94px; word-wrap:break-word; padding:3px 3px 5px; line-height:17px; vertical-align:top;'></td></tr><tr><td style='word-wrap:break-word; padding:3px 3px 5px; vertical-align:top; line-height:17px;'>Thứ 6<br />ng/th</td><td style='text-align:left; width:94px; word-wrap:break-word; padding:3px 3px 5px; line-height:17px; vertical-align:top;'></td><td style='text-align:left; width:94px; word-wrap:break-word; padding:3px 3px 5px; line-height:17px; vertical-align:top;'></td><td style='text-align:left; width:94px; word-wrap:break-word; padding:3px 3px 5px; line-height:17px; vertical-align:top;'></td><td style='text-align:left; width:94px; word-wrap:break-word; padding:3px 3px 5px; line-height:17px; vertical-align:top;'></td><td style='text-align:left; width:94px; word-wrap:break-word; padding:3px 3px 5px; line-height:17px; vertical-align:top;'></td><td style='text-align:left; width:94px; word-wrap:break-word; padding:3px 3px 5px; line-height:17px; vertical-align:top;'></td></tr></table></div>";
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

        /// <summary>
        /// The image is handled first. If UploadImage returns an empty name, the article is still
        /// created, just without a photo. This happens when no file was chosen, the file was too
        /// big, or its type was refused.
        /// </summary>
        protected void btArticleCreate_Click(object sender, EventArgs e)
        {
            try
            {
                string imageName = UploadImage();

                // Title and description are passed untrimmed, and the remaining literal arguments
                // are the same for every menu article. If the session has no username, ToString
                // throws and the user lands on AdminError.aspx.
                bool isSuccess = _article.ArticleCreateBySP("1", Session["memberID"].ToString(),
                    txtTitleName.Text, txtDescription.Text, "0", "1", Session["username"].ToString(),
                    "11", "", ckeContent.Text, imageName);

                // When isSuccess is false, no message is shown and the form stays as posted.
                if (isSuccess == true)
                {
                    string _alert = "<script language=JavaScript>alert('Tạo bài viết thành công'); window.location = '../backend/MenuCreate.aspx';</script>";
                    // This uses the same type and key "alert" as UploadImage's warnings. A startup
                    // script whose type and key are already registered is not added again, so
                    // after a warning this success script is not emitted.
                    this.Page.ClientScript.RegisterStartupScript(typeof(Page), "alert", _alert);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Response.Redirect("AdminError.aspx");
            }
        }

        /// <summary>
        /// Returns the file name from ThumbnailClass.UploadImage. It returns "" when no file was
        /// chosen, the file is over 6144 KB, or its extension is not allowed.
        /// </summary>
        private string UploadImage()
        {
            if (!string.IsNullOrEmpty(fulPhoto.FileName))
            {
                // The size is measured in whole kilobytes by integer division. 6,291,456 bytes
                // gives 6144 and passes; one more kilobyte gives 6145 and is refused.
                if (fulPhoto.FileBytes.Count() / 1024 > 6144)
                {
                    string _alert = "<script language=JavaScript>alert('Dung lượng hình ảnh phải dưới 6mb')</script>";
                    this.Page.ClientScript.RegisterStartupScript(typeof(Page), "alert", _alert);
                    return "";
                }

                string _fileFullName = fulPhoto.FileName;
                // Splits the name at the last dot, so "Menu.Tuan1.PNG" gives "Menu.Tuan1" and the
                // extension "PNG", lowercased to "png". A name with no dot makes LastIndexOf
                // return -1 and Substring throw, and the caller turns that into a redirect to
                // AdminError.aspx.
                string _fileNameText = _fileFullName.Substring(0, _fileFullName.LastIndexOf('.'));
                string _fileNameExtend = _fileFullName.Substring(_fileFullName.LastIndexOf('.') + 1, _fileFullName.Length - _fileFullName.LastIndexOf('.') - 1).ToLower();

                // The extension is compared after lowercasing, so "JPG" and "jpg" are both
                // accepted.
                if (_fileNameExtend == "jpg" || _fileNameExtend == "gif" || _fileNameExtend == "jpeg" || _fileNameExtend == "png" || _fileNameExtend == "bmp" || _fileNameExtend == "tiff")
                {
                    string _filePath = Request.PhysicalApplicationPath + "images/article/";
                    // The article title is used as both the saved name and the thumbnail name. The
                    // arguments 150, true and true are passed to UploadImage as they stand.
                    string _savedFileName = txtTitleName.Text;
                    string _thumbnailFileName = txtTitleName.Text;
                    ThumbnailClass thumbnailClass = new ThumbnailClass();

                    string resultName = thumbnailClass.UploadImage(fulPhoto, _filePath, _savedFileName, _thumbnailFileName, 150, true, true);

                    return resultName;
                }
                else
                {
                    // For a refused type, the alert is registered and the method falls through to
                    // return "".
                    string _alert = "<script language=JavaScript>alert('Chỉ hỗ trợ những file: jpg, jpeg, gif, png, bmp, tiff')</script>";
                    this.Page.ClientScript.RegisterStartupScript(typeof(Page), "alert", _alert);
                }
            }

            return "";
        }
    }
}
