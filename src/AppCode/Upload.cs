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
                context.Response.StatusCode = 403;
                return;
            }

            string root = context.Server.MapPath(context.Request.ApplicationPath + "images/album/album-" + productID + "/photo/");
            for (int i = 0; i < context.Request.Files.Count; i++)
            {
                HttpPostedFile file = context.Request.Files[i];
                //Only pictures: jpg, gif, jpeg, png, bmp, tiff
                string ext = Path.GetExtension(file.FileName).ToLower().Trim();
                if (file.ContentLength > 0 && (ext == ".jpg" || ext == ".gif" || ext == ".jpeg" || ext == ".png" || ext == ".bmp" || ext == ".tiff"))
                {
                    //Chuyen sang dang Byte
                    string savedFileName = Path.Combine(root, Path.GetFileName(file.FileName));
                    file.SaveAs(savedFileName);

                    //After saving
                    ImageMedia img;
                    try
                    {
                        img = ImageMedia.Create(File.ReadAllBytes(savedFileName));
                    }
                    finally
                    {
                        //Delele file  nay, also when it is no picture
                        if (File.Exists(savedFileName)) File.Delete(savedFileName);
                    }

                    string file_extension = Path.GetExtension(file.FileName).ToLower().Trim();
                    Guid guit_photo = Guid.NewGuid();
                    string newFileName = productID + "-" + guit_photo.ToString() + file_extension;

                    //Cut newFileName to fit with varchar length
                    newFileName = (newFileName.Length > 70) ? newFileName.Substring(0, 70) : newFileName;

                    //Insert imagename to Image Table 
                    _imageAlbum.ImageInsert(productID, newFileName);

                    //Img512
                    string fileName512 = context.Request.PhysicalApplicationPath + "images/album/album-" + productID + "/photo/" + newFileName;

                    float aspectRatio512 = img.Width;
                    float aspectXRatio512 = img.Height;
                    int desiredSize512 = 600;
                    float ratio512 = (aspectXRatio512 < aspectRatio512) ? aspectXRatio512 : aspectRatio512;
                    float changeRatio512 = (ratio512 <= desiredSize512) ? 1 : (float)desiredSize512 / ratio512;
                    float testHrd512 = aspectRatio512 * changeRatio512;
                    float testVert512 = aspectXRatio512 * changeRatio512;

                    img.Resize((int)testHrd512, (int)testVert512);
                    File.WriteAllBytes(fileName512, img.ToByteArray());

                    //Img106
                    int desiredSector106 = 106;
                    float changeRatio106 = (aspectXRatio512 <= desiredSector106) ? 1 : (float)desiredSector106 / aspectXRatio512;
                    float testHrd106 = aspectRatio512 * changeRatio106;

                    string fileName106 = context.Request.PhysicalApplicationPath + "images/album/album-" + productID + "/photo/thumbnail/" + newFileName;

                    img.Resize((int)testHrd106, desiredSector106);
                    File.WriteAllBytes(fileName106, img.ToByteArray());
                }

            }

            context.Response.Write(" ");
        }


    }



}
