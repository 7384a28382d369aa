namespace ralvenia.backend
{
    public partial class ShareLink
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.TextBox txtCompanyName;
        protected global::System.Web.UI.WebControls.TextBox txtLinkWebsite;
        protected global::System.Web.UI.WebControls.Button btnShareLinkCreate;
        protected global::System.Web.UI.WebControls.Button btnCancle;
        protected global::System.Web.UI.WebControls.Label Label20;
        protected global::System.Web.UI.WebControls.Label Label21;
        protected global::System.Web.UI.WebControls.Label Label23;
        protected global::System.Web.UI.WebControls.Label Label5;
        protected global::System.Web.UI.WebControls.Label Label90;
        protected global::System.Web.UI.WebControls.Label Label2;
        protected global::System.Web.UI.WebControls.Label Label22;
        protected global::System.Web.UI.WebControls.Label Label25;
        protected global::System.Web.UI.WebControls.Label Label24;
        protected global::System.Web.UI.WebControls.Label Label55;
        protected global::System.Web.UI.WebControls.Label Label26;
    }
}
