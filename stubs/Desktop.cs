// Stand-in for the Welririx platform's desktop, the host program that runs applets: it opens them,
// loads their windows and tabs from the .aspx/.ascx views, passes on what a person types, selects
// and clicks, applies the commands the applets add as a client would, and reports what happened.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Web.UI;
using Page = Welririx.UI.Web.Controls.Page;
using Button = Welririx.UI.Web.Controls.Button;
using CheckBox = Welririx.UI.Web.Controls.CheckBox;
using System.Web.UI.WebControls;
using Welririx.Core;
using Welririx.Core.Security;
using Welririx.UI.Web.Controls;

namespace Welririx.UI.Web
{
    public class Desktop
    {
        private readonly List<Window> _windows = new List<Window>();
        private readonly List<KeyValuePair<VisualApplet, string>> _requested = new List<KeyValuePair<VisualApplet, string>>();

        /// <summary>
        ///   What happened since the output was last cleared, a line each.
        /// </summary>
        public List<string> Output { get; } = new List<string>();

        private class Window
        {
            public VisualApplet Applet;
            public Control Root;
            public string Url;
            public MenuCommandCollection ToDoMenu;
        }

        #region What a person does

        /// <summary>
        ///   Opens an applet: SetDefaultValues, InitView(args), the window it asks for, InitialLoad, the first tabs.
        /// </summary>
        public Result Open(string moniker, params object[] args)
        {
            VisualApplet applet;
            return Start(moniker, args, out applet);
        }

        /// <summary>
        ///   Opens a to-do list applet in a grid, with its action menu.
        /// </summary>
        public Result OpenToDoList(string moniker)
        {
            VisualApplet applet;
            Result res = Start(moniker, new object[0], out applet);
            IToDoList toDoList = (IToDoList)applet;
            Window window = new Window { Applet = applet, Root = new Grid { ID = "grdToDoList" }, Url = moniker, ToDoMenu = new MenuCommandCollection() };
            _windows.Add(window);

            res += Run(applet, null, () => toDoList.InitializeToDoListGrid((Grid)window.Root, UserSecurityService.CurrentUser, new StringDictionary()));
            res += toDoList.PopulateToDoListActionCommands(window.ToDoMenu);
            Report("menu: " + string.Join(" | ", window.ToDoMenu.Select(m => m.Text)));
            return res;
        }

        /// <summary>
        ///   Types into an edit box, ticks a check box or picks a drop-down value.
        /// </summary>
        public void Set(string id, string value)
        {
            SetValue(Find(id).Value, value);
        }

        public void Select(string gridId, params string[] keys)
        {
            GridState state = ((Grid)Find(gridId).Value).State;
            state.SelectedRows.Clear();
            state.SelectedRows.AddRange(keys.Select(k => state.Rows.First(r => r.Key == k)));
        }

        /// <summary>
        ///   Runs the commands in a control's markup; a grid's are its double-click.
        /// </summary>
        public Result Click(string id)
        {
            KeyValuePair<Window, Control> found = Find(id);
            Window window = found.Key;
            WebControl control = found.Value as WebControl;
            if (control != null && !control.Enabled)
            {
                return Report(id + " is disabled");
            }

            Result res = Result.Success;
            foreach (Command command in found.Value.Controls.OfType<Command>().ToList())
            {
                CmdCallAppletMethod call = command as CmdCallAppletMethod;
                if (call != null)
                {
                    res += Run(window.Applet, id, () => Invoke(window.Applet, call.Method, call.PageName == null ? new object[0] : new object[] { call.PageName }));
                }
                else if (command is CmdUpdateComponent)
                {
                    res += Run(window.Applet, id, ((InfoViewerApplet)window.Applet).DefaultUpdateRule);
                }
                else if (command is CmdCloseWindow)
                {
                    Close(window);
                }
            }
            return res;
        }

