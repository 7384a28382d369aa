/*
 * Keeps site-wide visit counts and per-session defaults. At startup the hit total is read from
 * xml/counter.xml into application state. Each new session raises the online and hit counts under
 * the application lock, writes the new hit total back to the same file, sets empty login fields
 * and seeds the CurrentBar paging cookie that the listing pages read. Ending a session lowers the
 * online count again.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Data;

namespace ralvenia
{
    public class Global : System.Web.HttpApplication
    {

        /// <summary>
        /// If the counter file is missing or has no row, the catch falls back to zero counts so the
        /// arithmetic in Session_Start still works.
        /// </summary>
        protected void Application_Start(object sender, EventArgs e)
        {
            try
            {
                DataSet ds = new DataSet();
                ds.ReadXml(Server.MapPath("~/xml/counter.xml"));
                // Stored as the file's text; Session_Start turns it back into a number with
                // Convert.ToInt32 each time.
                Application["Hits"] = ds.Tables[0].Rows[0]["hits"].ToString();
            }
            catch (Exception ex)
            {
                Application["OnlineUsers"] = 0;
                Application["Hits"] = 0;
                Console.WriteLine(ex.Message);
            }
        }

        protected void Session_Start(object sender, EventArgs e)
        {
            // Empty strings rather than nulls let pages call ToString() on these entries and
            // compare them with "" without null checks.
            Session["username"] = "";
            Session["role"] = "";
            Session["memberID"] = "";
            Session["avatar"] = "";
            Session["Common_currentPageLink"] = "";
            Session["Common_articleTypeName"] = "";
            Session["Common_articleTypeID"] = "1";//quy ước la trang chủ luôn
            // The lock covers both counter updates and the file rewrite, so two sessions starting
            // together cannot read the same hit value or write the file at once. UnLock comes
            // after the catch, so it still runs when the file write fails.
            Application.Lock();
            // When startup succeeded, OnlineUsers was never set and is null here; Convert.ToInt32
            // turns null into 0, so the first session gives 1.
            Application["OnlineUsers"] = Convert.ToInt32(Application["OnlineUsers"]) + 1;
            Application["Hits"] = Convert.ToInt32(Application["Hits"]) + 1;
            
            try
            {
                DataSet ds = new DataSet();
                ds.ReadXml(Server.MapPath("~/xml/counter.xml"));
                ds.Tables[0].Rows[0]["hits"] = Application["Hits"].ToString();
                ds.WriteXml(Server.MapPath("~/xml/counter.xml"));
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            Application.UnLock();
            // Seeds the paging bar number at 1 for one day; the album and article pages parse this
            // cookie when stepping between bars.
            if (Request.Cookies["CurrentBar"]== null)
            {
                Response.Cookies["CurrentBar"].Value = "1";
                Response.Cookies["CurrentBar"].Expires = DateTime.Now.AddDays(1d);
            }

            // Uses reflection to reach HttpRuntime's non-public file change monitor and stop its
            // subdirectory monitoring. The early return covers runtimes where that property does
            // not exist.
            System.Reflection.PropertyInfo p = typeof(System.Web.HttpRuntime).GetProperty("FileChangesMonitor", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
            if (p == null) return; // Mono has no FileChangesMonitor
            object o = p.GetValue(null, null);
            System.Reflection.FieldInfo f = o.GetType().GetField("_dirMonSubdirs", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.Instance);
            object monitor = f.GetValue(o);
            System.Reflection.MethodInfo m = monitor.GetType().GetMethod("StopMonitoring", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            m.Invoke(monitor, new object[] { });
        }
        protected void Application_BeginRequest(Object sender, EventArgs e)
        {

        }

        protected void Application_AuthenticateRequest(Object sender, EventArgs e)
        {

        }

        protected void Application_Error(Object sender, EventArgs e)
        {

        }

        protected void Session_End(object sender, EventArgs e)
        {
            Application.Lock();
            // Mirrors the increment in Session_Start under the same lock.
            Application["OnlineUsers"] = Convert.ToInt32(Application["OnlineUsers"]) - 1;
            Application.UnLock();
        }

        protected void Application_End(object sender, EventArgs e)
        {
        }
    }
}
