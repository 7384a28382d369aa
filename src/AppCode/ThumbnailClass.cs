using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Drawing.Imaging;

namespace ralvenia.AppCode
{
    public class ThumbnailClass
    {
        Album _album = new Album();

        public ThumbnailClass()
        {
        }

        public string UploadImage(FileUpload fileUpload, string FilePath, String seoId, String seoName, int size, bool saveSource, bool thumbnail)
        {
            // Chuẩn hóa tên theo seoName va seoId

            String imgFileName = seoName;

            // The name is cleaned the same way as the id, but only the id is used in the file
            // names below.
            imgFileName = standardImageName(filter(imgFileName));

            String imgId = seoId;

            // Accents are folded by filter before standardImageName runs, so "Bé Ân" becomes
            // "be-an".
            imgId = standardImageName(filter(imgId));

            System.Drawing.Image fullimage = System.Drawing.Image.FromStream(fileUpload.PostedFile.InputStream);

            string fileExtension = System.IO.Path.GetExtension(fileUpload.FileName).ToLower().Trim();

            String filepath = "";


            string imgIdtmp1 = imgId;
            // Ids are cut to 70 characters; two ids sharing the same first 70 characters map to
            // the same file and overwrite each other.
            imgIdtmp1 = imgIdtmp1.Length > 70 ? imgIdtmp1.Substring(0, 70) : imgIdtmp1;
            filepath = FilePath + imgIdtmp1 + fileExtension;

            //Save to Source
            if (saveSource)
            {
                // An existing file with the same name is deleted first, so a new upload replaces
                // the old picture.
                if (System.IO.File.Exists(filepath))
                    System.IO.File.Delete(filepath);
                fileUpload.SaveAs(filepath);
            }

            // The thumbnail goes to a "thumbnail/" subfolder under FilePath under the same name as
            // the source file, so the folder must already exist.
            if (thumbnail)
            {
                //Phan de lay width va height
                float TW_width = fullimage.PhysicalDimension.Width;
                float TW_height = fullimage.PhysicalDimension.Height;

                int normalSize = 250;

                float sizemin = 0;
                // The shorter side decides the scale, so the thumbnail's shorter side becomes
                // normalSize and the aspect ratio is kept.
                if (TW_height < TW_width)
                {
                    sizemin = TW_height;
                }
                else
                {
                    sizemin = TW_width;
                }
                
                float factor = 0;

                // Images whose shorter side is already at most normalSize are not enlarged; they
                // keep their own size.
                if (sizemin <= normalSize)
                {
                    factor = 1;
                }
                else
                {
                    // The division is done in float because sizemin is a float; a 1000x500 image
                    // gives 250/500 = 0.5, so the thumbnail is 500x250.
                    factor = normalSize / sizemin;
                }

                float imgWidth = TW_width * factor;
                float imgHeight = TW_height * factor;

                System.Drawing.Image.GetThumbnailImageAbort dummyAb = new System.Drawing.Image.GetThumbnailImageAbort(() => false);
                // The abort callback is required by GetThumbnailImage; returning false never stops
                // it.
                System.Drawing.Image thumbnail1 = fullimage.GetThumbnailImage((int)imgWidth, (int)imgHeight, dummyAb, IntPtr.Zero);
                string thumbFolder = FilePath + "thumbnail/";

                string imgIdtmp2 = imgId;

                imgIdtmp2 = imgIdtmp2.Length > 70 ? imgIdtmp2.Substring(0, 70) : imgIdtmp2;

                filepath = thumbFolder + imgIdtmp2 + fileExtension;
                if (System.IO.File.Exists(filepath))
                    System.IO.File.Delete(filepath);
                thumbnail1.Save(filepath);
                thumbnail1.Dispose();
            }
            fullimage.Dispose();

            // Only the file name and extension are returned, without the folder, so callers store
            // a name relative to FilePath.
            return imgIdtmp1 + fileExtension;
        }

