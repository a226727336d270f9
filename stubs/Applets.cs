// Stand-in for the Welririx platform's applets (Welririx.UI.Web): the base classes the messaging
// applets derive from, their state values, components, views and control values. The desktop that
// hosts them is in Desktop.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Control = System.Web.UI.Control;
using Welririx.Core;
using Welririx.Core.AccessControl;
using Welririx.Core.Business;
using Welririx.Core.Security;
using Welririx.UI.Web.Controls;

namespace Welririx.UI.Web
{
    public enum PageValidationMode
    {
        None,
        Full
    }

    /// <summary>
    ///   An applet's components by id.
    /// </summary>
    public class ComponentList : IEnumerable
    {
        private readonly Dictionary<string, object> _components = new Dictionary<string, object>();

        public void Add(object component, string id)
        {
            _components[id] = component;
        }

        public object GetByID(string id)
        {
            object component;
            _components.TryGetValue(id, out component);
            return component;
        }

        public IEnumerator GetEnumerator()
        {
            return _components.Values.GetEnumerator();
        }
    }

    /// <summary>
    ///   What the client posted with an event: the control it came from and every control's value by decorated id.
    /// </summary>
    public class ViewContext
    {
        public string SourceID { get; internal set; }
        public IDictionary ControlValues { get; internal set; }
    }

    public interface IToDoList
    {
        Result InitializeToDoListGrid(Grid grid, IAccessUser user, StringDictionary parameters);
        Result OnValidate();
        Result PopulateToDoListActionCommands(MenuCommandCollection commands);
        Result UpdateToDoListGrid(string gridId, GridState gridState, IAccessUser user, StringDictionary parameters);
    }

    /// <summary>
    ///   An applet with views: it opens windows and tabs from .aspx/.ascx files and answers their events.
    /// </summary>
    public abstract class VisualApplet
    {
        private readonly Dictionary<string, object> _state = new Dictionary<string, object>();
        private readonly ComponentList _compList = new ComponentList();
        private readonly ViewContext _context = new ViewContext { ControlValues = new Hashtable() };

        internal Desktop Desktop { get; set; }

        internal ViewContext Context
        {
            get { return _context; }
        }

        protected PageValidationMode PageValidationMode { get; set; }

        protected ComponentList CompList
        {
            get { return _compList; }
        }

        protected ViewContext VContext
        {
            get { return _context; }
        }

        protected IAccessUser CurrentUser
        {
            get { return UserSecurityService.CurrentUser; }
        }

        protected string PagePath
        {
            get { return ServerApplication.Settings["PagePath"]; }
        }

        protected virtual string PageUrl
        {
            get { return null; }
        }

        /// <summary>
        ///   The page of the applet's first window.
        /// </summary>
        protected Page Page
        {
            get { return Desktop.Views(this).OfType<Page>().FirstOrDefault(); }
        }

        #region Life cycle

        protected virtual Result SetDefaultValues()
        {
            return Result.Success;
        }

        public virtual Result InitView()
        {
            return Result.Success;
        }

        protected virtual Result InitialLoad()
        {
            return Result.Success;
        }

        protected virtual void CleanUpStateSettings()
        {
        }

        internal Result HostSetDefaultValues()
        {
            return SetDefaultValues();
        }

        internal Result HostInitialLoad()
        {
            return InitialLoad();
        }

        internal void HostCleanUp()
        {
            CleanUpStateSettings();
        }

        #endregion Life cycle

        #region State values

        protected void SaveStateValue(string name, object value)
        {
            _state[name] = value;
        }

        protected object GetStateValue(string name)
        {
            object value;
            _state.TryGetValue(name, out value);
            return value;
        }

        protected T GetStateValue<T>(string name)
        {
            return (T)GetStateValue(name);
        }

        protected void ClearStateValue(string name)
        {
            _state.Remove(name);
        }

        #endregion State values

        #region Components

        /// <summary>
        ///   Creates the component class of T: T itself, or for an interface IName the class Name beside it.
        /// </summary>
        protected T NewComponent<T>(IAccessUser user) where T : class
        {
            Type type = typeof(T);
            string moniker = type.IsInterface ? type.Namespace + "." + type.Name.Substring(1) : type.FullName;
            return ServerApplication.CreateComponent(moniker, user) as T;
        }

