namespace ralvenia.backend
{
    public partial class AlbumEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Image imgAlbum;
        protected global::System.Web.UI.WebControls.TextBox txtTitleName;
        protected global::System.Web.UI.WebControls.HiddenField hid_Description;
        protected global::System.Web.UI.WebControls.HiddenField hid_TitleName;
        protected global::System.Web.UI.WebControls.HiddenField hid_AlbumID;
        protected global::System.Web.UI.WebControls.FileUpload fulPhoto;
        protected global::System.Web.UI.WebControls.TextBox txtDescription;
        protected global::System.Web.UI.WebControls.Button btnAlbumEdit;
        protected global::System.Web.UI.WebControls.Button btnRefresh;
    }
}
