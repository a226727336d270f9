// Stand-in for the Welririx platform's business components and data layer (Welririx.Core.Business,
// Welririx.Core.Data). Rows live in a System.Data DataSet kept in one XML data file, named by the
// setting DataFile; each component class has a table typed from its properties (enums as numbers).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Welririx.Core.AccessControl;
using Welririx.Core.Data;

namespace Welririx.Core.Business
{
    /// <summary>
    ///   What every component and component collection has: the user it works for.
    /// </summary>
    public abstract class ComponentBase
    {
        public IAccessUser User { get; set; }
    }

    public interface IComponent
    {
        IAccessUser User { get; }
        string MonikerName { get; }
        object PrimaryKey { get; set; }
        Result LoadByKey();
        Result Save();
        object GetProperty(string path);
        void SetProperty(string path, object value);
        SchemaTable GetTheSchemaTable();
    }

    public interface IComponentCollection : IEnumerable
    {
        int Count { get; }
        Result Add(IComponent component);
        Result Load(IDbTransaction transaction, DBOperativeCollection where, DBOperativeCollection orderBy);
    }

    /// <summary>
    ///   A component stored as one row of the table named after its class; its key is the property [class name]Key.
    /// </summary>
    public abstract class BusinessComponent : ComponentBase, IComponent
    {
        public string MonikerName
        {
            get { return GetType().FullName; }
        }

        private PropertyInfo KeyProperty
        {
            get { return GetType().GetProperty(GetType().Name + "Key"); }
        }

        public object PrimaryKey
        {
            get { return KeyProperty.GetValue(this); }
            set { KeyProperty.SetValue(this, DataStore.ToType(value, KeyProperty.PropertyType)); }
        }

        public SchemaTable GetTheSchemaTable()
        {
            return new SchemaTable(DataStore.Columns(GetType(), "").Select(c => new SchemaColumn(c.Key, c.Value, c.Key == KeyProperty.Name)));
        }

        public object GetProperty(string path)
        {
            object value = this;
            foreach (string name in path.Split('.'))
            {
                value = value.GetType().GetProperty(name).GetValue(value);
            }
            return value;
        }

        public void SetProperty(string path, object value)
        {
            int dot = path.LastIndexOf('.');
            object owner = dot < 0 ? this : GetProperty(path.Substring(0, dot));
            PropertyInfo property = owner.GetType().GetProperty(path.Substring(dot + 1));
            property.SetValue(owner, DataStore.ToType(value, property.PropertyType));
        }

        /// <summary>
        ///   Loads the row with this component's key; a key that is not there is a success with no data found.
        /// </summary>
        public Result LoadByKey()
        {
            DataRow row = DataStore.Read(GetType()).Tables[GetType().Name].Rows.Find(PrimaryKey);
            if (row == null)
            {
                return Result.NoDataFound;
            }

            Fill(row);
            return Result.Success;
        }

        /// <summary>
        ///   Saves this component's row, with a new key where none is set.
        /// </summary>
        public Result Save()
        {
            DataSet data = DataStore.Read(GetType());
            DataTable table = data.Tables[GetType().Name];
            if (Converter.CastToLong(PrimaryKey) == NullDefault.LongDefault)
            {
                PrimaryKey = table.Rows.Cast<DataRow>().Select(r => Converter.CastToLong(r[KeyProperty.Name])).DefaultIfEmpty().Max() + 1;
            }

            DataRow row = table.Rows.Find(PrimaryKey) ?? table.NewRow();
            foreach (DataColumn column in table.Columns)
            {
                object value = GetProperty(column.ColumnName);
                row[column] = value == null ? DBNull.Value : value is Enum ? Convert.ToInt32(value) : value;
            }
            if (row.RowState == DataRowState.Detached)
            {
                table.Rows.Add(row);
            }

            data.WriteXml(DataStore.FileName);
            return Result.Success;
        }

        internal void Fill(DataRow row)
        {
            foreach (DataColumn column in row.Table.Columns)
            {
                SetProperty(column.ColumnName, row[column]);
            }
        }
    }

    /// <summary>
    ///   A list of components of one class, loaded from its table.
    /// </summary>
    public abstract class BusinessComponentCollection<T> : ComponentBase, IComponentCollection where T : BusinessComponent, new()
    {
        private readonly List<T> _items = new List<T>();

        protected List<T> Items
        {
            get { return _items; }
        }

        public int Count
        {
            get { return _items.Count; }
        }

        public Result Add(IComponent component)
        {
            _items.Add((T)component);
            return Result.Success;
        }

        public IEnumerator GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        /// <summary>
        ///   Loads the rows that meet every condition of where, in the order of orderBy.
        /// </summary>
        public Result Load(IDbTransaction transaction, DBOperativeCollection where, DBOperativeCollection orderBy)
        {
            IEnumerable<DataRow> rows = DataStore.Read(typeof(T)).Tables[typeof(T).Name].Rows.Cast<DataRow>();
            foreach (IDOperativeByCommonID condition in where ?? new DBOperativeCollection())
            {
                rows = rows.Where(condition.Matches).ToList();
            }
            foreach (IDOperativeByCommonID order in Enumerable.Reverse(orderBy ?? new DBOperativeCollection()))
            {
                Func<DataRow, object> cell = r => r.IsNull(order.ColumnName) ? null : r[order.ColumnName];
                rows = order.Direction == OrderByDirection.Descending ? rows.OrderByDescending(cell) : rows.OrderBy(cell);
            }

            _items.Clear();
            foreach (DataRow row in rows)
            {
                T item = new T { User = User };
                item.Fill(row);
                _items.Add(item);
            }

            return Result.Success;
        }
    }
}

