/*
 * Admin page that lists albums and handles two actions posted back to it: changing a product's
 * visibility, and deleting an album product together with its image folders on disk. Page_Load
 * checks the session role, applies any posted action, then loads the album table into _dt for the
 * markup to render. ddlAmountRecord_SelectedIndexChanged reloads the same table with the chosen
 * row limit. Both paths query through the shared _album instance, and the dropdown's selected
 * value is the only filter they pass.
 */
using System;
using System.Data;
using System.IO;
using System.Threading;

using ralvenia.AppCode;

namespace ralvenia.backend
{
    public class AlbumList : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm formddl;
        protected System.Web.UI.WebControls.DropDownList ddlAmountRecord;
        protected System.Web.UI.WebControls.Label Label20;
        protected System.Web.UI.WebControls.Label Label21;
        protected System.Web.UI.WebControls.Label Label23;
        protected System.Web.UI.WebControls.Label Label5;
        protected System.Web.UI.WebControls.Label Label6;
        protected System.Web.UI.WebControls.Label Label90;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.Label Label27;
        protected System.Web.UI.WebControls.Label Label3;
        protected System.Web.UI.WebControls.Label Label91;
        protected System.Web.UI.WebControls.Label Label22;
        protected System.Web.UI.WebControls.Label Label25;
        protected System.Web.UI.WebControls.Label Label24;
        protected System.Web.UI.WebControls.Label Label55;
        protected System.Web.UI.WebControls.Label Label26;

        private Album _album = new Album();
        private Product _product = new Product();
        private Member _mem = new Member();
        protected General _general = new General();
        protected DataTable _dt;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Only a logged-in member whose role is in the comma list gets through. Appending a
            // comma to the role matches whole entries, so role "5" finds "5," while role "57"
            // finds no "57," and is sent to the home page.
            if (Session["memberID"].ToString() != "" && "1,2,5,7,".IndexOf(Session["role"].ToString() + ",") != -1)
            {
                try
                {
                    // The visibility change runs only when both hidden fields were posted, and the
                    // id and new value are passed on as raw strings.
                    if (Request.Form["hidProductID"] != null && Request.Form["hidVisible"] != null)
                    {
                        string id = Request.Form["hidProductID"].ToString();
                        string visible = Request.Form["hidVisible"].ToString();
                        _product.ChangeProductStatus(id, visible);
                    }
                    if (Request.Form["hidProductIDDelete"] != null)
                    {
                        string id = Request.Form["hidProductIDDelete"].ToString();
                        _product.ProductDelete(id);

                        // The database delete runs first. The folder cleanup runs only when the id
                        // is non-empty and has no character that is invalid in a file name,
                        // because the id becomes part of the folder name album-<id>.
                        if (IsAlbumFolderName(id))
                        {
                            // The folders nest as album-<id>/photo/thumbnail, and they are emptied
                            // from the deepest level up.
                            string albumPath =  Request.PhysicalApplicationPath + "images/album/album-" + id;
                            string photoPath = Request.PhysicalApplicationPath + "images/album/album-" + id + "/photo";
                            string thumbnailPath = Request.PhysicalApplicationPath + "images/album/album-" + id + "/photo/thumbnail";

                            DirectoryInfo albumFolder = new DirectoryInfo(albumPath);
                            DirectoryInfo photoFolder = new DirectoryInfo(photoPath);
                            DirectoryInfo thumbnailFolder = new DirectoryInfo(thumbnailPath);

                            if (Directory.Exists(thumbnailPath))
                            {
                                FileInfo[] filesThumbnail = thumbnailFolder.GetFiles();
                                foreach (FileInfo file in filesThumbnail)
                                    file.Delete();
                                // Each level is emptied file by file, then the code pauses for 100
                                // ms before removing the folder itself recursively.
                                Thread.Sleep(100);
                                thumbnailFolder.Delete(true);
                            }
                            if (Directory.Exists(photoPath))
                            {
                                FileInfo[] filesPhoto = photoFolder.GetFiles();
                                foreach (FileInfo file in filesPhoto)
                                    file.Delete();
                                Thread.Sleep(100);
                                // The photo folder is removed only when the thumbnail folder is
                                // already gone. Otherwise it is left in place with its files
                                // deleted.
                                if (!Directory.Exists(thumbnailPath))
                                {
                                    photoFolder.Delete(true);
                                }
                            }
                            if (Directory.Exists(albumPath))
                            {
                                FileInfo[] filesAlbum = albumFolder.GetFiles();
                                foreach (FileInfo file in filesAlbum)
                                    file.Delete();
                                Thread.Sleep(100);
                                // The album folder follows the same rule: it is deleted only if
                                // the thumbnail folder no longer exists.
                                if (!Directory.Exists(thumbnailPath))
                                {
                                    albumFolder.Delete(true);
                                }
                            }
                        }
                    }

                    // The two row-limit options are added only on first load, and view state keeps
                    // them on postbacks. Value "50" asks for the newest 50 albums and "0" asks for
                    // all of them.
                    if (!IsPostBack)
                    {
                        ddlAmountRecord.Items.Insert(0, new System.Web.UI.WebControls.ListItem("50 Album Mới Nhất", "50"));
                        ddlAmountRecord.Items.Insert(1, new System.Web.UI.WebControls.ListItem("Tất Cả Album", "0"));
                    }
                    // The table is loaded on every request, after any delete or status change, so
                    // the rendered list already reflects those changes.
                    _dt = _album.GetAlbum("admin", ddlAmountRecord.SelectedValue);
                }
                catch (IOException ex) { Console.WriteLine(ex.Message);  Response.Redirect("AdminError.aspx"); }
            }
            else
            {
                Response.Redirect("../module/Home.aspx");
            }
        }
        /// <summary>
        /// Returns true for a non-empty id that contains none of the platform's invalid file-name
        /// characters. For example, "12" passes, while "" and "1/2" fail.
        /// </summary>
        private static bool IsAlbumFolderName(string id)
        {
            return id.Length > 0 && id.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
        }

        /// <summary>
        /// Runs after Page_Load, which has already loaded _dt with this same posted selection. This
        /// call loads the table a second time with that value.
        /// </summary>
        protected void ddlAmountRecord_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                _dt = _album.GetAlbum("admin", ddlAmountRecord.SelectedValue);
            }
            catch (Exception ex) { Console.WriteLine(ex.Message);  Response.Redirect("AdminError.aspx"); }
        }
    }
}
