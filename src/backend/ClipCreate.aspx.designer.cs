namespace ralvenia.backend
{
    public partial class ClipCreate
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.TextBox txtTitleClip;
        protected global::System.Web.UI.WebControls.TextBox txtURLClip;
        protected global::System.Web.UI.WebControls.TextBox txtDescription;
        protected global::System.Web.UI.WebControls.Button btnClipCreate;
    }
}
