/*
 * Admin-only page that fills the database with generated sample data and removes a fixed album
 * folder. One button inserts four batches of articles and another inserts repeated kid records. A
 * third button deletes images/album/album-456, with its contents, under the application's physical
 * path. Each handler runs only after Page_Load has let role "1" through; any other visitor is
 * redirected to the home page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ralvenia.AppCode;
using System.IO;
namespace ralvenia.backend
{
    public class InsertMassArticle : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.Button insert;
        protected System.Web.UI.WebControls.Button insertAlbum;
        protected System.Web.UI.WebControls.Button createFolder;
        protected System.Web.UI.WebControls.Button DeleteFolder;
        protected System.Web.UI.WebControls.Button Button1;
        private Article _article = new Article();
        private General _general = new General();
        private Kid _kid = new Kid();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only a logged-in member with role "1" may stay; there is nothing to load, so this
            // check is the whole method.
            if (Session["memberID"].ToString() != "" && Session["role"].ToString() == "1")
            {
            }
            else { Response.Redirect("../module/Home.aspx"); }
        }

        protected void insert_Click(object sender, EventArgs e)
        {
            // A failure part way through stops the remaining batches and redirects to
            // AdminError.aspx; rows already inserted are not removed here.
            try
            {
                // Every generated article gets this same image name as its last argument.
                string avatar = "lophoc-renvodex-2.jpg";
                // Runs from 0 to 100 inclusive, so this batch holds 101 articles. The next three
                // batches (101–200, 201–300, 301–400) hold 100 each, giving 401 in total.
                for (int i = 0; i <= 100; i++)
                {
                    // The counter is prefixed to the title, description and body so each generated
                    // article can be told apart. The eighth argument, "3" here, is the only
                    // non-text value that changes between batches; "2", "4" and "5" follow. The
                    // member ID and username come from the session.
                    _article.ArticleCreateBySP("1", Session["memberID"].ToString(), i + "dinh dưỡng hehe hehe hehe", i + "dinh dưỡng description description description description description description description description description ", "0", "1", Session["username"].ToString(), "3", "", i + " dinh dưỡng nội dung kakak akaka nội dung kakak akaka nội dung kakak akaka nội dung kakak akaka nội dung kakak akaka nội dung kakak akaka nội dung kakak akaka nội dung kakak akaka nội dung kakak akaka nội dung kakak akaka nội dung kakak akaka nội dung kakak akaka nội dung kakak akaka nội dung kakak akaka nội dung kakak akaka nội dung kakak akaka nội dung kakak akaka ", avatar);
                }
                for (int i = 101; i <= 200; i++)
                {
                    _article.ArticleCreateBySP("1", Session["memberID"].ToString(), i + "sức khỏe hehe hehe hehe", i + "sức khỏe description description description description description description description description description ", "0", "1", Session["username"].ToString(), "2", "", i + "sức khỏe nội dung kakak akaka nội dung kakak akaka nội dung kakak akaka nội dung kakak akaka nội dung kakak akaka nội dung kakak akaka nội dung kakak akaka nội dung kakak akaka nội dung kakak akaka nội dung kakak akaka nội dung kakak akaka nội dung kakak akaka nội dung kakak akaka nội dung kakak akaka nội dung kakak akaka nội dung kakak akaka nội dung kakak akaka ", avatar);
                }
                for (int i = 201; i <= 300; i++)
                {
                    _article.ArticleCreateBySP("1", Session["memberID"].ToString(), i + "giảng day hehe hehe hehe", i + "giảng day description description description description description description description description description ", "0", "1", Session["username"].ToString(), "4", "", i + "giảng day nội dung kakak akaka nội dung kakak akaka nội dung kakak akaka nội dung kakak akaka nội dung kakak akaka nội dung kakak akaka nội dung kakak akaka nội dung kakak akaka nội dung kakak akaka nội dung kakak akaka nội dung kakak akaka nội dung kakak akaka nội dung kakak akaka nội dung kakak akaka nội dung kakak akaka nội dung kakak akaka nội dung kakak akaka ", avatar);
                }
                for (int i = 301; i <= 400; i++)
                {
                    _article.ArticleCreateBySP("1", Session["memberID"].ToString(), i + "tin túc tháng hehe hehe hehe", i + "tin túc tháng description description description description description description description description description ", "0", "1", Session["username"].ToString(), "5", "", i + "tin túc tháng nội dung kakak akaka nội dung kakak akaka nội dung kakak akaka nội dung kakak akaka nội dung kakak akaka nội dung kakak akaka nội dung kakak akaka nội dung kakak akaka nội dung kakak akaka nội dung kakak akaka nội dung kakak akaka nội dung kakak akaka nội dung kakak akaka nội dung kakak akaka nội dung kakak akaka nội dung kakak akaka nội dung kakak akaka ", avatar);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Response.Redirect("AdminError.aspx");
            }

        }

        protected void insertAlbum_Click(object sender, EventArgs e)
        {

        }

        protected void createFolder_Click(object sender, EventArgs e)
        {

        }

        protected void DeleteFolder_Click(object sender, EventArgs e)
        {
            try
            {
                // The path is fixed, so this button always targets the same album folder under the
                // physical application path.
                string myAlbumFolder = Request.PhysicalApplicationPath + @"images/album/album-456";
                // The subfolders and files are removed first because Directory.Delete without the
                // recursive flag throws IOException on a non-empty directory. It also throws when
                // the folder does not exist, which ends on AdminError.aspx.
                DirectoryInfo hdDirectoryInWhichToSearch = new DirectoryInfo(myAlbumFolder);

                //xoa thu muc con
                _general.DeleteSubfolderAndItem(hdDirectoryInWhichToSearch);

                //xoa thu muc cha
                Directory.Delete(myAlbumFolder);

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Response.Redirect("AdminError.aspx");
            }
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            // Runs from 0 to 200 inclusive, creating 201 kid records with identical values. There
            // is no try/catch here, so a failure surfaces as a page error rather than the
            // AdminError.aspx redirect used by the other handlers.
            for (int i = 0; i <= 200; i++)
            {
                _kid.CreateKid("1", "2", "haha", "hihi", "1", "1/1/2000", "lalalala", "kakakaka");
            }
        }
    }
}
