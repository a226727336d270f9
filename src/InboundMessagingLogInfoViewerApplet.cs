using System;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Messaging;
using Welririx.Core.Web;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;

namespace Welririx.Core.Messaging
{
    /// <summary>
    /// Shows one InboxEntryLog in an Information tab and a MessageXml tab. The entry is picked by
    /// the key that InitView saves in state.
    /// </summary>
    public class InboundMessagingLogInfoViewerApplet : InfoViewerApplet
    {
        #region AppletResultCodes
        /// <summary>
        /// Codes attached to Results raised by this applet. They only have meaning here: 4 also
        /// appears in the to-do list applet with another meaning.
        /// </summary>
        public struct AppletResultCodes
        {
            public const long NULLComponent = 0;
            public const long FAILEDOperation = 1;
            public const long NULLControl = 2;
            public const long NOTFOUNDControl = 3;
            public const long NULLInboxEntryLogKey = 4;
        }
        #endregion

        #region Constants

        // Comp Name 
        private const string m_INBOXENTRYLOG = "InboxEntryLog";

        // State Name 
        private const string m_INBOXENTRYLOGKEY = "InboxEntryLogKey";

        // Window
        private const string m_INBOUNDMESSAGINGLOGINFOVIEWERPage = "InboundMessagingLogInfoViewer.aspx";
        /// <summary>
        /// These paths are appended to PagePath, so each starts with a slash.
        /// </summary>
        private const string _INFORMATIONTAB = "/InboundMessagingLogInfoViewer_Information.ascx";
        private const string _MESSAGEXMLTAB = "/InboundMessagingLogInfoViewer_MessageXml.ascx";
        /// <summary>
        /// Must match the ebXml field ID in InboundMessagingLogInfoViewer_MessageXml.
        /// </summary>
        private const string m_MESSAGEXMLEditBox = "ebXml";

        // Window Dimensions
        private const int _WIDTH = 800;
        /// <summary>
        /// The same 800 x 600 size is used for the viewer window and the formatted XML window.
        /// </summary>
        private const int _HEIGHT = 600;

        // Zenralio Code Name
        private const int accid_ModifyMessage = 42712;

        #endregion

        #region Abstract Method Implementations

        protected override string PageUrl
        {
            get
            {
                // For example, a PagePath of "/Messaging" gives
                // "/Messaging/InboundMessagingLogInfoViewer.aspx".
                return this.PagePath + "/" + m_INBOUNDMESSAGINGLOGINFOVIEWERPage;
            }
        }

        #endregion

        #region SetDefaultValue Rule

        /// <summary>
        /// Initializes the values of the match conditions used to open a new component.
        /// This is a default rule that applet will follow while entering new.
        /// </summary>
        protected override Result SetDefaultValues()
        {
            Result result = Result.Success;
            // The component is only added when the base defaults succeed.
            result += base.SetDefaultValues();

            if (result.IsSuccess)
            {
                // Add the record to the component collection.
                IInboxEntryLog componentInboxEntryLog = NewComponent<IInboxEntryLog>(CurrentUser);
                // When NewComponent returns null, nothing is added and the result stays Success.
                // Later lookups of m_INBOXENTRYLOG then find nothing, and rendering reports
                // NULLComponent.
                if (componentInboxEntryLog != null)
                {
                    CompList.Add(componentInboxEntryLog, m_INBOXENTRYLOG);
                }
            }

            return result;
        }

        #endregion


        protected override void CleanUpStateSettings()
        {
            base.CleanUpStateSettings();
            // Drops the saved log key along with the base state, so a later InitView starts
            // without it.
            this.ClearStateValue(m_INBOXENTRYLOGKEY);
        }


        #region View Initializer

        /// <summary>
        /// This method initializes inbound messaging log viewer.
        /// </summary>
        public Result InitView(object inboxEntryLogKey)
        {
            Result result = Result.Success;

            // A null key produces a NULLInboxEntryLogKey error, and no window is opened.
            if (inboxEntryLogKey != null)
            {
                result += InitInfoViewer(inboxEntryLogKey, m_INBOXENTRYLOG);

                // The key is saved before the window opens because
                // RenderInboundMessagingLogInfoViewerPage reads it back from state.
                if (result.IsSuccess)
                {
                    // Save the inbox entry log key in state.
                    this.SaveStateValue(m_INBOXENTRYLOGKEY, inboxEntryLogKey);
                    result += OpenWindow(this.PageUrl, _WIDTH, _HEIGHT);
                }
            }
            else
            {
                result += new Result(this, AppletResultCodes.NULLInboxEntryLogKey, ResultSeverity.Error, "Invalid Inbox Entry Log Key in InitView()");
            }

            return result;
        }

        /// <summary>
        /// This method renders the inbound messaging viewer by populating its child controls
        /// with data.
        /// </summary>
        protected override Result InitialLoad()
        {
            Result result = Result.Success;

            // Load common controls.
            result += base.InitialLoad();

            // Only render if all pages and fields that are needed loaded correctly
            if (result.IsSuccess)
            {
                // Load Inbound Entry Log Detail tab.
                result += this.RenderInboundMessagingLogInfoViewerPage();
            }

            return result;
        }
        #endregion

        #region Tab Event Handlers

        /// <summary>
        /// Dummies function to avoid ecliptic error on applet when tab change
        /// </summary>
        public Result DummyTabFill(params object[] keys)
        {
            // Always returns Success and does nothing.
            Result result = Result.Success;
            return result;
        }

