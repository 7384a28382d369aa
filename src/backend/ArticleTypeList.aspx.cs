/*
 * Admin page for article types. It deletes a type named in the posted form, creates a sub type
 * under one of five fixed parent sections, and moves or renames an existing sub type. Page_Load
 * applies any posted delete, fills the dropdowns on first load, and loads the types with menu data
 * into _dt for the markup. The two button handlers check their dropdowns, call the shared
 * _articleType instance, and redirect back to the page so that it is rebuilt from scratch.
 */
using System;
using System.Data;
using ralvenia.AppCode;

namespace ralvenia.backend
{
    public class ArticleTypeList : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.TextBox txtArticleTypeName;
        protected System.Web.UI.WebControls.DropDownList ddlArticleTypeSuperior;
        protected System.Web.UI.WebControls.Button btArticleTypeCreate;
        protected System.Web.UI.WebControls.DropDownList ddlArticleTypeSub;
        protected System.Web.UI.WebControls.TextBox txtArticleTypeNameUpdate;
        protected System.Web.UI.WebControls.DropDownList ddlArticleTypeSuperior2;
        protected System.Web.UI.WebControls.Button txtArticleTypeUpdate;
        protected System.Web.UI.WebControls.Label Label20;
        protected System.Web.UI.WebControls.Label Label21;
        protected System.Web.UI.WebControls.Label Label23;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.Label Label5;
        protected System.Web.UI.WebControls.Label Label6;
        protected System.Web.UI.WebControls.Label Label22;
        protected System.Web.UI.WebControls.Label Label25;
        protected System.Web.UI.WebControls.Label Label24;
        protected System.Web.UI.WebControls.Label Label55;
        protected System.Web.UI.WebControls.Label Label26;
       
        protected ArticleType _articleType = new ArticleType();
        protected DataTable _dt;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Access depends on the member id being exactly "1", not on the role list that the
            // other admin pages use. Every other member goes to the error page.
            if (Session["memberID"].ToString() != "" && Session["memberID"].ToString() == "1")
            {
                try
                {
                    // A delete is applied whenever this field is posted, before the list is read,
                    // so the deleted type is already missing from _dt.
                    if (Request.Form["ArticleIDDelete"] != null)
                    {
                        string articleId = Request.Form["ArticleIDDelete"].ToString();
                        _articleType.ArticleTypeDelete(articleId);
                    }

                    // The dropdowns are filled only on first load. On postbacks, view state keeps
                    // both the items and the user's selection.
                    if (!IsPostBack)
                    {
                        // The parent sections are the fixed values 1 to 5, with "0" as the
                        // unselected placeholder that the click handlers reject. The second list
                        // repeats them for the update form.
                        ddlArticleTypeSuperior.Items.Insert(0, new System.Web.UI.WebControls.ListItem("-- Chọn --", "0"));
                        ddlArticleTypeSuperior.Items.Insert(1, new System.Web.UI.WebControls.ListItem("Trang nhất", "1"));
                        ddlArticleTypeSuperior.Items.Insert(2, new System.Web.UI.WebControls.ListItem("Sức khỏe", "2"));
                        ddlArticleTypeSuperior.Items.Insert(3, new System.Web.UI.WebControls.ListItem("Dinh dưỡng", "3"));
                        ddlArticleTypeSuperior.Items.Insert(4, new System.Web.UI.WebControls.ListItem("Giảng dạy", "4"));
                        ddlArticleTypeSuperior.Items.Insert(5, new System.Web.UI.WebControls.ListItem("Tin tức tháng", "5"));

                        // The sub type list is data-bound first and then gets its "0" placeholder
                        // at index 0. DataBind replaces the list's items, so the insert has to
                        // come after it.
                        DataTable dtParent = _articleType.GetAllSubArticleType();
                        ddlArticleTypeSub.DataSource = dtParent;
                        ddlArticleTypeSub.DataTextField = "ArticleTypeName";
                        ddlArticleTypeSub.DataValueField = "ArticleTypeID";
                        ddlArticleTypeSub.DataBind();
                        ddlArticleTypeSub.Items.Insert(0, new System.Web.UI.WebControls.ListItem("-- Chọn --", "0"));

                        ddlArticleTypeSuperior2.Items.Insert(0, new System.Web.UI.WebControls.ListItem("-- Chọn --", "0"));
                        ddlArticleTypeSuperior2.Items.Insert(1, new System.Web.UI.WebControls.ListItem("Trang nhất", "1"));
                        ddlArticleTypeSuperior2.Items.Insert(2, new System.Web.UI.WebControls.ListItem("Sức khỏe", "2"));
                        ddlArticleTypeSuperior2.Items.Insert(3, new System.Web.UI.WebControls.ListItem("Dinh dưỡng", "3"));
                        ddlArticleTypeSuperior2.Items.Insert(4, new System.Web.UI.WebControls.ListItem("Giảng dạy", "4"));
                        ddlArticleTypeSuperior2.Items.Insert(5, new System.Web.UI.WebControls.ListItem("Tin tức tháng", "5"));
                    }
                    // Types are read after any delete on every request, so each rendering shows
                    // the current table.
                    _dt = _articleType.GetAllArticleTypeWithMenu();
                }
                catch (Exception ex) { Console.WriteLine(ex.Message); Response.Redirect("AdminError.aspx"); }
            }
            else
            {
                Response.Redirect("AdminError.aspx");
            }
        }
        /// <summary>
        /// Creates a type only when a trimmed name is given and a parent section is chosen.
        /// Otherwise nothing is saved and the page renders as posted.
        /// </summary>
        protected void btArticleTypeCreate_Click(object sender, EventArgs e)
        {
            if (txtArticleTypeName.Text.Trim() != "" && ddlArticleTypeSuperior.SelectedValue != "0")
            {
                try
                {
                    _articleType.ArticleTypeCreate(txtArticleTypeName.Text.Trim(), ddlArticleTypeSuperior.SelectedValue);
                }
                catch (Exception ex) { Console.WriteLine(ex.Message); Response.Redirect("AdminError.aspx"); }
                // Redirecting reloads the page as a fresh request rather than a postback, so the
                // first-load branch rebuilds the dropdowns, including the new sub type.
                Response.Redirect("ArticleTypeList.aspx");
            }
        }
        /// <summary>
        /// Needs both a chosen sub type and a chosen parent section. The new name is passed trimmed
        /// and is not checked here, so it may be empty.
        /// </summary>
        protected void txtArticleTypeUpdate_Click(object sender, EventArgs e)
        {
            if(ddlArticleTypeSub.SelectedValue != "0" && ddlArticleTypeSuperior2.SelectedValue != "0")
            {
                try
                {  
                    _articleType.ArticleTypeUpdate(ddlArticleTypeSub.SelectedValue, ddlArticleTypeSuperior2.SelectedValue, txtArticleTypeNameUpdate.Text.Trim());
                }
                catch (Exception ex) { Console.WriteLine(ex.Message); Response.Redirect("AdminError.aspx"); }
            Response.Redirect("ArticleTypeList.aspx");
            }
        }
    }  
}