        /// <summary>
        ///   Runs a menu item of an action button or of a to-do list (OnValidate first; the item gets the grid id).
        /// </summary>
        public Result Menu(string text)
        {
            foreach (Window window in Enumerable.Reverse(_windows))
            {
                MenuCommand item = (window.ToDoMenu ?? new MenuCommandCollection()).Concat(Descendants(window.Root).OfType<Button>().SelectMany(b => b.MenuItems))
                    .FirstOrDefault(m => m.Text == text);
                if (item != null && window.ToDoMenu != null)
                {
                    IToDoList toDoList = (IToDoList)window.Applet;
                    return Run(window.Applet, window.Root.ID, () =>
                    {
                        Result res = toDoList.OnValidate();
                        return res.IsSuccess ? res + Invoke(window.Applet, item.Method, window.Root.ID) : res;
                    });
                }
                if (item != null)
                {
                    return Run(window.Applet, null, () => Invoke(window.Applet, item.Method));
                }
            }
            throw new ArgumentException("No menu item " + text + ".");
        }

        /// <summary>
        ///   Opens the zoom applet of a grid cell with the value of the column's zoom column.
        /// </summary>
        public Result Zoom(string gridId, string columnId, string key)
        {
            Grid grid = (Grid)Find(gridId).Value;
            GridColumn column = grid.Columns.OfType<GridColumn>().First(c => c.ID == columnId);
            return Open(column.Zoom, grid.State.Rows.First(r => r.Key == key).Cells[column.ZoomColumn].Value);
        }

        public Result Refresh(string gridId)
        {
            KeyValuePair<Window, Control> found = Find(gridId);
            return Run(found.Key.Applet, gridId, () => ((IToDoList)found.Key.Applet).UpdateToDoListGrid(gridId, ((Grid)found.Value).State, UserSecurityService.CurrentUser, new StringDictionary()));
        }

        /// <summary>
        ///   Reports the top window's controls, or one control; a grid reports its rows (selected ones marked *).
        /// </summary>
        public void Show(string id = null)
        {
            Window top = _windows.Last();
            if (id == null)
            {
                Report("window: " + top.Url);
            }
            foreach (Control control in id == null ? Descendants(top.Root).Skip(1).Where(c => c.ID != null && !(c is Command) && !(c is GridColumn)) : new[] { Find(id).Value })
            {
                Grid grid = control as Grid;
                Button button = control as Button;
                WebControl web = control as WebControl;
                Report(control.ID + ": " + (grid != null ? string.Join(" | ", grid.Columns.OfType<GridColumn>().Select(c => c.ID))
                    : Converter.CastToString(ValueOf(control) ?? (control as ITextControl)?.Text ?? (control as TabPage)?.Text))
                    + (web != null && !web.Enabled ? " (disabled)" : "")
                    + (button != null && button.MenuItems.Count > 0 ? " menu: " + string.Join(" | ", button.MenuItems.Select(m => m.Text)) : "")
                    + (control is DropDownBox ? " of " + string.Join(" | ", ((DropDownBox)control).Items.Cast<ListItem>().Select(i => i.Value)) : ""));
                foreach (GridState.GridRow row in grid != null ? grid.State.Rows : new List<GridState.GridRow>())
                {
                    Report((grid.State.SelectedRows.Contains(row) ? "* " : "  ") + string.Join(" | ", row.Cells.Select(c => Converter.CastToString(c.Value))));
                }
            }
        }

        public void Close()
        {
            Close(_windows.Last());
        }

        #endregion What a person does

        #region What the applets ask for

        internal IEnumerable<Control> Views(VisualApplet applet)
        {
            return _windows.Where(w => w.Applet == applet).Select(w => w.Root);
        }

        internal Result RequestWindow(VisualApplet applet, string url)
        {
            _requested.Add(new KeyValuePair<VisualApplet, string>(applet, url));
            return Result.Success;
        }

        internal Result Report(string line)
        {
            Output.Add(line);
            return Result.Success;
        }

