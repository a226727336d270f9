using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml;
using Welririx.Core;
using Welririx.Core.AccessControl;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.Core.Data.Mapping;
using Welririx.Core.Messaging;
using Welririx.Core.Security;
using Welririx.Core.ServerServices;

namespace Welririx.Core.Messaging
{
    /// <summary>
    /// Derives from System.Web.UI.Page directly. The response body is only the XML document written
    /// by WriteXmlResponse.
    /// </summary>
    public class MessageXmlViewer : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected void Page_Load(object sender, System.EventArgs e)
        {
            
            // Get the xml document from the message xml value. 
            XmlDocument document = this.GetDocumentFromValue();

            // Return the xml response to the client
            this.WriteXmlResponse(document);
        }

        private void WriteXmlResponse(XmlDocument document)
        {
            // Clearing drops anything already buffered, so the body holds only the serialized
            // document.
            this.Response.Clear();
            this.Response.ContentType = "application/xml";
            this.Response.ContentEncoding = System.Text.Encoding.UTF8;
            this.Response.Charset = "UTF-8";
            this.Response.Cache.SetCacheability(HttpCacheability.NoCache);
            // The response is not cached, but the browser may keep it in history for back
            // navigation.
            this.Response.Cache.SetAllowResponseInBrowserHistory(true);
            document.Save(this.Response.Output);
            // End stops the page lifecycle here, so no page markup follows the XML. This call sits
            // outside the try in GetDocumentFromValue, so that catch never sees the abort.
            this.Response.End();
        }

        private XmlDocument GetDocumentFromValue()
        {
            XmlDocument document = null;
            try
            {
                string value = this.GetPropertyValue();
                document = new XmlDocument();
                // With no resolver, external DTDs and entities are not fetched while loading.
                document.XmlResolver = null;

                // A blank or whitespace value returns an Error document instead of reaching
                // LoadXml.
                if (!string.IsNullOrWhiteSpace(value))
                    document.LoadXml(value);
                else
                {
                    XmlElement error = document.AppendChild(document.CreateElement("Error")) as XmlElement;
                    error.InnerText = "Unable to show formatted xml. There was no data found to show.";
                }
            }
            catch (Exception ex)
            {
                // Return the xml of the exception result to the client
                document = new XmlDocument();
                // A fresh document is used so nothing from the failed load attempt is returned.
                XmlElement error = document.AppendChild(document.CreateElement("Error")) as XmlElement;
                // Do not expose the exception (ex.Message) to the client application, this information may be confidential.
                error.InnerText = "An unhandled exception has occurred, contact Support and include the application's log for further assistance.";

                // Log exception detail for support (the exception message stays in the logged result, only referenced for support)
                new Result(-1, ResultSeverity.Error, ex);
            }

            return document;
        }


        private string GetPropertyValue()
        {
            string value = "";

            // Get the query items from the url
            string moniker = this.GetQueryItem("moniker");
            string property = this.GetQueryItem("property");
            string key = this.GetQueryItem("key");

            // Create a new instance of the componenet and load it by the key
            IComponent component = ServerApplication.NewComponent(moniker, UserSecurityService.CurrentUser);
            SchemaTable table = component.GetTheSchemaTable();
            // Only tables with exactly one primary key column are accepted. Composite or keyless
            // tables throw, and the caller turns that into an Error document.
            if (table.PrimaryKeyColl.Count == 0 || table.PrimaryKeyColl.Count > 1)
                throw new System.NotSupportedException("Only components with 1 key column are supported");

            SchemaColumn column = table.Columns.Single(x => x.IsPrimary);
            // The query-string key text is converted to the primary key column's type before it is
            // assigned.
            object primaryKeyValue = Welririx.Core.Data.Mapping.CommonMapperUtils.MapValue(column, Converter.CastToString(key));
            component.PrimaryKey = primaryKeyValue;
            // The property is read only after a successful load. A failed load throws
            // ResultException.
            Result result = component.LoadByKey();

            // Return the value of the property if the load succeeds
            if (result.IsSuccess)
                value = Converter.CastToString(component.GetProperty(property));
            else
                throw new ResultException(result);

            return value;
        }

        /// <summary>
        /// A missing or blank parameter throws NullReferenceException, which GetDocumentFromValue
        /// catches.
        /// </summary>
        private string GetQueryItem(string key)
        {
            string value = Request.QueryString[key];
            if (string.IsNullOrWhiteSpace(value))
                throw new System.NullReferenceException(string.Format("Could not find value for key: '{0}'.", key));

            return value;
        }
    }
}
