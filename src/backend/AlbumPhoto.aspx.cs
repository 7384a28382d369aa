/*
 * Manages the photos of one album for roles 1, 2, 5 and 7. Page_Load works out the album ID and
 * loads the album row, plus its title and images on first load. It then handles a posted photo
 * delete and wires up the upload control. Client script can call UploadComplete() to post back
 * through LinkButton1, whose handler reloads _dtImage.
 */
using System;
using System.Web;
using System.Web.UI;
using System.IO;
using System.Data;
using ralvenia.AppCode;

namespace ralvenia.backend
{
    public partial class AlbumPhoto : System.Web.UI.Page
    {
        Album _album = new Album();
        protected DataTable _dt;
        protected DataTable _dtImage;
        protected string _productID = "";
        ThumbnailClass _thumb = new ThumbnailClass();
        ImageAlbum _imageAlbum = new ImageAlbum();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["memberID"].ToString() != "" && "1,2,5,7,".IndexOf(Session["role"].ToString()+",")!=-1)
            {
                try
                {
                    // The ProductID query value is read first, and a posted hidProductID overrides
                    // it. When both are absent, the value kept in hid_AlbumID from an earlier
                    // request is used.
                    if (Request.QueryString["ProductID"] != null)
                    {
                        _productID = Request.QueryString["ProductID"].ToString();

                        hid_AlbumID.Value = _productID;
                    }

                    if (Request.Form["hidProductID"] != null)
                    {
                        _productID = Request.Form["hidProductID"].ToString();

                        hid_AlbumID.Value = _productID;
                    }
                    
                    if (_productID == "")
                    {
                        _productID = hid_AlbumID.Value;
                    }

                    // Runs on every request. An unknown album makes Rows[0] below fail, and the
                    // catch turns that into a redirect to AdminError.aspx.
                    _dt = _album.GetAlbumByIDAdmin(_productID);

                    if (!IsPostBack)
                    {
                        txtTitleName.Text = _dt.Rows[0]["Title"].ToString();
                        _dtImage = _imageAlbum.GetImageByProductID(_productID);
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                    Response.Redirect("AdminError.aspx");
                }

                if (Request.Form["hidImageIDDelete"] != null)
                {
                    try
                    {
                        string imageIDDelete = Request.Form["hidImageIDDelete"].ToString();
                        string imageNameDelete = Request.Form["hidImageNameDelete"].ToString();

                        string path = Request.PhysicalApplicationPath + "images/album/album-" + _productID + "/photo/" + imageNameDelete;
                        string thumbPath = Request.PhysicalApplicationPath + "images/album/album-" + _productID + "/photo/thumbnail/" + imageNameDelete;

                        // Files are removed only when the album's photo folder resolves inside
                        // images/album/ and the posted name has no directory part. For example,
                        // "../a.jpg" gives GetFileName "a.jpg", which differs, so no file is
                        // removed.
                        string albumRoot = Path.GetFullPath(Request.PhysicalApplicationPath + "images/album/");
                        string photoFolder = Path.GetFullPath(Request.PhysicalApplicationPath + "images/album/album-" + _productID + "/photo/");
                        bool inAlbumFolder = photoFolder.StartsWith(albumRoot, StringComparison.OrdinalIgnoreCase)
                            && imageNameDelete == Path.GetFileName(imageNameDelete);

                        // The database row is deleted even when the folder check fails.
                        bool checkDelete = _imageAlbum.ImageDelete(imageIDDelete);

                        if (checkDelete == true && inAlbumFolder)
                        {
                            // The thumbnail is deleted only when the main photo exists.
                            if (File.Exists(path))
                            {
                                File.Delete(path);
                                File.Delete(thumbPath);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.Message);
                        Response.Redirect("AdminError.aspx");
                    }
                    // Every delete ends with a GET of the same album page.
                    Response.Redirect("../backend/AlbumPhoto.aspx?ProductID=" + _productID);
                }

                // GetPostBackEventReference yields the script call that posts back as LinkButton1,
                // so calling UploadComplete() runs LinkButton1_Click on the server.
                string uploadCompleteScript = "function UploadComplete(){" + ClientScript.GetPostBackEventReference(LinkButton1, "") + "};";
                Page.ClientScript.RegisterClientScriptBlock(GetType(), "FileCompleteUpload", uploadCompleteScript, true);
                flashUpload.QueryParameters = "ProductID=" + _productID;
            }
            else
            {
                Response.Redirect("../module/Home.aspx");
            }

        }

        protected void LinkButton1_Click(object sender, EventArgs e)
        {
            // _productID has already been set from hid_AlbumID by Page_Load, which runs before
            // this click handler.
            _dtImage = _imageAlbum.GetImageByProductID(_productID);
        }
    }
}
