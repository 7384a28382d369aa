namespace ralvenia.backend
{
    public partial class AlbumPhoto
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.TextBox txtTitleName;
        protected global::System.Web.UI.WebControls.HiddenField hid_AlbumID;
        protected global::FlashUpload.FlashUpload flashUpload;
        protected global::System.Web.UI.WebControls.LinkButton LinkButton1;
    }
}