        /// <summary>
        /// Makes the album folder first, so the save below has somewhere to write; album thumbnails
        /// are scaled to a 150 pixel shorter side.
        /// </summary>
        public string UploadAlbumTopicImage(FileUpload fileUpload, string FilePath, String seoId, String seoName, string productID)
        {
            _album.CreateAlbumFolder(productID, FilePath);


            string imgFileName = seoName;

            imgFileName = standardImageName(filter(imgFileName));

            string imgId = seoId;

            imgId = standardImageName(filter(imgId));

            System.Drawing.Image fullimage = System.Drawing.Image.FromStream(fileUpload.PostedFile.InputStream);

            string fileExtension = System.IO.Path.GetExtension(fileUpload.FileName).ToLower().Trim();

            string imgIdtmp = imgId;
            imgIdtmp = imgIdtmp.Length > 70 ? imgIdtmp.Substring(0, 70) : imgIdtmp;

            //Phan de lay width va height
            float TW_width = fullimage.PhysicalDimension.Width;
            float TW_height = fullimage.PhysicalDimension.Height;

            int normalSize = 150;

            float sizemin = 0;
            
            if (TW_height < TW_width)
            {
                sizemin = TW_height;
            }
            else
            {
                sizemin = TW_width;
            }
            
            float factor = 0;

            if (sizemin <= normalSize)
            {
                factor = 1;
            }
            else
            {
                factor = normalSize / sizemin;
            }

            float imgWidth = TW_width * factor;
            float imgHeight = TW_height * factor;

            System.Drawing.Image.GetThumbnailImageAbort dummyAb = new System.Drawing.Image.GetThumbnailImageAbort(() => false);
            System.Drawing.Image thumbnail1 = fullimage.GetThumbnailImage((int)imgWidth, (int)imgHeight, dummyAb, IntPtr.Zero);

            // The path is built by hand and must match the "album-" + productID name used in
            // CreateAlbumFolder.
            string pathAlbum = FilePath + "album-" + productID + "/";
            string filepath = pathAlbum + imgIdtmp + fileExtension;

            if (System.IO.File.Exists(filepath))
                System.IO.File.Delete(filepath);
            thumbnail1.Save(filepath);
            thumbnail1.Dispose();
            fullimage.Dispose();

            return imgIdtmp + fileExtension;
        }

        /// <summary>
        /// Writes only the 150 pixel scaled copy, straight into FilePath; the full-size picture is
        /// not saved.
        /// </summary>
        public string UploadImage(FileUpload fileUpload, string FilePath, String seoId, String seoName, string productID)
        {
            // Chuẩn hóa tên theo seoName va seoId

            String imgFileName = seoName;

            imgFileName = standardImageName(filter(imgFileName));


            String imgId = seoId;

            imgId = standardImageName(filter(imgId));

            System.Drawing.Image fullimage = System.Drawing.Image.FromStream(fileUpload.PostedFile.InputStream);

            string fileExtension = System.IO.Path.GetExtension(fileUpload.FileName).ToLower().Trim();

            string filepath = "";

            string imgIdtmp1 = imgId;

            imgIdtmp1 = imgIdtmp1.Length > 70 ? imgIdtmp1.Substring(0, 70) : imgIdtmp1;

            //Phan de lay width va height
            float TW_width = fullimage.PhysicalDimension.Width;
            float TW_height = fullimage.PhysicalDimension.Height;

            int normalSize = 150;

            float sizemin = 0;
            if (TW_height < TW_width)
            {
                sizemin = TW_height;
            }
            else
            {
                sizemin = TW_width;
            }
            
            float factor = 0;

            if (sizemin <= normalSize)
            {
                factor = 1;
            }
            else
            {
                factor = normalSize / sizemin;
            }

            float imgWidth = TW_width * factor;
            float imgHeight = TW_height * factor;

            System.Drawing.Image.GetThumbnailImageAbort dummyAb = new System.Drawing.Image.GetThumbnailImageAbort(() => false);
            System.Drawing.Image thumbnail1 = fullimage.GetThumbnailImage((int)imgWidth, (int)imgHeight, dummyAb, IntPtr.Zero);
            

            filepath = FilePath + imgIdtmp1 + fileExtension;
            if (System.IO.File.Exists(filepath))
                System.IO.File.Delete(filepath);
            thumbnail1.Save(filepath);
            thumbnail1.Dispose();
            fullimage.Dispose();
            return imgIdtmp1 + fileExtension;
        }

