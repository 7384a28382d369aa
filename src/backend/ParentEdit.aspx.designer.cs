namespace ralvenia.backend
{
    public partial class ParentEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.HiddenField hidImageParent;
        protected global::System.Web.UI.WebControls.HiddenField hidParentName;
        protected global::System.Web.UI.WebControls.Image imgParent;
        protected global::System.Web.UI.WebControls.Panel Panel1;
        protected global::System.Web.UI.WebControls.TextBox txtMemberName;
        protected global::System.Web.UI.WebControls.Button btnResetDefaultPass;
        protected global::System.Web.UI.WebControls.FileUpload fulParentAvatar;
        protected global::System.Web.UI.WebControls.TextBox txtFullname;
        protected global::System.Web.UI.WebControls.DropDownList ddlSex;
        protected global::System.Web.UI.WebControls.TextBox txtBirthday;
        protected global::System.Web.UI.WebControls.TextBox txtPhone;
        protected global::System.Web.UI.WebControls.TextBox txtEmail;
        protected global::System.Web.UI.WebControls.TextBox txtAddress;
        protected global::System.Web.UI.WebControls.TextBox txtCareer;
        protected global::System.Web.UI.WebControls.CheckBox chbMemberVisible;
        protected global::System.Web.UI.WebControls.Button btnParentEdit;
        protected global::System.Web.UI.WebControls.Button btnCancle;
        protected global::System.Web.UI.WebControls.Label lblParentNotice;
    }
}
