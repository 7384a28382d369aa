/*
 * Lets staff and admin roles view and edit the school's contact details. On the first GET the
 * stored row is copied into the text boxes. On the button postback the name and address are
 * required, all six fields are trimmed and passed to EditSchoolInformation, and the outcome is
 * shown in lblNotice. Other visitors are sent to the home page, and exceptions redirect to
 * AdminError.aspx.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using ralvenia.AppCode;
namespace ralvenia.backend
{
    public class InfoSchool : System.Web.UI.Page
    {
        //nhap thong tin co ban cho truong
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.TextBox txtSchoolName;
        protected System.Web.UI.WebControls.TextBox txtPhone;
        protected System.Web.UI.WebControls.TextBox txtFax;
        protected System.Web.UI.WebControls.TextBox txtEmail;
        protected System.Web.UI.WebControls.TextBox txtWebsite;
        protected System.Web.UI.WebControls.TextBox txtAddress;
        protected System.Web.UI.WebControls.Button btnContactEdit;
        protected System.Web.UI.WebControls.Label lblNotice;
        /// <summary>
        /// Data access object for the school record, used both to load and to save.
        /// </summary>
        private Class _school = new Class();
        /// <summary>
        /// Access needs a logged-in member whose role appears in "1,2,6,7,". A comma is appended to
        /// the role before the search, so "6" matches as "6," while "16" finds no "16," and is
        /// redirected.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            //chi cho phep su dung trang nay khi ban la vien chuc, thanh vien cua nha truong va admin
            if (Session["memberID"].ToString() != "" && "1,2,6,7,".IndexOf(Session["role"].ToString() + ",") != -1)
            {
                try
                {
                    // Filling the boxes only on the first request keeps the user's posted edits
                    // from being overwritten by stored values before btnContactEdit_Click reads
                    // them.
                    if (!IsPostBack)
                    {
                        LoadSchoolInformation();
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                    Response.Redirect("AdminError.aspx");
                }
            }
            else { Response.Redirect("../module/Home.aspx"); }
        }

        private void LoadSchoolInformation()
        {
            // Columns are read by name, so the returned row must carry Name, Address, Email,
            // Phone, Fax and Website.
            DataRow row = _school.GetSchoolInformation();
            txtSchoolName.Text = row["Name"].ToString();
            txtAddress.Text = row["Address"].ToString();
            txtEmail.Text = row["Email"].ToString();
            txtPhone.Text = row["Phone"].ToString();
            txtFax.Text = row["Fax"].ToString();
            txtWebsite.Text = row["Website"].ToString();
        }

        protected void btnContactEdit_Click(object sender, EventArgs e)
        {
            try
            {
                // Name and address are the only required fields; each failure shows its own
                // message and returns before anything is saved.
                if (txtSchoolName.Text == "")
                {
                    lblNotice.Visible = true;
                    lblNotice.Text = "Tên trường không được để trống.";
                    return;
                }
                if (txtAddress.Text == "")
                {
                    lblNotice.Visible = true;
                    lblNotice.Text = "Địa chỉ trường không được để trống.";
                    return;
                }
                Boolean result = _school.EditSchoolInformation(txtSchoolName.Text.Trim(), txtAddress.Text.Trim(), txtEmail.Text.Trim(),txtPhone.Text.Trim(), txtFax.Text.Trim(), txtWebsite.Text.Trim());
                // A false result shows the retry message on the page, while an exception goes to
                // AdminError.aspx instead.
                if (result)
                {
                    lblNotice.Visible = true;
                    lblNotice.Text = "Thông tin của trường đã được cập nhật.";
                }
                else {
                    lblNotice.Visible = true;
                    lblNotice.Text = "Có lỗi hệ thống không thể cập nhật được. Xin vui lòng thử lại.";
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Response.Redirect("AdminError.aspx");
            }
        }
    }
}
