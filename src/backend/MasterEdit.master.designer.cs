namespace ralvenia.backend
{
    public partial class Admin
    {
        protected global::System.Web.UI.WebControls.ContentPlaceHolder AdminTitleContent;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder head;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolder1;
    }
}