namespace Welririx.Core.Data
{
    public enum ComparisonOperator
    {
        Equals,
        LessLike,
        GreaterEqual,
        LessEqual,
        IsNil
    }

    public enum OrderByDirection
    {
        Ascending,
        Descending
    }

    /// <summary>
    ///   A condition or an order on a column named by its common id, "Table.Column".
    /// </summary>
    public class IDOperativeByCommonID
    {
        public IDOperativeByCommonID(string productFamily, string commonId, ComparisonOperator comparison, object value)
        {
            ProductFamily = productFamily;
            CommonID = commonId;
            Operator = comparison;
            Value = value;
        }

        public IDOperativeByCommonID(string productFamily, string commonId, OrderByDirection direction)
        {
            ProductFamily = productFamily;
            CommonID = commonId;
            Direction = direction;
        }

        public string ProductFamily { get; private set; }
        public string CommonID { get; private set; }
        public ComparisonOperator Operator { get; private set; }
        public object Value { get; private set; }
        public OrderByDirection Direction { get; private set; }

        public string ColumnName
        {
            get { return CommonID.Substring(CommonID.IndexOf('.') + 1); }
        }

        /// <summary>
        ///   LessLike: starts with; IsNil: no value; the others compare the value as the column's type.
        /// </summary>
        internal bool Matches(DataRow row)
        {
            object cell = row[ColumnName];
            if (Operator == ComparisonOperator.IsNil || cell is DBNull)
            {
                return Operator == ComparisonOperator.IsNil && cell is DBNull;
            }
            if (Operator == ComparisonOperator.LessLike)
            {
                return Converter.CastToString(cell).StartsWith(Converter.CastToString(Value), StringComparison.OrdinalIgnoreCase);
            }

            int comparison = Comparer.DefaultInvariant.Compare(cell, DataStore.ToType(Value, cell.GetType()));
            return Operator == ComparisonOperator.Equals ? comparison == 0
                : Operator == ComparisonOperator.GreaterEqual ? comparison >= 0 : comparison <= 0;
        }
    }

    public class DBOperativeCollection : List<IDOperativeByCommonID>
    {
    }

    public class SchemaColumn
    {
        public SchemaColumn(string name, Type dataType, bool isPrimary)
        {
            Name = name;
            DataType = dataType;
            IsPrimary = isPrimary;
        }

        public string Name { get; private set; }
        public Type DataType { get; private set; }
        public bool IsPrimary { get; private set; }
    }

    public class SchemaTable
    {
        public SchemaTable(IEnumerable<SchemaColumn> columns)
        {
            Columns = columns.ToList();
        }

        public List<SchemaColumn> Columns { get; private set; }

        public List<SchemaColumn> PrimaryKeyColl
        {
            get { return Columns.Where(c => c.IsPrimary).ToList(); }
        }
    }

    /// <summary>
    ///   The data file: one DataSet with a table for each component class of an assembly.
    /// </summary>
    internal static class DataStore
    {
        internal static string FileName
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ServerApplication.Settings["DataFile"]); }
        }

        internal static DataSet Read(Type componentType)
        {
            DataSet data = new DataSet("Welririx");
            foreach (Type type in componentType.Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(Business.BusinessComponent)) && !t.IsAbstract))
            {
                DataTable table = data.Tables.Add(type.Name);
                foreach (KeyValuePair<string, Type> column in Columns(type, ""))
                {
                    table.Columns.Add(column.Key, column.Value);
                }
                table.PrimaryKey = new[] { table.Columns[type.Name + "Key"] };
            }

            if (File.Exists(FileName))
            {
                data.ReadXml(FileName, XmlReadMode.IgnoreSchema);
            }
            return data;
        }

        /// <summary>
        ///   The columns of a component class: its own properties, those of a nested object as "Object.Property".
        /// </summary>
        internal static IEnumerable<KeyValuePair<string, Type>> Columns(Type type, string prefix)
        {
            foreach (PropertyInfo property in type.GetProperties().Where(p => p.DeclaringType.Assembly != typeof(DataStore).Assembly))
            {
                Type valueType = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                if (valueType.IsEnum)
                {
                    yield return new KeyValuePair<string, Type>(prefix + property.Name, typeof(int));
                }
                else if (valueType.IsPrimitive || valueType == typeof(string) || valueType == typeof(DateTime))
                {
                    yield return new KeyValuePair<string, Type>(prefix + property.Name, valueType);
                }
                else
                {
                    foreach (KeyValuePair<string, Type> column in Columns(valueType, prefix + property.Name + "."))
                    {
                        yield return column;
                    }
                }
            }
        }

        /// <summary>
        ///   Converts a stored or typed value to a property's type; no value or an empty text is null.
        /// </summary>
        internal static object ToType(object value, Type type)
        {
            Type valueType = Nullable.GetUnderlyingType(type) ?? type;
            if (value == null || value is DBNull || (value as string == "" && valueType != typeof(string)))
            {
                return type == valueType && type.IsValueType ? Activator.CreateInstance(type) : null;
            }
            if (valueType.IsEnum)
            {
                return value is string ? Enum.Parse(valueType, (string)value) : Enum.ToObject(valueType, value);
            }
            return value is string ? TypeDescriptor.GetConverter(valueType).ConvertFromInvariantString((string)value)
                : Convert.ChangeType(value, valueType, CultureInfo.InvariantCulture);
        }
    }
}

namespace Welririx.Core.Data.Mapping
{
    public static class CommonMapperUtils
    {
        public static object MapValue(SchemaColumn column, string value)
        {
            return DataStore.ToType(value, column.DataType);
        }
    }
}
