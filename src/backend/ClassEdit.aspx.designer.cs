namespace ralvenia.backend
{
    public partial class ClassEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.DropDownList ddlClassCategory;
        protected global::System.Web.UI.WebControls.TextBox txtClassName;
        protected global::System.Web.UI.WebControls.TextBox txtClassPosition;
        protected global::System.Web.UI.WebControls.Button btClassEdit;
        protected global::System.Web.UI.WebControls.Button btClassReset;
        protected global::System.Web.UI.WebControls.Label lblNoticeClass;
    }
}
