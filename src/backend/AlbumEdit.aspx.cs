/*
 * Admin page that edits an album's title, description and cover photo. Page_Load admits only
 * sessions whose role appears in "1,2,5,7,", works out the album id, and reloads the album row
 * into _dt on every request. It fills the form only on the first load and keeps the original text
 * in hidden fields for the refresh button. The edit handler saves the text through
 * Album.AlbumUpdate. When a file is chosen, it checks that the old photo path stays under the
 * album folder, replaces the image through ThumbnailClass, records the new file name, and ends by
 * registering a script that alerts and reloads this album.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using ralvenia.AppCode;

namespace ralvenia.backend
{
    public partial class AlbumEdit : System.Web.UI.Page
    {
        Album _album = new Album();
        Product _product = new Product();
        Member _mem = new Member();
        protected string _productID = "";
        /// <summary>
        /// Album row loaded in Page_Load; the edit handler reads its AlbumPhoto to find the file to
        /// replace.
        /// </summary>
        protected DataTable _dt;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Looks for the role plus a comma in the list: role "5" finds "5," and passes, while
            // role "3" does not.
            if (Session["memberID"].ToString() != "" && "1,2,5,7,".IndexOf(Session["role"].ToString() + ",") != -1)
            {
                try
                {
                    if (Request.QueryString["ProductID"] != null)
                    {
                        _productID = Request.QueryString["ProductID"].ToString();
                        hid_AlbumID.Value = _productID;
                    }

                    // A posted hidProductID overrides the query string; when neither is present,
                    // the id kept in hid_AlbumID across postbacks is used.
                    if (Request.Form["hidProductID"] != null)
                    {
                        _productID = Request.Form["hidProductID"].ToString();
                        hid_AlbumID.Value = _productID;
                    }

                    if (_productID == "")
                    {
                        _productID = hid_AlbumID.Value;
                    }
                    // Loaded on every request, postbacks included, because click handlers run
                    // after Page_Load and depend on _dt.
                    _dt = _album.GetAlbumByIDAdmin(_productID);

                    // Fields are filled only on the first load, so text typed before a postback is
                    // not overwritten.
                    if (!IsPostBack)
                    {
                        txtTitleName.Text = _dt.Rows[0]["Title"].ToString();
                        txtDescription.Text = _dt.Rows[0]["Introduce"].ToString();
                        imgAlbum.ImageUrl = "../images/album/album-" + _productID + "/" + _dt.Rows[0]["AlbumPhoto"].ToString();
                        hid_TitleName.Value = _dt.Rows[0]["Title"].ToString();
                        hid_Description.Value = _dt.Rows[0]["Introduce"].ToString();
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                    // Any failure, including an id with no album row where Rows[0] throws, sends
                    // the user to AdminError.aspx.
                    Response.Redirect("AdminError.aspx");
                }
            }
            else
            {
                Response.Redirect("../module/Home.aspx");
            }
        }
        protected void btnAlbumEdit_Click(object sender, EventArgs e)
        {
            try
            {
                _productID = hid_AlbumID.Value;
                bool returnKQ;
                if (!string.IsNullOrEmpty(fulPhoto.FileName))
                {
                    // Cap nhat album
                    returnKQ = _album.AlbumUpdate(_productID, txtTitleName.Text.Trim(), txtDescription.Text.Trim(), Session["username"].ToString());

                    // Xoa anh xa
                    string _albumRoot = Request.PhysicalApplicationPath + "images/album/";
                    string _folder = _albumRoot + "album-" + _productID + "/";
                    string _filePathSource = _folder + _dt.Rows[0]["AlbumPhoto"].ToString();

                    // Both paths are resolved before comparing, so an album id or stored file name
                    // that resolves outside the album folders is refused before any file is
                    // deleted or uploaded; the text update above has already run.
                    if (!IsInsideFolder(_albumRoot, _folder) || !IsInsideFolder(_folder, _filePathSource))
                    {
                        Response.Redirect("AdminError.aspx");
                        return;
                    }

                    // Kiem tra dinh dang file upload
                    string[] _arrFileRequestSource = fulPhoto.FileName.Split('.');
                    // The extension is the text after the last dot, trimmed and lowercased:
                    // "Cover.JPG" gives "jpg", while a name with no dot yields the whole name and
                    // is rejected.
                    string _strFileExtension = _arrFileRequestSource[(_arrFileRequestSource.Length - 1)].Trim().ToLower();
                    if (_strFileExtension == "jpg" || _strFileExtension == "gif" || _strFileExtension == "jpeg" || _strFileExtension == "png" || _strFileExtension == "bmp" || _strFileExtension == "tiff")
                    {
                        if (System.IO.File.Exists(_filePathSource))
                        {
                            System.IO.File.Delete(_filePathSource);
                        }
                        // taom name theo kiểu: "Dat-Sync-413235343". Name theo cach dat nay de phuc vu cho viec chnhs sua (hay bi loi)
                        string _titleOnly = txtTitleName.Text + "-" + DateTime.Now.Ticks;

                        string _fileNameReal = txtTitleName.Text + "-" + DateTime.Now.Ticks;

                        ThumbnailClass _tnc = new ThumbnailClass();
                        // UploadImage returns the name of the file it created, which is stored as
                        // the album thumbnail and shown at once.
                        string _fileNameSourceCreated = _tnc.UploadImage(fulPhoto, _folder, _titleOnly, _fileNameReal, _productID);
                        _album.UpdateAlbumThumbnail(_fileNameSourceCreated, _productID);
                        // hien thi len hình anh
                        imgAlbum.ImageUrl = "../images/album/album-" + _productID + "/" + _fileNameSourceCreated;
                    }
                    else
                    {
                        string _javaScriptSource = "<script language=JavaScript>alert('Chỉ hỗ trợ những file: jpg, jpeg, gif, png, bmp, tiff')</script>";
                        // This alert and the success script below share the same type and key, and
                        // ClientScriptManager keeps only the first registration, so after a
                        // rejected file only this message is sent.
                        Page.ClientScript.RegisterStartupScript(typeof(Page), "alert", _javaScriptSource);
                    }
                }
                else
                {
                    // Cap nhat album
                    returnKQ = _album.AlbumUpdate(_productID, txtTitleName.Text.Trim(), txtDescription.Text.Trim(), Session["username"].ToString());
                }

                // JavaScriptStringEncode keeps quotes or backslashes in the id from ending the
                // script's string literal.
                string _javaScript = "<script language=JavaScript>alert('Cập nhật thành công'); window.location = '../backend/AlbumEdit.aspx?ProductID=" + HttpUtility.JavaScriptStringEncode(_productID) + "';</script>";
                Page.ClientScript.RegisterStartupScript(typeof(Page), "alert", _javaScript);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Response.Redirect("AdminError.aspx");
            }
        }
        protected void btnAlbumRefresh_Click(object sender, EventArgs e)
        {
            // Restores the text captured in hidden fields on the first load, without going back to
            // the database.
            txtTitleName.Text = hid_TitleName.Value;
            txtDescription.Text = hid_Description.Value;
        }

        private static bool IsInsideFolder(string folder, string path)
        {
            string _basePath = System.IO.Path.GetFullPath(folder);
            // GetFullPath has already resolved segments such as ".."; the trailing separator stops
            // a sibling like "album-10" from matching a base of "album-1".
            if (!_basePath.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
            {
                _basePath += System.IO.Path.DirectorySeparatorChar;
            }
            string _fullPath = System.IO.Path.GetFullPath(path);
            // Case-insensitive prefix match; the length test rejects a path equal to the folder
            // itself, which is what an empty AlbumPhoto produces.
            return _fullPath.StartsWith(_basePath, StringComparison.OrdinalIgnoreCase) && _fullPath.Length > _basePath.Length;
        }

    }
}
