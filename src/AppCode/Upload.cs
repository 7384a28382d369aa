/*
 * HTTP handler that accepts photos posted for one product and checks the product ID and the
 * session role. For each accepted image it writes a main copy and a thumbnail into the product's
 * album folders under a fresh unique name. The upload is first saved under its own name, read into
 * an ImageMedia object, and then deleted. An Image row with the new name is inserted through
 * ImageAlbum before either resized file is written.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.Configuration;
using System.IO;

namespace ralvenia.AppCode
{
    /// <summary>
    /// Summary description for Upload
    /// </summary>
    public class Upload : IHttpHandler, IRequiresSessionState
    {
        Album _album = new Album();
        ThumbnailClass _thumb = new ThumbnailClass();
        ImageAlbum _imageAlbum = new ImageAlbum();

        /// <summary>
        /// True lets ASP.NET reuse one instance, so the three fields above are shared by every
        /// request that instance serves.
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return true;
            }
        }

        public void ProcessRequest(HttpContext context)
        {
            string productID = "";
            if (!string.IsNullOrEmpty(context.Request.QueryString["ProductID"])) { productID = context.Request.QueryString["ProductID"]; }

            //ProductID is part of a single folder name: album-{ProductID}
            if (productID.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                context.Response.StatusCode = 400;
                return;
            }

            //Only the administrators of content upload photos (the pages gated "1,2,5,7,")
            if (context.Session["memberID"].ToString() == "" || "1,2,5,7,".IndexOf(context.Session["role"].ToString() + ",") == -1)
            {
                // Reached when memberID is empty or when the role plus a trailing comma is missing
                // from the list. Role "5" becomes "5," and passes; role "3" fails.
                context.Response.StatusCode = 403;
                return;
            }

            // Files go under album-{ProductID}/photo/ below the application root. The folder is
            // not created here, so it must already exist.
            string root = context.Server.MapPath(context.Request.ApplicationPath + "images/album/album-" + productID + "/photo/");
            for (int i = 0; i < context.Request.Files.Count; i++)
            {
                HttpPostedFile file = context.Request.Files[i];
                //Only pictures: jpg, gif, jpeg, png, bmp, tiff
                string ext = Path.GetExtension(file.FileName).ToLower().Trim();
                // Empty uploads and other extensions are skipped without a message. The extension
                // is lowercased first, so "PHOTO.JPG" is accepted.
                if (file.ContentLength > 0 && (ext == ".jpg" || ext == ".gif" || ext == ".jpeg" || ext == ".png" || ext == ".bmp" || ext == ".tiff"))
                {
                    //Chuyen sang dang Byte
                    string savedFileName = Path.Combine(root, Path.GetFileName(file.FileName));
                    file.SaveAs(savedFileName);

                    //After saving
                    ImageMedia img;
                    try
                    {
                        // The finally block removes the saved upload even when Create throws. In
                        // that case the exception still ends the request.
                        img = ImageMedia.Create(File.ReadAllBytes(savedFileName));
                    }
                    finally
                    {
                        //Delele file  nay, also when it is no picture
                        if (File.Exists(savedFileName)) File.Delete(savedFileName);
                    }

                    // The 36-character Guid keeps names unique; product "12" with ".jpg" gives 43
                    // characters. Beyond 70 characters the tail is cut off, extension included.
                    string newFileName = productID + "-" + Guid.NewGuid().ToString() + ext;

                    //Cut newFileName to fit with varchar length
                    newFileName = (newFileName.Length > 70) ? newFileName.Substring(0, 70) : newFileName;

                    //Insert imagename to Image Table 
                    _imageAlbum.ImageInsert(productID, newFileName);

                    //Img512
                    string fileName512 = context.Request.PhysicalApplicationPath + "images/album/album-" + productID + "/photo/" + newFileName;

                    float width = img.Width;
                    float height = img.Height;
                    int desiredSize512 = 600;
                    float shorterSide = (height < width) ? height : width;
                    // The shorter side is reduced to 600 and never enlarged. For example, 1200x800
                    // has shorter side 800, so the factor is 0.75 and the result is 900x600;
                    // 500x300 keeps factor 1.
                    float factor512 = (shorterSide <= desiredSize512) ? 1 : desiredSize512 / shorterSide;
                    float width512 = width * factor512;
                    float height512 = height * factor512;

                    img.Resize((int)width512, (int)height512);
                    File.WriteAllBytes(fileName512, img.ToByteArray());

                    //Img106
                    int height106 = 106;
                    // The thumbnail height is fixed at 106, and the width is scaled from the
                    // original height: 1200x800 gives factor 0.1325 and width 159. For heights of
                    // 106 or less the factor is 1, so the original width is kept while the height
                    // is still set to 106.
                    float factor106 = (height <= height106) ? 1 : height106 / height;
                    float width106 = width * factor106;

                    string fileName106 = context.Request.PhysicalApplicationPath + "images/album/album-" + productID + "/photo/thumbnail/" + newFileName;

                    img.Resize((int)width106, height106);
                    File.WriteAllBytes(fileName106, img.ToByteArray());
                }

            }

            // A single space is written as the response body.
            context.Response.Write(" ");
        }


    }



}
