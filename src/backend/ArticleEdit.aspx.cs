/*
 * Back-end page for editing one article's type, title, introduction, content and photo. Page_Load
 * admits only sessions whose role is in the allowed list. It takes the article ID from the query
 * string, a posted hidProductID field or the hid_ArticleID hidden field, and loads the article
 * into _dt on every request. The update and refresh click handlers run after Page_Load and rely on
 * both that hidden field and _dt. Exceptions inside the try blocks send the user to
 * AdminError.aspx.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.IO;
using ralvenia.AppCode;
using System.Data.SqlClient;
using System.Web.Security;
using System.Web.UI.HtmlControls;

namespace ralvenia.backend
{
    public partial class ArticleEdit : System.Web.UI.Page
    {
        ArticleType _articleType = new ArticleType();
        Article _article = new Article();
        Member _mem = new Member();
        /// <summary>
        /// Page instances are not kept between requests, so this starts empty and Page_Load fills
        /// it again each time.
        /// </summary>
        protected string _productID = "";
        /// <summary>
        /// Holds the article row loaded by Page_Load. The click handlers read Rows[0] for the
        /// stored values and the old photo name.
        /// </summary>
        protected DataTable _dt;

        protected void Page_Load(object sender, EventArgs e)
        {
            // The role is looked up with a trailing comma. So "1" matches "1,", but a role such as
            // "12" is not found in the list.
            if (Session["memberID"].ToString() != "" && "1,2,5,7,".IndexOf(Session["role"].ToString() + ",") != -1)//Backend
            {
                try
                {
                    //Kiem tra productID
                    //Chi lay sua 1 productID duy nhat, quá nội dung sẽ không load lên textarea đc, nên ko lay dc productid
                    
                    if (Request.QueryString["ProductID"] != null)
                    {
                        _productID = Request.QueryString["ProductID"].ToString();
                        hid_ArticleID.Value = _productID;
                    }

                    // A posted hidProductID overrides the query string. When neither is present,
                    // the value that hid_ArticleID kept from the previous round trip is used.
                    if (Request.Form["hidProductID"] != null)
                    {
                        _productID = Request.Form["hidProductID"].ToString();
                        hid_ArticleID.Value = _productID;
                    }

                    if (_productID == "")
                    {
                        _productID = hid_ArticleID.Value;
                    }

                    // This runs before the IsPostBack check so that postbacks have the row too;
                    // without it the click handlers would find _dt null.
                    _dt = _article.GetArticleByIDAdmin(_productID);

                    // Filling the controls only on the first request stops a postback from
                    // overwriting what the user typed before the click handler reads it.
                    if (!IsPostBack)
                    {
                        // Lấy dữ liệu từ bảng ArticleType
                        DataTable DtbProductType = _articleType.GetAllArticleTypeWithMenu();
                        ddlArticleType.DataSource = DtbProductType;
                        ddlArticleType.DataTextField = "ArticleTypeName";
                        ddlArticleType.DataValueField = "ArticleTypeID";
                        ddlArticleType.DataBind();
                        // SelectedValue must match an item in the list. GetAllArticleTypeWithMenu
                        // has no filter, so any stored type is present.
                        ddlArticleType.SelectedValue = _dt.Rows[0]["ArticleTypeID"].ToString();

                        // Load data vào textbox 
                        txtProductID.Text = _productID;
                        txtTitleName.Text = _dt.Rows[0]["Title"].ToString();
                        txtDescription.Text = _dt.Rows[0]["Introduce"].ToString();
                        ckeContent.Text = _dt.Rows[0]["Content"].ToString();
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

        protected void btnArticleUpdate_Click(object sender, EventArgs e)
        {
            try
            {
                _productID = hid_ArticleID.Value;
                // The text fields are saved first, so they stay updated even if the photo step
                // returns early or throws.
                bool flagUpdateAll = _article.ArticleUpdate(_productID, ddlArticleType.SelectedValue, txtTitleName.Text, txtDescription.Text, ckeContent.Text);
                if (flagUpdateAll == true )
                {
                    if (!string.IsNullOrEmpty(this.fulPhoto.FileName))//IF user chose image to upload, delete the old image
                    {
                        //Kich thuoc file < 6 MB
                        if (fulPhoto.FileBytes.Count() / 1024 > (1024 * 6))
                        {
                            // Reached when FileBytes.Count() / 1024, which is whole kilobytes by
                            // integer division, is above 6144. A 6145 KB file is refused after the
                            // text was already saved, and no success message follows.
                            string strMessageMaxSize = "<script language=JavaScript>alert('Dung lượng hình ảnh phải dưới 6mb')</script>";
                            Page.ClientScript.RegisterStartupScript(typeof(Page), "alert", strMessageMaxSize);
                            return;
                        }


                        //Images
                        string filename = this.fulPhoto.FileName;
                        // For "cat.PNG" this gives "cat" and then "png". A name without '.' makes
                        // LastIndexOf return -1 and Substring throw, which the catch turns into a
                        // redirect to AdminError.aspx.
                        string nameImg = filename.Substring(0, filename.LastIndexOf('.'));
                        string extImg = filename.Substring(filename.LastIndexOf('.') + 1, filename.Length - filename.LastIndexOf('.') - 1).ToLower();
                        if (extImg == "jpg" || extImg == "gif" || extImg == "jpeg" || extImg == "png" || extImg == "bmp" || extImg == "tiff")
                        {
                            string strPathFileDeleteDownload = Request.PhysicalApplicationPath + "images/article/" + _dt.Rows[0]["Photo"];
                            string strPathFileDeleteThumb = Request.PhysicalApplicationPath + "images/article/thumbnail/" + _dt.Rows[0]["Photo"];
                            // The thumbnail is deleted only when the main file exists. Both paths
                            // come from the Photo value stored before this update.
                            if (File.Exists(strPathFileDeleteDownload))
                            {
                                File.Delete(strPathFileDeleteDownload);
                                File.Delete(strPathFileDeleteThumb);
                            }
                            string strPath = Request.PhysicalApplicationPath + "images/article/";
                            string strNewFileNameDownload = txtTitleName.Text + '-' + DateTime.Now.Ticks;
                            string strNewFileNameThumb = txtTitleName.Text + '-' + DateTime.Now.Ticks;
                            ThumbnailClass clsThumb = new ThumbnailClass();
                            // The string returned by UploadImage becomes the article's new Photo
                            // value through ArticlePhotoUpdate.
                            string strFileResult = clsThumb.UploadImage(this.fulPhoto, strPath, strNewFileNameDownload, strNewFileNameThumb, 150, true, true);
                            _article.ArticlePhotoUpdate(_productID, strFileResult);
                        }
                        else
                        {
                            string strMessageType = "<script language=JavaScript>alert('Chỉ hỗ trợ những file: jpg, jpeg, gif, png, bmp, tiff')</script>";
                            // This warning is registered under the key "alert". The success script
                            // below uses the same type and key, so it is ignored and only this
                            // message appears.
                            Page.ClientScript.RegisterStartupScript(typeof(Page), "alert", strMessageType);
                        }
                    }
                    // JavaScriptStringEncode escapes quotes and similar characters so the ID
                    // cannot end the string literal early. After the alert, the browser reloads
                    // the edit page for the same ID.
                    string strMessagePass = "<script language=JavaScript>alert('Cập nhật thành công'); window.location = '../backend/ArticleEdit.aspx?ProductID=" + HttpUtility.JavaScriptStringEncode(_productID) + "';</script>";
                    Page.ClientScript.RegisterStartupScript(typeof(Page), "alert", strMessagePass);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Response.Redirect("AdminError.aspx");
            }
        }

        protected void btnRefresh_Click(object sender, EventArgs e)
        {
            try
            {
                // The controls are rebound from _dt, which Page_Load loaded fresh on this
                // postback, so any unsaved edits are discarded.
                _productID = hid_ArticleID.Value;

                // Lấy dữ liệu từ bảng ArticleType
                DataTable DtbProductType = _articleType.GetAllArticleTypeWithMenu();
                ddlArticleType.DataSource = DtbProductType;
                ddlArticleType.DataTextField = "ArticleTypeName";
                ddlArticleType.DataValueField = "ArticleTypeID";
                ddlArticleType.DataBind();
                ddlArticleType.SelectedValue = _dt.Rows[0]["ArticleTypeID"].ToString();

                // Load data vào textbox 
                txtProductID.Text = _productID;
                txtTitleName.Text = _dt.Rows[0]["Title"].ToString();
                txtDescription.Text = _dt.Rows[0]["Introduce"].ToString();
                ckeContent.Text = _dt.Rows[0]["Content"].ToString();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Response.Redirect("AdminError.aspx");
            }
        }
    }
}
