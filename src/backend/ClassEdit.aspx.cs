/*
 * Admin page for editing a class's category, name and position, open only to sessions whose role
 * appears in "1,2,6,7,". On the first load with a hidClassID query value, it binds the category
 * list and then fills the form from Class.GetClassInformation. The save button rejects a blank
 * name, passes the query-string id and form values to Class.UpdateClass, and shows the outcome in
 * lblNoticeClass. The reset button reloads the stored values.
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
    public partial class ClassEdit : System.Web.UI.Page
    {
        Class _class=new Class();
        ClassCategory _classCategory = new ClassCategory();
        /// <summary>
        /// Message built on each save click and copied into the label.
        /// </summary>
        private string _notice;
        private string _classID = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["memberID"].ToString() != "" && "1,2,6,7,".IndexOf(Session["role"].ToString() + ",") != -1)
            {
                try
                {
                    // Without a hidClassID value the form stays empty, and the save handler skips
                    // the update as well.
                    if (!IsPostBack)
                    {
                        if (Request.QueryString["hidClassID"] != null)
                        {
                            _classID = Request.QueryString["hidClassID"].ToString();

                            // Categories are bound first because loadClassInformation then selects
                            // one of them by value.
                            loadClassCategory();
                            loadClassInformation(_classID);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                    Response.Redirect("AdminError.aspx");
                }
            }
            else
            {
                Response.Redirect("../module/Home.aspx");
            }
        }
        /// <summary>
        /// Lay cac loai khoa hoc ra ngoai de bat dau nap thong tin
        /// </summary>
        public void loadClassCategory()
        {
            DataTable _dtb = _classCategory.GetAllClassCategory();
            ddlClassCategory.DataSource = _dtb;
            ddlClassCategory.DataTextField = "ClassCategoryName";
            ddlClassCategory.DataValueField = "ClassCategoryID";
            ddlClassCategory.DataBind();
        }
        /// <summary>
        /// Lay thong tin cua lop ra ngoiaj
        /// </summary>
        public void loadClassInformation(string classID)
        {
            try
            {
                // Failures here redirect to AdminError.aspx from within this method, so
                // Page_Load's own catch is not reached for them.
                DataRow dtr = _class.GetClassInformation(classID);
                ddlClassCategory.SelectedValue = dtr["ClassCategoryID"].ToString();
                txtClassName.Text = dtr["ClassName"].ToString();
                txtClassPosition.Text = dtr["ClassPosition"].ToString();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Response.Redirect("AdminError.aspx");
            }
        }
        protected void btClassEdit_Click(object sender, EventArgs e)
        {
            try
            {
                // A blank or whitespace-only name stops the save before any database call.
                if (txtClassName.Text.Trim() == "")
                {
                    lblNoticeClass.Text = "Tên lớp không được bỏ trống.";
                    lblNoticeClass.Visible = true;
                    return;
                }
                if (Request.QueryString["hidClassID"] != null)
                {
                    _notice = "";
                    // The id comes from the query string rather than a form field, so the class
                    // being updated is fixed by the URL.
                    bool b = _class.UpdateClass(Request.QueryString["hidClassID"].ToString(), ddlClassCategory.SelectedValue.ToString(), txtClassName.Text.Trim(),txtClassPosition.Text.Trim());
                    // load the msg
                    if (b == true)
                    {
                        _notice = "Đã cập nhật lớp thành công.";
                    }
                    else
                    {
                        _notice = "Có lỗi hệ thống trong khi tạo lớp.";
                    }
                    lblNoticeClass.Visible = true;
                    lblNoticeClass.Text = _notice;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Response.Redirect("AdminError.aspx");
            }
        }

        protected void btClassReset_Click(object sender, EventArgs e)
        {
            try
            {
                // Reloads the saved values from the database and hides the message; without a
                // hidClassID value the ToString call throws and the catch redirects to
                // AdminError.aspx.
                loadClassInformation(Request.QueryString["hidClassID"].ToString());
                lblNoticeClass.Visible = false;
                lblNoticeClass.Text = "";
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Response.Redirect("AdminError.aspx");
            }
        }
    }
}
