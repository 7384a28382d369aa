/*
 * Sets up a Flash photo upload for the album named in the AlbumID query string, and sends users
 * who fail the role check to the home page. When the upload completes, client script posts back
 * through LinkButton1, and its handler redirects to the album's photo page for the same ID.
 */
using System;
using System.Web.UI;
using ralvenia.AppCode;

namespace ralvenia.backend
{
    public partial class AlbumPhotoUpload : Page
    {
        private string _productID = "";
        
        protected void Page_Load(object sender, EventArgs e)
        {
            // The role must appear in the comma list with its trailing comma: role "5" makes "5,"
            // match at index 4.
            if (Session["memberID"].ToString() != "" && "1,2,5,7,".IndexOf(Session["role"].ToString() + ",") != -1)
            {
                if (Request.QueryString["AlbumID"] != null)
                {
                    _productID = Request.QueryString["AlbumID"].ToString();
                }

                string script = "function UploadComplete(){" + this.ClientScript.GetPostBackEventReference(this.LinkButton1, "") + "};";
                this.Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "FileCompleteUpload", script, true);


                flashUpload.QueryParameters = "ProductID=" + _productID;
            }
            else
            {
                Response.Redirect("../module/Home.aspx");
            }
        }

        protected void LinkButton1_Click(object sender, System.EventArgs e)
        {
            Response.Redirect("AlbumPhoto.aspx?ProductID=" + _productID);
        }

    }
}
