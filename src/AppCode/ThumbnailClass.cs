/*
 * Saves uploaded images under names built from text: filter strips Vietnamese diacritics, and
 * standardImageName turns punctuation into hyphens and lowercases. The two UploadImage overloads
 * and UploadAlbumTopicImage cut the name to 70 characters, decode the posted stream with
 * System.Drawing, scale it so its shorter side stays within a fixed size, and overwrite any file
 * already at the target path. UploadResizedImage instead resizes through ImageMedia, adds a tick
 * count to the name and deletes the image it replaces. Each method returns the stored file name.
 */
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
        /// <summary>
        /// Used only to create an album's folder tree before an album image is saved into it.
        /// </summary>
        Album _album = new Album();

        public ThumbnailClass()
        {
        }

        /// <summary>
        /// Optionally saves the original as FilePath + name + extension, and optionally a scaled
        /// copy under FilePath + "thumbnail/". Paths are joined by plain concatenation, so FilePath
        /// must end with a separator. The shorter side is scaled down to 250 when larger: 1200x800
        /// gives factor 250/800 = 0.3125 and a 375x250 thumbnail, while 200x300 keeps factor 1.
        /// </summary>
        public string UploadImage(FileUpload fileUpload, string FilePath, String seoId, String seoName, int size, bool saveSource, bool thumbnail)
        {
            // Chuẩn hóa tên theo seoId

            String imgId = standardImageName(filter(seoId));

            System.Drawing.Image fullimage = System.Drawing.Image.FromStream(fileUpload.PostedFile.InputStream);

            string fileExtension = System.IO.Path.GetExtension(fileUpload.FileName).ToLower().Trim();

            String filepath = "";


            // The same shortened name is used for the original and the thumbnail, so the two pair
            // up by file name.
            string shortImgId = imgId.Length > 70 ? imgId.Substring(0, 70) : imgId;
            filepath = FilePath + shortImgId + fileExtension;

            //Save to Source
            if (saveSource)
            {
                if (System.IO.File.Exists(filepath))
                    System.IO.File.Delete(filepath);
                fileUpload.SaveAs(filepath);
            }

            if (thumbnail)
            {
                //Phan de lay width va height
                float width = fullimage.PhysicalDimension.Width;
                float height = fullimage.PhysicalDimension.Height;

                int normalSize = 250;

                float sizemin = 0;
                if (height < width)
                {
                    sizemin = height;
                }
                else
                {
                    sizemin = width;
                }
                
                float factor = 0;

                if (sizemin <= normalSize)
                {
                    factor = 1;
                }
                else
                {
                    // normalSize is an int and sizemin a float, so this is float division giving a
                    // fraction below 1.
                    factor = normalSize / sizemin;
                }

                float imgWidth = width * factor;
                float imgHeight = height * factor;

                // GetThumbnailImage requires an abort callback; this one never aborts.
                System.Drawing.Image.GetThumbnailImageAbort abort = new System.Drawing.Image.GetThumbnailImageAbort(() => false);
                System.Drawing.Image thumbnailImage = fullimage.GetThumbnailImage((int)imgWidth, (int)imgHeight, abort, IntPtr.Zero);
                string thumbFolder = FilePath + "thumbnail/";

                filepath = thumbFolder + shortImgId + fileExtension;
                if (System.IO.File.Exists(filepath))
                    System.IO.File.Delete(filepath);
                thumbnailImage.Save(filepath);
                thumbnailImage.Dispose();
            }
            fullimage.Dispose();

            return shortImgId + fileExtension;
        }

        /// <summary>
        /// Creates the album's folders, then saves only a copy whose shorter side is at most 150,
        /// directly in FilePath + "album-" + productID + "/"; a 1200x800 image becomes 225x150.
        /// CreateAlbumFolder uses Path.Combine while this method concatenates, so FilePath must end
        /// with a separator for both to mean the same folder.
        /// </summary>
        public string UploadAlbumTopicImage(FileUpload fileUpload, string FilePath, String seoId, String seoName, string productID)
        {
            _album.CreateAlbumFolder(productID, FilePath);

            string imgId = standardImageName(filter(seoId));

            System.Drawing.Image fullimage = System.Drawing.Image.FromStream(fileUpload.PostedFile.InputStream);

            string fileExtension = System.IO.Path.GetExtension(fileUpload.FileName).ToLower().Trim();

            string shortImgId = imgId.Length > 70 ? imgId.Substring(0, 70) : imgId;

            //Phan de lay width va height
            float width = fullimage.PhysicalDimension.Width;
            float height = fullimage.PhysicalDimension.Height;

            int normalSize = 150;

            float sizemin = 0;
            
            if (height < width)
            {
                sizemin = height;
            }
            else
            {
                sizemin = width;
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

            float imgWidth = width * factor;
            float imgHeight = height * factor;

            System.Drawing.Image.GetThumbnailImageAbort abort = new System.Drawing.Image.GetThumbnailImageAbort(() => false);
            System.Drawing.Image thumbnailImage = fullimage.GetThumbnailImage((int)imgWidth, (int)imgHeight, abort, IntPtr.Zero);

            string pathAlbum = FilePath + "album-" + productID + "/";
            string filepath = pathAlbum + shortImgId + fileExtension;

            if (System.IO.File.Exists(filepath))
                System.IO.File.Delete(filepath);
            thumbnailImage.Save(filepath);
            thumbnailImage.Dispose();
            fullimage.Dispose();

            return shortImgId + fileExtension;
        }

        /// <summary>
        /// Like UploadAlbumTopicImage but saves the 150-pixel copy straight into FilePath, creating
        /// no folders and keeping no original.
        /// </summary>
        public string UploadImage(FileUpload fileUpload, string FilePath, String seoId, String seoName, string productID)
        {
            // Chuẩn hóa tên theo seoId

            String imgId = standardImageName(filter(seoId));

            System.Drawing.Image fullimage = System.Drawing.Image.FromStream(fileUpload.PostedFile.InputStream);

            string fileExtension = System.IO.Path.GetExtension(fileUpload.FileName).ToLower().Trim();

            string filepath = "";

            string shortImgId = imgId.Length > 70 ? imgId.Substring(0, 70) : imgId;

            //Phan de lay width va height
            float width = fullimage.PhysicalDimension.Width;
            float height = fullimage.PhysicalDimension.Height;

            int normalSize = 150;

            float sizemin = 0;
            if (height < width)
            {
                sizemin = height;
            }
            else
            {
                sizemin = width;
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

            float imgWidth = width * factor;
            float imgHeight = height * factor;

            System.Drawing.Image.GetThumbnailImageAbort abort = new System.Drawing.Image.GetThumbnailImageAbort(() => false);
            System.Drawing.Image thumbnailImage = fullimage.GetThumbnailImage((int)imgWidth, (int)imgHeight, abort, IntPtr.Zero);
            

            filepath = FilePath + shortImgId + fileExtension;
            if (System.IO.File.Exists(filepath))
                System.IO.File.Delete(filepath);
            thumbnailImage.Save(filepath);
            thumbnailImage.Dispose();
            fullimage.Dispose();
            return shortImgId + fileExtension;
        }

        /// <summary>
        /// Replaces spaces and the listed punctuation with hyphens, drops curly double quotes,
        /// turns underscores into hyphens and lowercases; "My Pic_1.v2" becomes "my-pic-1-v2".
        /// Accented letters are left alone, so callers run filter first.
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
        /// Row 0 lists plain letters, and each later row i holds the accented forms that filter
        /// maps to row 0's character at index i - 1. Row 1 maps to 'a', row 2 to 'A', and rows 11
        /// and 12 map đ and Đ to 'd' and 'D', so row order must stay aligned with row 0.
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

        /// <summary>
        /// Replaces each character in rows 1 onward with its plain letter, one Replace call per
        /// character; "Đà Lạt" becomes "Da Lat". All other characters pass through unchanged.
        /// </summary>
        public static string filter(string str)
        {   
            for (int i = 1; i < VietNamChar.Length; i++)   
            {     
                for (int j = 0; j < VietNamChar[i].Length; j++)         
                str = str.Replace(VietNamChar[i][j], VietNamChar[0][i - 1]);   
            }   
            return str;  
        }
        /// <summary>
        /// Returns the new file name, or "" when the extension is not a listed image type or any
        /// step throws. The name is the filtered, hyphenated imageName plus "-", DateTime.Now.Ticks
        /// and the extension, so each upload gets a fresh name. Resize receives imageWidth then
        /// imageHeight, while this signature lists height first.
        /// </summary>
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
                productImagePath = imageName + "-" + DateTime.Now.Ticks + extension;

                // The comparison works for ".JPG" too, because the extension was lowercased above.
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
                return "";
            }

            return productImagePath;

        }

    }
}
