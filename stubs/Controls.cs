// Stand-in for the Welririx platform's web controls and client commands (Welririx.UI.Web.Controls).
// The controls derive from System.Web's; the commands are what an applet asks the client to do.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.UI.Web.Controls
{
    #region Pages

    public class Page : System.Web.UI.Page
    {
        internal readonly List<Command> Commands = new List<Command>();

        public Result AddCommand(Command command)
        {
            Commands.Add(command);
            return Result.Success;
        }
    }

    public class InfoViewerPage : Page
    {
    }

    #endregion Pages

    #region Controls

    public class NavigationBar : WebControl
    {
    }

    public class Button : System.Web.UI.WebControls.Button
    {
        internal List<MenuCommand> MenuItems = new List<MenuCommand>();
    }

    public class TabPane : WebControl
    {
    }

    public class TabPage : WebControl
    {
        public string Text { get; set; }
    }

    public class GroupArea : WebControl
    {
    }

    public class TextTemplate : WebControl
    {
    }

    public class Label : System.Web.UI.WebControls.Label
    {
    }

    public class CheckBox : System.Web.UI.WebControls.CheckBox
    {
    }

    /// <summary>
    ///   An edit box; Bind "Component.Property.Path" shows that property of a component of the applet.
    /// </summary>
    public class EditBox : TextBox
    {
        public enum TextFormats
        {
            ddMMMyyHHmm
        }

        public string Bind { get; set; }
    }

    public class DropDownItem
    {
        public DropDownItem(string text, string value, string imageUrl)
        {
            Text = text;
            Value = value;
        }

        public string Text { get; private set; }
        public string Value { get; private set; }
    }

    public class DropDownBox : DropDownList
    {
        public void AddItem(DropDownItem item)
        {
            Items.Add(new ListItem(item.Text, item.Value));
        }
    }

    /// <summary>
    ///   A from-to range; its Items are its edit boxes.
    /// </summary>
    public class SearchRange : WebControl
    {
        public List<EditBox> Items
        {
            get { return Controls.OfType<EditBox>().ToList(); }
        }
    }

    public enum DataType
    {
        Integer,
        String,
        DateTime,
        Enumerator
    }

    public class GridColumn : WebControl
    {
        public GridColumn()
        {
        }

        public GridColumn(string id, string text)
        {
            ID = id;
            Text = text;
        }

        public string Text { get; set; }
        public DataType DataType { get; set; }
        public bool HideAlways { get; set; }
        public string Bind { get; set; }
        public string ZoomColumn { get; set; }
        public string Zoom { get; set; }
        public string Moniker { get; set; }
        public EditBox.TextFormats Format { get; set; }
    }

    /// <summary>
    ///   A grid: its columns and, in its state, its rows.
    /// </summary>
    public class Grid : WebControl
    {
        public Grid()
        {
            State = new GridState(this);
        }

        internal GridState State { get; private set; }

        public ControlCollection Columns
        {
            get { return Controls; }
        }

        public string KeyColumn { get; set; }
        public int RefreshRate { get; set; }
        public bool MultiSelect { get; set; }
        public bool CanSort { get; set; }
        public bool CanPage { get; set; }
        public bool CanGrow { get; set; }

        public string AddRow(string key)
        {
            GridState.GridRow row = new GridState.GridRow(key);
            foreach (GridColumn column in Columns.OfType<GridColumn>())
            {
                row.Cells.Add(new GridState.GridCell(column.ID, null));
            }
            State.Rows.Add(row);
            return key;
        }

        public void SetCellData(string rowKey, string columnId, object value)
        {
            State.Rows.First(r => r.Key == rowKey).Cells[columnId].Value = value;
        }

        public Result AddData(System.Collections.IEnumerable components)
        {
            return State.AddData(components);
        }
    }

    /// <summary>
    ///   A grid's state as the client posts it: its rows, the selected ones, cell values as text.
    /// </summary>
    public class GridState
    {
        private readonly Grid _grid;

        internal GridState(Grid grid)
        {
            _grid = grid;
            Rows = new List<GridRow>();
            SelectedRows = new List<GridRow>();
        }

        public List<GridRow> Rows { get; private set; }
        public List<GridRow> SelectedRows { get; private set; }

        public object SelectedKey
        {
            get { return SelectedRows.Select(r => r.Key).FirstOrDefault(); }
        }

        /// <summary>
        ///   Replaces the rows with one row a component, each cell the property its column binds.
        /// </summary>
        public Result AddData(System.Collections.IEnumerable components)
        {
            Rows.Clear();
            SelectedRows.Clear();
            foreach (IComponent component in components)
            {
                string key = null;
                GridRow row = new GridRow(null);
                foreach (GridColumn column in _grid.Columns.OfType<GridColumn>())
                {
                    string value = Converter.CastToString(component.GetProperty(column.Bind.Substring(column.Bind.IndexOf('.') + 1)));
                    row.Cells.Add(new GridCell(column.ID, value));
                    key = column.ID == _grid.KeyColumn ? value : key;
                }
                row.Key = key;
                Rows.Add(row);
            }
            return Result.Success;
        }

        public Result Refresh(bool keepPosition)
        {
            return Result.Success;
        }

        public class GridRow
        {
            public GridRow(string key)
            {
                Key = key;
                Cells = new GridCells();
            }

            public string Key { get; internal set; }
            public GridCells Cells { get; private set; }
        }

        public class GridCell
        {
            public GridCell(string columnId, object value)
            {
                ColumnId = columnId;
                Value = value;
            }

            public string ColumnId { get; private set; }
            public object Value { get; set; }
        }

        /// <summary>
        ///   The cells of a row, by index or by column id.
        /// </summary>
        public class GridCells : KeyedCollection<string, GridCell>
        {
            protected override string GetKeyForItem(GridCell item)
            {
                return item.ColumnId;
            }
        }
    }

    #endregion Controls

    #region Commands

    public class MenuCommand
    {
        public MenuCommand(string text, string method)
        {
            Text = text;
            Method = method;
        }

        public string Text { get; private set; }
        public string Method { get; private set; }
    }

    public class MenuCommandCollection : List<MenuCommand>
    {
    }

    /// <summary>
    ///   A command: in a control's markup, what a click does; added to a page, what the client does.
    /// </summary>
    public abstract class Command : Control
    {
    }

    public class CmdCallAppletMethod : Command
    {
        public string Method { get; set; }
        public string PageName { get; set; }
    }

    public class CmdUpdateComponent : Command
    {
    }

    public class CmdCloseWindow : Command
    {
    }

    public class CmdSetActionButtonMenuItems : Command
    {
        public CmdSetActionButtonMenuItems(string buttonId, bool clearItems, bool visible)
        {
            ButtonId = buttonId;
            MenuItems = new List<MenuCommand>();
        }

        public string ButtonId { get; private set; }
        public List<MenuCommand> MenuItems { get; private set; }

        public void AddMenuItem(MenuCommand item)
        {
            MenuItems.Add(item);
        }
    }

    public class CmdSetInternalButtonDisabled : Command
    {
        public CmdSetInternalButtonDisabled(string buttonId, bool disabled)
        {
            ButtonId = buttonId;
            Disabled = disabled;
        }

        public string ButtonId { get; private set; }
        public bool Disabled { get; private set; }
    }

    public class CmdSetControlValue : Command
    {
        public CmdSetControlValue(string controlId, object value)
        {
            ControlId = controlId;
            Value = value;
        }

        public string ControlId { get; private set; }
        public object Value { get; private set; }
    }

    public class CmdOpenNonWelririxWindow : Command
    {
        public CmdOpenNonWelririxWindow(string url, int width, int height, bool resizable, bool scrollbars)
        {
            Url = url;
        }

        public string Url { get; private set; }
    }

    #endregion Commands
}