        /// <summary>
        /// Turns spaces, dots, slashes and other punctuation into '-', drops curly quotes and
        /// lowercases, so "Lớp A.1" (after filter) becomes "lop-a-1".
        /// </summary>
        public static string standardImageName(String name)
        {
            return name.Replace(' ', '-').Replace('.', '-').Replace('/', '-').Replace('+', '-').Replace('*', '-').Replace('?', '-').Replace('!', '-')
                       .Replace('@', '-').Replace('~', '-').Replace('#', '-').Replace('$', '-').Replace('%', '-').Replace('^', '-')
                       .Replace('(', '-').Replace(')', '-').Replace('=', '-').Replace('|', '-').Replace('{', '-').Replace('}', '-')
                       .Replace(':', '-').Replace('"', '-').Replace(';', '-').Replace('<', '-').Replace('>', '-').Replace("'", "-")
                       .Replace("]", "-").Replace("[", "-").Replace("\\", "-").Replace(",", "-").Replace("“", "").Replace("”", "").Replace("_", "-").ToLower();

        }

        /// <summary>
        /// Row 0 holds the plain letters; row i (from 1) is folded to character i-1 of row 0, so
        /// the order of rows must match the order of those letters.
        /// </summary>
        private static readonly string[] VietNamChar = new string[]{   

                "aAeEoOuUiIdDyY",  

                "áàạảãâấầậẩẫăắằặẳẵ",   

                "ÁÀẠẢÃÂẤẦẬẨẪĂẮẰẶẲẴ",   

                "éèẹẻẽêếềệểễ",   

                "ÉÈẸẺẼÊẾỀỆỂỄ",   

                "óòọỏõôốồộổỗơớờợởỡ",   

                "ÓÒỌỎÕÔỐỒỘỔỖƠỚỜỢỞỠ",   

                "úùụủũưứừựửữ",   

                "ÚÙỤỦŨƯỨỪỰỬỮ",   

                "íìịỉĩ",   

                "ÍÌỊỈĨ",   

                "đ",   

                "Đ",   

                "ýỳỵỷỹ",   

                "ÝỲỴỶỸ"};

        public static string filter(string str)
        {   
            // Starts at 1 because row 0 is the target letters, not a source row.
            for (int i = 1; i < VietNamChar.Length; i++)   
            {     
                for (int j = 0; j < VietNamChar[i].Length; j++)         
                str = str.Replace(VietNamChar[i][j], VietNamChar[0][i - 1]);   
            }   
            return str;  
        }
        public string UploadResizedImage(FileUpload fileUp, string fullImagePath, string imageName, int imageHeight, int imageWidth, string oldImage)
        {
            string extension = "";
            string productImagePath = "";
            try
            {
                imageName = filter(imageName);
                imageName = standardImageName(imageName);
                //Lọc kí tự đặc biệt trong imagename để hình upload lên không bị đè           
                extension = System.IO.Path.GetExtension(fileUp.FileName).ToLower().Trim();
                // The time ticks are added so that each upload gets a new file name and does not
                // overwrite another with the same imageName.
                productImagePath = imageName + "-" + DateTime.Now.Ticks + extension;

                // Only these extensions are resized and saved; any other gives back "", which
                // callers treat as a failed upload.
                if (extension == ".jpg" || extension == ".gif" || extension == ".jpeg" || extension == ".png" || extension == ".bmp" || extension == ".tiff")
                {
                    byte[] buffer = ImageMedia.Create(fileUp.FileBytes).Resize(imageWidth, imageHeight).ToByteArray();
                    System.IO.FileStream fileStream = System.IO.File.Create(fullImagePath + productImagePath);
                    fileStream.Write(buffer, 0, buffer.Length);
                    fileStream.Close();

                    //Delete Old Image here
                    if (oldImage != productImagePath && oldImage != "")
                    {
                        string oldImageFullPath = fullImagePath + oldImage;
                        if (System.IO.File.Exists(oldImageFullPath))
                        {
                            System.IO.File.Delete(oldImageFullPath);
                        }
                    }
                    //End delete
                }
                else
                {
                    return "";
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.Write(ex.Message);
                // Any failure is only written to the debug output and reported as "", the same
                // value as an unsupported extension.
                return "";
            }

            return productImagePath;

        }

    }
}
