/*
 * Lists articles filtered by type and amount. Page_Load first handles two hidden-field form
 * actions, changing a product's status or deleting a product with its image, and each ends with a
 * redirect back to this page. On the first load it fills both dropdowns and loads _dt using the
 * type remembered in a cookie. On later postbacks the dropdown change handlers reload _dt instead,
 * and the type handler also updates that cookie.
 */
using System;
using System.Data;
using System.Web.UI;
using System.IO;

using ralvenia.AppCode;

namespace ralvenia.backend
{
    public partial class ArticleList : System.Web.UI.Page
    {
        private ArticleType _articleType = new ArticleType();
        private Article _article = new Article();
        private Product _product = new Product();
        private Member _mem = new Member();

        protected DataTable _dt;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Same role-list test as the other pages: "role," must occur in "1,2,5,7,".
            if (Session["memberID"].ToString() != "" && "1,2,5,7,".IndexOf(Session["role"].ToString() + ",") != -1)
            {
                #region Update Status of Product
                // Both hidden fields must be posted for a status change, and the redirect
                // afterwards reloads the list with a plain request.
                if (Request.Form["hidProductID"] != null && Request.Form["hidVisible"] != null)
                {
                    try
                    {   
                        string productID = Request.Form["hidProductID"].ToString();
                        string visible = Request.Form["hidVisible"].ToString();

                        _product.ChangeProductStatus(productID, visible);
                    }
                    catch (Exception exception)
                    {
                        Console.WriteLine(exception.Message);
                        Response.Redirect("AdminError.aspx");
                    }
                    Response.Redirect("../backend/ArticleList.aspx");
                }
                #endregion
                #region Delete Product
                if (Request.Form["hidProductIDDelete"] != null && Request.Form["hidPhotoDelete"] != null)
                {
                    try
                    {
                        string productID = Request.Form["hidProductIDDelete"].ToString();
                        // GetFileName drops any directory part of the posted value, so only a file
                        // directly inside images/article/ and its thumbnail folder is addressed.
                        string filename = Path.GetFileName(Request.Form["hidPhotoDelete"].ToString());

                        string pyPathDelete = Request.PhysicalApplicationPath + "images/article/" + filename;
                        string pyPathDeleteThumb = Request.PhysicalApplicationPath + "images/article/thumbnail/" + filename;
                        // The thumbnail is deleted only when the main image exists, and the
                        // product row is deleted either way.
                        if (File.Exists(pyPathDelete))
                        {
                            File.Delete(pyPathDelete);
                            File.Delete(pyPathDeleteThumb);
                        }
                        _product.ProductDelete(productID);
                    }
                    catch (Exception exception)
                    {
                        Console.WriteLine(exception.Message);
                        Response.Redirect("AdminError.aspx");
                    }
                    Response.Redirect("../backend/ArticleList.aspx");
                }
                #endregion

                try
                {
                    if (!IsPostBack)
                    {
                        DataTable t = _articleType.GetAllArticleTypeWithMenu();
                        ddlArticleType.DataSource = t;
                        ddlArticleType.DataTextField = "ArticleTypeName";
                        ddlArticleType.DataValueField = "ArticleTypeID";
                        ddlArticleType.DataBind();
                        // Value "0" stands for every type. In the amount list "50" limits the list
                        // to the newest 50 and "0" means all, and "50" is selected by default as
                        // the first item.
                        ddlArticleType.Items.Insert(0, new System.Web.UI.WebControls.ListItem("Xem Tất Cả", "0"));
                        ddlAmountRecord.Items.Insert(0, new System.Web.UI.WebControls.ListItem("50 Bài Viết Mới Nhất", "50"));
                        ddlAmountRecord.Items.Insert(1, new System.Web.UI.WebControls.ListItem("Tất Cả Bài Viết", "0"));

                        //Initial Cookie when it isn't exist
                        if (Request.Cookies["ArticleList_keepStatusDDLArticleType"] == null)
                        {
                            // The cookie starts at "0" (all types) and lasts one day.
                            Response.Cookies["ArticleList_keepStatusDDLArticleType"].Value = "0";
                            Response.Cookies["ArticleList_keepStatusDDLArticleType"].Expires = DateTime.Now.AddDays(1);
                            Request.Cookies.Add(Response.Cookies["ArticleList_keepStatusDDLArticleType"]); // read below; Mono does not copy a response cookie into the request as .NET does
                        }

                        // On the first load the type comes from the cookie, so a choice made
                        // earlier in the browser is restored.
                        _dt = _article.GetArticleByType(Request.Cookies["ArticleList_keepStatusDDLArticleType"].Value, ddlAmountRecord.SelectedValue);

                        //Maintain choice of status before option in paging
                        ddlArticleType.SelectedValue = Request.Cookies["ArticleList_keepStatusDDLArticleType"].Value;
                    }
                }
                catch (Exception exception)
                {
                    Console.WriteLine(exception.Message);
                    Response.Redirect("AdminError.aspx");
                }
            }
            else
            {
                Response.Redirect("../module/Home.aspx");
            }
        }

        /// <summary>
        /// Runs on postback after Page_Load, which skips loading _dt on postbacks, so this handler
        /// supplies the rows. The cookie value written here has no Expires set, so the browser
        /// keeps it only for the session.
        /// </summary>
        protected void ddlArticleType_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                _dt = _article.GetArticleByType(ddlArticleType.SelectedValue, ddlAmountRecord.SelectedValue);

                //Set Cookie for article type in paging
                Response.Cookies["ArticleList_keepStatusDDLArticleType"].Value = ddlArticleType.SelectedValue;
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception.Message);
                Response.Redirect("AdminError.aspx");
            }
        }

        /// <summary>
        /// Only the type is stored in the cookie, so after a fresh load the amount returns to "50".
        /// </summary>
        protected void ddlAmountRecord_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                _dt = _article.GetArticleByType(ddlArticleType.SelectedValue, ddlAmountRecord.SelectedValue);
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception.Message);
                Response.Redirect("AdminError.aspx");
            }
        }
    }
}
