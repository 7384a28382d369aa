/*
 * Lists video clips for the back office and handles two query-string actions before listing. A
 * "productID" together with "visible" changes that product's status and then redirects back to the
 * bare page. A "ProductIDDelete" deletes the given product, and the page then lists as usual. The
 * dropdown chooses how many clips to show, and its value is passed to VideoClip.GetVideo in
 * "admin" mode to fill _dt.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ralvenia.AppCode;
using System.Data;
using System.Text.RegularExpressions;

namespace ralvenia.backend
{
    public class ClipList : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected DropDownList ddlAmountRecord;
        protected Label Label20;
        protected Label Label21;
        protected Label Label23;
        protected Label Label1;
        protected Label Label5;
        protected Label Label6;
        protected Label Label27;
        protected Label Label3;
        protected Label Label91;
        protected Label Label22;
        protected Label Label25;
        protected Label Label24;
        protected Label Label55;
        protected Label Label26;

        protected DataTable _dt;

        VideoClip _videoClip = new VideoClip();
        Product _product = new Product();
        protected General _general = new General();
        /// <summary>
        /// Access needs a role in "1,2,5,7,", which is a different set from the class and kid
        /// pages. An empty member ID or another role goes to the home page.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // kiểm tra đăng nhập
            if (Session["memberID"].ToString() != "" &&  "1,2,5,7,".IndexOf(Session["role"].ToString() + ",") != -1)
            {
                // kiểm tra trạng thái visible Clip có thay đổi
                if (Request.QueryString["productID"] != null && Request.QueryString["visible"] != null)
                {
                    string productID = Request.QueryString["productID"].ToString();

                    Match _match = Regex.Match(productID, @"^[0-9]+$", RegexOptions.IgnoreCase);
                    // Only IDs of one to four digits reach ChangeProductStatus. For example,
                    // "1234" passes, while "12345" or "12a" skip the toggle and the page just
                    // lists.
                    if ( productID.Length <= 4 && _match.Success )
                    {
                        try
                        {
                            String visible = Request.QueryString["visible"].ToString();

                            _product.ChangeProductStatus(productID, visible);
                        }
                        catch (Exception ex2)
                        {
                            Console.WriteLine(ex2.Message);
                            Response.Redirect("AdminError.aspx");
                        }

                        // Redirecting to the plain URL drops the query string, so refreshing the
                        // browser does not repeat the status change.
                        Response.Redirect("ClipList.aspx");
                    }
                }

                try
                {
                    //Xóa clip
                    if (Request.QueryString["ProductIDDelete"] != null)
                    {
                        string productID = Request.QueryString["ProductIDDelete"].ToString();
                        // The ID goes to ProductDelete as it stands, so the listing read below
                        // already reflects the deletion.
                        _product.ProductDelete(productID);
                    }

                    // Items are added only on first load. On postbacks they come back from view
                    // state, so adding them again would duplicate them.
                    if (!IsPostBack)
                    {
                        ddlAmountRecord.Items.Insert(0, new ListItem("50 Clip Mới Nhất", "50"));
                        // The item values "50" and "0" go straight to GetVideo as the amount
                        // argument.
                        ddlAmountRecord.Items.Insert(1, new ListItem("Tất Cả Clip", "0"));
                    }

                    //Hien thi cac phim cua danh muc
                    _dt = _videoClip.GetVideo("admin", ddlAmountRecord.SelectedValue);
                }
                catch (Exception ex2)
                {
                    Console.WriteLine(ex2.Message);
                    Response.Redirect("AdminError.aspx");
                }
            }
            else
            {
                Response.Redirect("../module/Home.aspx");
            }
        }

        /// <summary>
        /// The posted dropdown value is already in place when Page_Load runs, so _dt is filled with
        /// it there. This handler runs afterwards and fetches the same selection again.
        /// </summary>
        protected void ddlAmountRecord_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                _dt = _videoClip.GetVideo("admin", ddlAmountRecord.SelectedValue);
            }
            catch (Exception ex2)
            {
                Console.WriteLine(ex2.Message);
                Response.Redirect("AdminError.aspx");
            }
        }
    }
}
