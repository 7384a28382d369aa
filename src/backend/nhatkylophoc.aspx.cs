/*
 * Shows the notice list of one class to staff and admin roles, and can delete a notice first. The
 * class ID and name arrive in the query string, and a notice ID to delete arrives in the posted
 * form. The resulting table is left in _dttClassNotice for the page to render. Nothing is loaded
 * when either query value is missing.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using ralvenia.AppCode;
namespace ralvenia.backend
{
    public class ClassNotice : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.Label Label20;
        protected System.Web.UI.WebControls.Label Label21;
        protected System.Web.UI.WebControls.Label Label23;
        protected System.Web.UI.WebControls.Label Label4;
        protected System.Web.UI.WebControls.Label Label3;
        protected System.Web.UI.WebControls.Label Label5;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.Label Label91;
        protected System.Web.UI.WebControls.Label Label25;
        protected System.Web.UI.WebControls.Label Label24;
        protected System.Web.UI.WebControls.Label Label55;
        protected System.Web.UI.WebControls.Label Label26;
        /// <summary>
        /// Stays null on postbacks or when the class query values are absent, since it is filled
        /// only in the first-request path.
        /// </summary>
        protected DataTable _dttClassNotice;

        private Notice _notice = new Notice();
        private Member _member = new Member();
        protected General _general = new General();
        /// <summary>
        /// Initialised to empty strings so they are never null, even when no class was requested.
        /// </summary>
        protected string _className="";
        protected string _classID="";
        /// <summary>
        /// Same role gate as the other back-end pages: the role plus a trailing comma must occur in
        /// "1,2,6,7,", and the member ID must be non-empty.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            //chi cho phep su dung trang nay khi ban la vien chuc, thanh vien cua nha truong va admin
            if (Session["memberID"].ToString() != "" && "1,2,6,7,".IndexOf(Session["role"].ToString() + ",") != -1)
            {
                try
                {
                    if (!IsPostBack)
                    {
                        if (Request.QueryString["hidClassID"] != null && Request.QueryString["hidClassName"] != null) 
                        {
                            _classID = Request.QueryString["hidClassID"].ToString();
                            _className= Request.QueryString["hidClassName"].ToString();
                            //xoa thong bao
                            if (Request.Form["hidClassNoticeID"] != null && Request.Form["hidClassNoticeID"].ToString()!="")
                            {
                                // Deletion runs before the list is loaded, so the table read next
                                // no longer contains the removed notice.
                                _notice.NoticeDelete(Request.Form["hidClassNoticeID"].ToString());
                            }

                            // Reads the ID from the query string again; it is the same value
                            // already stored in _classID.
                            loadNoticeList(Request.QueryString["hidClassID"].ToString());
                        }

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

        private void loadNoticeList(String classID)
        {
            // Replaces the table on each call; in this page it is called only after any deletion.
            _dttClassNotice = _notice.GetClassNotice(classID);
        }

    }
}