        /// <summary>
        ///   The view file of a page URL: its file name in the program's folder, where the build puts the views.
        /// </summary>
        internal string ViewFile(string url)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Path.GetFileName(url.Split('?')[0]));
        }

        internal static IEnumerable<Control> Descendants(Control control)
        {
            return new[] { control }.Concat(control.Controls.Cast<Control>().SelectMany(Descendants));
        }

        #endregion What the applets ask for

        #region Running the applets

        private Result Start(string moniker, object[] args, out VisualApplet applet)
        {
            VisualApplet created = (VisualApplet)Activator.CreateInstance(ServerApplication.FindType(moniker));
            created.Desktop = this;
            applet = created;
            return Run(created, null, () =>
            {
                Result res = created.HostSetDefaultValues();
                return res.IsSuccess ? res + Invoke(created, "InitView", args) : res;
            });
        }

        /// <summary>
        ///   Calls a rule as the client's post would, with the control values, then reports its failures,
        ///   applies the commands it added and opens the windows it asked for.
        /// </summary>
        private Result Run(VisualApplet applet, string sourceId, Func<Result> rule)
        {
            applet.Context.SourceID = sourceId;
            applet.Context.ControlValues.Clear();
            foreach (Control control in Views(applet).SelectMany(Descendants).Where(c => c.ID != null))
            {
                object value = ValueOf(control);
                if (value != null)
                {
                    applet.Context.ControlValues[applet.GetDecoratedName(control.ID)] = value;
                }
            }

            Result res = rule();
            foreach (Result failed in res.GetFailedResults())
            {
                Report("failed: " + failed.Severity + " " + failed.Code + ": " + failed.Description);
            }

            foreach (Window window in _windows.ToList())
            {
                Page page = window.Root as Page;
                foreach (Command command in page != null ? page.Commands.ToList() : new List<Command>())
                {
                    page.Commands.Remove(command);
                    Apply(window, command);
                }
            }

            while (_requested.Count > 0)
            {
                KeyValuePair<VisualApplet, string> request = _requested[0];
                _requested.RemoveAt(0);
                Window window = new Window { Applet = request.Key, Root = ViewReader.Read(ViewFile(request.Value)), Url = request.Value };
                _windows.Add(window);
                Report("window: " + request.Value);

                Run(request.Key, null, request.Key.HostInitialLoad);
                request.Key.BindControls();
                foreach (TabPane pane in Descendants(window.Root).OfType<TabPane>())
                {
                    Click(pane.Controls.OfType<TabPage>().First().ID);
                }
            }

            return res;
        }

        private void Apply(Window window, Command command)
        {
            CmdSetInternalButtonDisabled disable = command as CmdSetInternalButtonDisabled;
            CmdSetActionButtonMenuItems menu = command as CmdSetActionButtonMenuItems;
            CmdSetControlValue set = command as CmdSetControlValue;
            CmdOpenNonWelririxWindow open = command as CmdOpenNonWelririxWindow;
            if (disable != null)
            {
                ((WebControl)Descendants(window.Root).First(c => c.ID == disable.ButtonId)).Enabled = !disable.Disabled;
                Report(disable.ButtonId + (disable.Disabled ? " disabled" : " enabled"));
            }
            else if (menu != null)
            {
                ((Button)Descendants(window.Root).First(c => c.ID == menu.ButtonId)).MenuItems = menu.MenuItems;
                Report(menu.ButtonId + " menu: " + string.Join(" | ", menu.MenuItems.Select(m => m.Text)));
            }
            else if (set != null)
            {
                SetValue(Descendants(window.Root).First(c => c.ID == set.ControlId), set.Value);
                Report(set.ControlId + " = " + Converter.CastToString(set.Value));
            }
            else if (open != null)
            {
                Report("open: " + open.Url);
            }
        }

        /// <summary>
        ///   Calls an applet's method by name; a params object[] method gets the arguments as its keys.
        /// </summary>
        private static Result Invoke(VisualApplet applet, string method, params object[] args)
        {
            MethodInfo target = applet.GetType().GetMethods().First(m => m.Name == method && (m.GetParameters().Length == args.Length || IsParams(m)));
            return (Result)target.Invoke(applet, IsParams(target) ? new object[] { args } : args);
        }

        private static bool IsParams(MethodInfo method)
        {
            return method.GetParameters().Length == 1 && method.GetParameters()[0].IsDefined(typeof(ParamArrayAttribute));
        }

        private KeyValuePair<Window, Control> Find(string id)
        {
            foreach (Window window in Enumerable.Reverse(_windows))
            {
                Control control = Descendants(window.Root).FirstOrDefault(c => c.ID == id);
                if (control != null)
                {
                    return new KeyValuePair<Window, Control>(window, control);
                }
            }
            throw new ArgumentException("No control " + id + ".");
        }

        private void Close(Window window)
        {
            _windows.Remove(window);
            Report("closed: " + window.Url);
            if (!_windows.Any(w => w.Applet == window.Applet))
            {
                window.Applet.HostCleanUp();
            }
        }

        private static object ValueOf(Control control)
        {
            return control is EditBox ? ((EditBox)control).Text
                : control is CheckBox ? ((CheckBox)control).Checked
                : control is DropDownBox ? ((DropDownBox)control).SelectedValue
                : control is Grid ? ((Grid)control).State
                : control is SearchRange ? (object)control : null;
        }

        private static void SetValue(Control control, object value)
        {
            if (control is CheckBox)
            {
                ((CheckBox)control).Checked = Convert.ToBoolean(value);
            }
            else if (control is DropDownBox)
            {
                ((DropDownBox)control).SelectedValue = Converter.CastToString(value);
            }
            else
            {
                ((ITextControl)control).Text = Converter.CastToString(value);
            }
        }

        #endregion Running the applets
    }

    /// <summary>
    ///   Reads a view as ASP.NET would: the uie: controls by tag name (any case; tags with no class are
    ///   skipped, their children kept), nested, with their attributes; then the Inherits class, its fields filled by id.
    /// </summary>
    internal static class ViewReader
    {
        /// <summary>
        /// Only double-quoted attribute values are matched here. ASP.NET also accepts single-quoted
        /// values.
        /// </summary>
        private static readonly Regex _tag = new Regex(@"<(/?)uie:(\w+)((?:\s+[\w-]+\s*=\s*""[^""]*"")*)\s*(/?)>", RegexOptions.IgnoreCase);
        private static readonly Regex _attribute = new Regex(@"([\w-]+)\s*=\s*""([^""]*)""");

        internal static Control Read(string file)
        {
            string markup = File.ReadAllText(file);
            Control root = (Control)Activator.CreateInstance(ServerApplication.FindType(Regex.Match(markup, @"Inherits=""([^""]+)""").Groups[1].Value));
            Stack<Control> open = new Stack<Control>();
            open.Push(root);

            foreach (Match tag in _tag.Matches(markup))
            {
                if (tag.Groups[1].Length > 0)
                {
                    // Any closing tag pops the innermost open control, whatever its name. ASP.NET
                    // instead reports a closing tag that doesn't match the open one as a parse
                    // error.
                    open.Pop();
                    continue;
                }

                Type type = typeof(Command).Assembly.GetTypes().FirstOrDefault(t => t.Namespace == typeof(Command).Namespace
                    && typeof(Control).IsAssignableFrom(t) && string.Equals(t.Name, tag.Groups[2].Value, StringComparison.OrdinalIgnoreCase));
                // A uie: tag with no matching control class is skipped here and its children go to
                // the enclosing control. ASP.NET fails the parse with an unknown server tag error.
                Control control = type == null ? null : (Control)Activator.CreateInstance(type);
                if (control != null)
                {
                    foreach (Match attribute in _attribute.Matches(tag.Groups[3].Value))
                    {
                        PropertyInfo property = type.GetProperty(attribute.Groups[1].Value, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                        // An attribute that names no writable property is ignored here, where
                        // ASP.NET reports a parse error.
                        if (property != null && property.CanWrite)
                        {
                            property.SetValue(control, TypeDescriptor.GetConverter(property.PropertyType).ConvertFromInvariantString(attribute.Groups[2].Value));
                        }
                    }
                    open.Peek().Controls.Add(control);
                }
                if (tag.Groups[4].Length == 0)
                {
                    open.Push(control ?? open.Peek());
                }
            }

            foreach (FieldInfo field in root.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly))
            {
                Control control = Desktop.Descendants(root).FirstOrDefault(c => c.ID == field.Name);
                if (field.FieldType.IsInstanceOfType(control))
                {
                    field.SetValue(root, control);
                }
            }
            return root;
        }
    }
}
