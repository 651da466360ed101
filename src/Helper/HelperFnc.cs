/*
 * Provides a GUID-format check for strings and a way to run jQuery code on an ASP.NET Web Forms
 * page. The code is wrapped in a document-ready handler and registered as a client script block.
 * Registration goes through ScriptManager during an asynchronous postback and through ClientScript
 * otherwise.
 */
using System;
using System.Text;
using System.Web.UI;
using System.Text.RegularExpressions;
using System.Configuration;
using System.Web;

namespace Helper
{
    public static class Helper
    {
        /// <summary>
        /// Accepts 8-4-4-4-12 groups of hex digits with each brace optional on its own, so a GUID
        /// with only an opening brace also matches; a form without hyphens does not.
        /// </summary>
        static Regex isGuid = new Regex(@"^(\{){0,1}[0-9a-fA-F]{8}\-[0-9a-fA-F]{4}\-[0-9a-fA-F]{4}\-[0-9a-fA-F]{4}\-[0-9a-fA-F]{12}(\}){0,1}$", RegexOptions.Compiled);
        public static bool IsGuid(string candidate)
        {
            if (candidate != null && isGuid.IsMatch(candidate))
                return true;
            return false;
        }
    }

    public static class Javascript
    {
        public static string getjQueryCode(string jsCodetoRun, Page page)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("$(document).ready(function() {");
            sb.AppendLine(jsCodetoRun);
            sb.AppendLine(" });");

            return sb.ToString();
        }

        /// <summary>
        /// A new GUID key per call keeps repeated calls from being dropped as duplicates, since a
        /// block whose type and key are already registered is not added again.
        /// </summary>
        public static void runjQueryCode(string jsCodetoRun, Page page)
        {
            ScriptManager sm = ScriptManager.GetCurrent(page);
            if (sm != null && sm.IsInAsyncPostBack)
            {
                //The page is in an AJAX Postback, therefore he js code won't be run otherwise:
                ScriptManager.RegisterClientScriptBlock(page, typeof(Page), Guid.NewGuid().ToString(), getjQueryCode(jsCodetoRun, page), true);
            }
            else
            {
                // No AJAX page, use normal code:
                page.ClientScript.RegisterClientScriptBlock(typeof(Page), Guid.NewGuid().ToString(), getjQueryCode(jsCodetoRun, page), true);
            }
        }

        public static void redirectToDefaultTab(Page page)
        {
            // The client-side redirect function must be defined on the page for this to work.
            runjQueryCode(" redirect('" + ConfigurationManager.AppSettings["tabUrlHTC"] + "');", page);
        }
    }
}
