namespace ralvenia.module
{
    public partial class KidWallView
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Panel Panel2;
        protected global::System.Web.UI.WebControls.TextBox txtWall;
        protected global::System.Web.UI.WebControls.Button btnWallSend;
    }
}