        /// <summary>
        ///   Shows each bound edit box's component property.
        /// </summary>
        internal void BindControls()
        {
            foreach (EditBox box in Desktop.Views(this).SelectMany(Desktop.Descendants).OfType<EditBox>().Where(b => b.Bind != null))
            {
                string[] bind = box.Bind.Split(new[] { '.' }, 2);
                IComponent component = CompList.GetByID(bind[0]) as IComponent;
                if (component != null)
                {
                    box.Text = Converter.CastToString(component.GetProperty(bind[1]));
                }
            }
        }

        #endregion Components

        #region Views

        protected Result SetViewPage(string url)
        {
            return Desktop.RequestWindow(this, url);
        }

        protected Result OpenWindow(string url, int width, int height)
        {
            return Desktop.RequestWindow(this, url);
        }

        protected Result SetViewTabTitle(string title)
        {
            return Desktop.Report("title: " + title);
        }

        protected Result OpenMessageBox(string text)
        {
            return Desktop.Report("message: " + text);
        }

        protected Result CallChildApplet(string moniker, object parameters, object[] args)
        {
            return Desktop.Open(moniker, args);
        }

        /// <summary>
        ///   Loads a tab's view into the tab page with the id sourceId.
        /// </summary>
        protected Result FillTab(string sourceId, string pageName, string url)
        {
            TabPage tab = FindControl(sourceId) as TabPage;
            if (tab == null)
            {
                return new Result(this, 0, ResultSeverity.Error, "No tab page " + sourceId + " in FillTab().");
            }

            foreach (Control content in tab.Controls.Cast<Control>().Where(c => !(c is Command)).ToList())
            {
                tab.Controls.Remove(content);
            }
            tab.Controls.Add(ViewReader.Read(Desktop.ViewFile(url)));
            BindControls();
            return Result.Success;
        }

        #endregion Views

        #region Controls

        protected internal string GetDecoratedName(string id)
        {
            return Converter.CastToString(GetStateValue("DecoratorId")) + id;
        }

        /// <summary>
        ///   Finds a control of the applet's views by its id, with or without the decorator.
        /// </summary>
        protected Control FindControl(string id)
        {
            string decorator = GetDecoratedName("");
            string plainId = decorator.Length > 0 && id.StartsWith(decorator) ? id.Substring(decorator.Length) : id;
            return Desktop.Views(this).SelectMany(Desktop.Descendants).FirstOrDefault(c => c.ID == plainId);
        }

        protected object GetControlValue(string name)
        {
            return VContext.ControlValues[name];
        }

        protected object GetControlValueContaining(string name)
        {
            return VContext.ControlValues.Keys.Cast<string>().Where(k => k.Contains(name)).Select(k => VContext.ControlValues[k]).FirstOrDefault();
        }

        protected Result SetControlValue(string name, object value)
        {
            Control control = FindControl(name);
            if (control == null)
            {
                return new Result(this, 0, ResultSeverity.Error, "No control " + name + " in SetControlValue().");
            }

            VContext.ControlValues[name] = value;
            return Page.AddCommand(new CmdSetControlValue(control.ID, value));
        }

        protected Result SetControlValueContaining(string name, object value)
        {
            return SetControlValue(VContext.ControlValues.Keys.Cast<string>().FirstOrDefault(k => k.Contains(name)) ?? name, value);
        }

        #endregion Controls
    }

    /// <summary>
    ///   An applet that shows one component in a window with tabs and saves what is edited there.
    /// </summary>
    public abstract class InfoViewerApplet : VisualApplet
    {
        protected Result InitInfoViewer(object key, string componentId)
        {
            IComponent component = CompList.GetByID(componentId) as IComponent;
            if (component == null)
            {
                return new Result(this, 0, ResultSeverity.Error, "No component " + componentId + " in InitInfoViewer().");
            }

            component.PrimaryKey = key;
            return Result.Success;
        }

        /// <summary>
        ///   The views declare no validators: the page's controls are valid.
        /// </summary>
        protected bool ValidatePageControls()
        {
            return true;
        }

        /// <summary>
        ///   Puts each editable bound edit box's text into its component, saves the components and shows them again.
        /// </summary>
        public virtual Result DefaultUpdateRule()
        {
            Result res = Result.Success;

            foreach (EditBox box in Desktop.Views(this).SelectMany(Desktop.Descendants).OfType<EditBox>().Where(b => b.Bind != null && !b.ReadOnly))
            {
                string[] bind = box.Bind.Split(new[] { '.' }, 2);
                ((IComponent)CompList.GetByID(bind[0])).SetProperty(bind[1], box.Text);
            }
            foreach (IComponent component in CompList)
            {
                res += component.Save();
            }

            BindControls();
            return res;
        }
    }
}
