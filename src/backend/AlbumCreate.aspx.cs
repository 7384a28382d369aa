/*
 * Creates a photo album for a member whose session role is allowed. The button handler inserts the
 * album record, makes its folder under images/album, uploads the chosen cover image through
 * ThumbnailClass and stores the returned thumbnail name on the album. UploadImage checks size and
 * extension first and returns "nothing" when no image is saved, and that value is still written as
 * the thumbnail. Any exception in the handler sends the user to AdminError.aspx.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using System.Drawing.Imaging;

using ralvenia.AppCode;
using System.Linq;

namespace ralvenia.backend
{
public class AlbumCreate : System.Web.UI.Page
{
    protected HtmlForm form1;
    protected TextBox txtTitleName;
    protected FileUpload fulPhoto;
    protected TextBox txtDescription;
    protected System.Web.UI.WebControls.Button btnAlbumCreate;
    protected System.Web.UI.WebControls.Label lblNotice;

    // All Class
    private Album _album = new Album();

	protected void Page_Load(object sender, System.EventArgs e)
	{
        // The role passes when "role," appears in the list: role "5" finds "5," and stays on the
        // page, while role "3" is sent to Home.aspx.
        if (Session["memberID"].ToString() != "" && "1,2,5,7,".IndexOf(Session["role"].ToString() + ",") != -1)
        {
        }

        else
        {
            Response.Redirect("../module/Home.aspx");
        }
	}

	protected void btnAlbumCreate_Click(object sender, System.EventArgs e)
	{
        try
        {
            string path = Request.PhysicalApplicationPath + "images/album";
            
            int _albumID = _album.AlbumCreateBySP("2",Session["memberID"].ToString(), txtTitleName.Text.Trim(), txtDescription.Text.Trim(), "0", "1",Session["username"].ToString(), "");
            // -99 is the value treated as a failed insert; in that case no folder, upload or
            // notice happens.
            if (_albumID != -99)
            {
                // The folder is made before the upload, and the upload saves into a path built
                // from the same album ID.
                _album.CreateAlbumFolder(_albumID.ToString(), path);
                string thum = UploadImage(_albumID.ToString());
                _album.UpdateAlbumThumbnail(thum.Trim(), _albumID.ToString());
                txtTitleName.Text = "";
                txtDescription.Text = "";
                lblNotice.Text = "Tạo Album thành công";
            }
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex.Message);
            Response.Redirect("AdminError.aspx");
        }
	}

    private string UploadImage(string productID)
    {

       if (!string.IsNullOrEmpty(fulPhoto.FileName))
        {
            // Size is compared in whole kilobytes: 6,291,456 bytes gives 6144 and is accepted,
            // while 6,292,480 bytes gives 6145 and is rejected with a browser alert.
            if (fulPhoto.FileBytes.Count() / 1024 > 6144)
            {
                String scriptString = "<script language=JavaScript>alert('Dung lượng hình ảnh phải dưới 6mb')</script>";
                Type cstype = typeof(Page);
                ClientScriptManager csMan = Page.ClientScript;
                csMan.RegisterStartupScript(cstype, "alert", scriptString);
                return "nothing";
            }

            string[] strFile = fulPhoto.FileName.Split('.');
            // Only the text after the last dot counts, lowercased, so "Trip.Photo.JPG" yields
            // "jpg".
            string img_extension = strFile[strFile.Length - 1].Trim().ToLower();
            if (img_extension == "jpg" || img_extension == "gif" || img_extension == "jpeg" || img_extension == "png" || img_extension == "bmp" || img_extension == "tiff")
            {
                string savePath = Request.PhysicalApplicationPath + "images/album/";
                // The title plus the current tick count keeps stored names distinct when several
                // uploads share one title.
                string fileTitle = txtTitleName.Text + "-" + DateTime.Now.Ticks;
                string filename = txtTitleName.Text + "-" + DateTime.Now.Ticks;

                ThumbnailClass _thumbnailClass = new ThumbnailClass();
                string album_Thumbnail = _thumbnailClass.UploadAlbumTopicImage(fulPhoto, savePath, fileTitle, filename, productID);

                //==== Return value for database ======

                return album_Thumbnail;

            }
            else
            {
                String scriptString = "<script language=JavaScript>alert('Chỉ hỗ trợ những file: jpg, jpeg, gif, png, bmp, tiff')</script>";
                Type cstype = typeof(Page);
                ClientScriptManager csMan = Page.ClientScript;
                csMan.RegisterStartupScript(cstype, "alert", scriptString);
            }


        }

        return "nothing";
    }
}
}
