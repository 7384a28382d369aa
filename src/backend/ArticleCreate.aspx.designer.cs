namespace ralvenia.backend
{
    public partial class ArticleCreate
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.DropDownList ddlArticleType;
        protected global::System.Web.UI.WebControls.FileUpload fulPhoto;
        protected global::System.Web.UI.WebControls.TextBox txtTitleName;
        protected global::System.Web.UI.WebControls.TextBox txtDescription;
        protected global::CKEditor.NET.CKEditorControl ckeContent;
        protected global::System.Web.UI.WebControls.Button btArticleCreate;
    }
}