        /// <summary>
        /// Handler for Select event of Information tab.
        /// </summary>
        public Result OnSelectInformationTab(params object[] keys)
        {
            Result result = Result.Success;

            // The tab is only filled when keys holds more than NullDefault.IntDefault entries.
            // keys[0] is taken as the page name; otherwise nothing happens and Success is
            // returned.
            if (keys.Length > NullDefault.IntDefault)
            {
                string pageName = Converter.CastToString(keys[0]);

                // Disable Edit Button For tab Information
                result += DisableNavigationButton("btnEdit", true);

                result += this.FillTab(base.VContext.SourceID, pageName, this.PagePath + _INFORMATIONTAB);
            }

            return result;
        }

        /// <summary>
        /// Handler for Select event of MessageXml tab.
        /// </summary>
        public Result OnSelectXmlTab(params object[] keys)
        {
            Result result = Result.Success;

            if (keys.Length > NullDefault.IntDefault)
            {
                string pageName = Converter.CastToString(keys[0]);

                // Enable Edit Button For tab MessageXml
                result += DisableNavigationButton("btnEdit", false);

                result += this.FillTab(base.VContext.SourceID, pageName, this.PagePath + _MESSAGEXMLTAB);
            }

            return result;
        }

        /// <summary>
        /// Opens MessageXmlViewer.aspx on the entry's Xml.MessageData property. The moniker and key
        /// are URL-encoded. With no component in CompList, nothing is opened and Success is
        /// returned.
        /// </summary>
        public Result OnShowFormattedXml()
        {
            // Create the result.
            Result result = Result.Success;

            // Get the inbox entry log
            IInboxEntryLog inboxEntryLog = CompList.GetByID(m_INBOXENTRYLOG) as IInboxEntryLog;

            // Add command to open new non-welririx window
            if (inboxEntryLog != null)
            {
                // Build an absolute url
                string path = HttpUtility.UrlCombine(this.PagePath, string.Format("MessageXmlViewer.aspx?moniker={0}&property={1}&key={2}",
                    HttpUtility.UrlEncode(inboxEntryLog.MonikerName),
                    "Xml.MessageData",
                    HttpUtility.UrlEncode(Converter.CastToString(inboxEntryLog.PrimaryKey))));
                // Add the command to the page
                result = Page.AddCommand(new CmdOpenNonWelririxWindow(path, _WIDTH, _HEIGHT, false, false));
            }

            // Return the result.
            return result;
        }

        /// <summary>
        /// When ValidatePageControls returns false, nothing is saved and Success is returned.
        /// </summary>
        public override Result DefaultUpdateRule()
        {
            Result result = Result.Success;

            // Validate Page Controls
            if (ValidatePageControls())
            {
                IInboxEntryLog inboundMessagingLogInfoViewerInboxEntryLog = CompList.GetByID(m_INBOXENTRYLOG) as IInboxEntryLog;

                // Update the modified properties.
                if (inboundMessagingLogInfoViewerInboxEntryLog != null && inboundMessagingLogInfoViewerInboxEntryLog.InboxEntryLogKey >= 1) //1 += componenet is saved.
                {
                    // Stamped with local server time.
                    inboundMessagingLogInfoViewerInboxEntryLog.MessageModifiedDateTime = DateTime.Now;
                    inboundMessagingLogInfoViewerInboxEntryLog.MessageModifiedBy = CurrentUser.UserName;
                }
                // Update the record and databind the controls.
                if (result.IsSuccess)
                {
                    result += base.DefaultUpdateRule();
                }
            }
            return result;
        }
        #endregion

        #region Methods

        /// <summary>
        /// The method
        ///		1) retrieves inbound entry log's key from State
        ///		2) assigns it to the InboxEntryLogKey property of the InboxEntryLog component
        ///		3) loads the InboxEntryLog component
        /// </summary>
        private Result RenderInboundMessagingLogInfoViewerPage()
        {
            Result result = Result.Success;

            // Load the InboxEntryLog Component
            IInboxEntryLog componentInboxEntryLog = CompList.GetByID(m_INBOXENTRYLOG) as IInboxEntryLog;

            // A missing component is an error. A missing key loads nothing and still returns
            // Success.
            if (componentInboxEntryLog != null)
            {
                // Load the InboxEntryLog component with the appropriate keys
                object inboxEntryLogKey = GetStateValue(m_INBOXENTRYLOGKEY);
                if (inboxEntryLogKey != null)
                {
                    // The state value is converted to long before the load.
                    componentInboxEntryLog.InboxEntryLogKey = Converter.CastToLong(inboxEntryLogKey);
                    // Load the component.
                    result += componentInboxEntryLog.LoadByKey();
                }
            }
            else
            {
                result += new Result(this, AppletResultCodes.NULLComponent, ResultSeverity.Error, "Null object InboxEntryLog in CompList in RenderInboundMessagingLogInfoViewerPage().");
            }

            return result;

        }

        /// <summary>
        /// Disables/Enables the button id by name
        /// </summary>
        private Result DisableNavigationButton(string buttonName, bool disable)
        {
            Result result = Result.Success;

            // Disable the button
            result += this.Page.AddCommand(new CmdSetInternalButtonDisabled(buttonName, disable));

            return result;
        }

        #endregion
    }
}
