namespace ralvenia.backend
{
    public partial class TeacherCreate
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.TextBox txtMemberName;
        protected global::System.Web.UI.WebControls.FileUpload fulTeacherAvatar;
        protected global::System.Web.UI.WebControls.TextBox txtFullname;
        protected global::System.Web.UI.WebControls.DropDownList ddlSex;
        protected global::System.Web.UI.WebControls.TextBox txtBirthday;
        protected global::System.Web.UI.WebControls.DropDownList ddlTeacherClass;
        protected global::System.Web.UI.WebControls.TextBox txtAddress;
        protected global::System.Web.UI.WebControls.TextBox txtEmail;
        protected global::System.Web.UI.WebControls.TextBox txtPhone;
        protected global::System.Web.UI.WebControls.Button btnTeachertCreate;
        protected global::System.Web.UI.WebControls.Button btnCancle;
        protected global::System.Web.UI.WebControls.Label lblTeacherNotice;
    }
}
