namespace ralvenia.module
{
    public partial class ChangeAvatar
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Image imgMember;
        protected global::System.Web.UI.WebControls.FileUpload fulAvatar;
        protected global::System.Web.UI.WebControls.Button btnChangeAvatar;
        protected global::System.Web.UI.WebControls.Label lblNotice;
    }
}
