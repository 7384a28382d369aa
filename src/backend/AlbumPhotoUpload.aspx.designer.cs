namespace ralvenia.backend
{
    public partial class AlbumPhotoUpload
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FlashUpload.FlashUpload flashUpload;
        protected global::System.Web.UI.WebControls.LinkButton LinkButton1;
    }
}
