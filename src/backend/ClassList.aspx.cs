/*
 * Admin page that lists classes, filtered by category. Access needs a non-empty memberID in
 * session and a role of 1, 2, 6 or 7; anyone else is sent to the public home page. The first load
 * fills the category dropdown with an extra show-all entry of value 0 and loads every class
 * through GetClassList("0"). A later pick in the dropdown reloads _dtClass for the chosen category
 * ID.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using ralvenia.AppCode;
namespace ralvenia.backend
{
    public partial class ClassList : System.Web.UI.Page
    {
        private ClassCategory _classCategory = new ClassCategory();
        public AppCode.Class _class = new AppCode.Class();
        protected System.Data.DataTable _dtClass;

        protected void Page_Load(object sender, EventArgs e)
        {
            // The trailing comma stops partial matches: role "6" searches for "6," and is found,
            // while role "3" searches for "3," and is not, so it is redirected.
            if (Session["memberID"].ToString() != "" && "1,2,6,7,".IndexOf(Session["role"].ToString() + ",") != -1)
            {
                try
                {
                    if (!IsPostBack)
                    {
                        System.Data.DataTable dt = _classCategory.GetAllClassCategory();
                        ddlClassCategory.DataSource = dt;
                        ddlClassCategory.DataTextField = "ClassCategoryName";
                        ddlClassCategory.DataValueField = "ClassCategoryID";
                        ddlClassCategory.DataBind();
                        // Inserted after DataBind, because binding replaces the list's items.
                        // Value 0 is the same key used for the unfiltered list.
                        ddlClassCategory.Items.Insert(0, new ListItem("Xem Tất Cả", "0"));
                        _dtClass = _class.GetClassList("0");
                    }
                }
                catch (Exception ex)
                {
                    System.Console.WriteLine(ex.Message);
                    Response.Redirect("AdminError.aspx");
                }
            }
            else
            {
                Response.Redirect("../module/Home.aspx");
            }
        }

        /// <summary>
        /// Runs on postback after Page_Load, which does not set _dtClass on postbacks, so this
        /// handler is what fills it.
        /// </summary>
        protected void ddlClassCategory_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                _dtClass = _class.GetClassList(ddlClassCategory.SelectedValue);
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.Message);
                Response.Redirect("AdminError.aspx");
            }
        }
    }
}
