// Stand-in for the Welririx platform's core (Welririx.Core): results, conversions, the server
// application's component factory, local strings, enumerations and settings. The platform itself
// is not available; this file carries only the members that the messaging log calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Text.RegularExpressions;
using Welririx.Core.AccessControl;
using Welririx.Core.Business;
using Welririx.Core.Configuration;

namespace Welririx.Core
{
    /// <summary>
    ///   How bad a result is; ascending.
    /// </summary>
    public enum ResultSeverity
    {
        Success = 0,
        Information = 1,
        Warning = 2,
        Error = 3,
        Critical = 4
    }

    /// <summary>
    ///   The outcome of an operation; results added together keep their failed parts and the worst severity.
    /// </summary>
    public class Result
    {
        private readonly List<Result> _results = new List<Result>();

        public Result()
        {
        }

        public Result(object source, long code, ResultSeverity severity, string description)
        {
            Source = source;
            Code = code;
            Severity = severity;
            Description = description;
        }

        public Result(object source, long code, ResultSeverity severity, string description, Exception ex)
            : this(source, code, severity, description)
        {
            Exception = ex;
            Trace.TraceError("{0}: {1}", description, ex);
        }

        public Result(long code, ResultSeverity severity, Exception ex)
            : this(null, code, severity, ex.Message, ex)
        {
        }

        public static Result Success
        {
            get { return new Result(); }
        }

        internal static Result NoDataFound
        {
            get { return new Result { IsNoDataFound = true }; }
        }

        public object Source { get; private set; }
        public long Code { get; private set; }
        public ResultSeverity Severity { get; private set; }
        public string Description { get; private set; }
        public Exception Exception { get; private set; }
        public bool IsNoDataFound { get; private set; }

        public bool IsSuccess
        {
            get { return Severity <= ResultSeverity.Information; }
        }

        public Result[] GetFailedResults()
        {
            return Parts().Where(r => !r.IsSuccess).ToArray();
        }

        private IEnumerable<Result> Parts()
        {
            return _results.Count > 0 ? _results : new List<Result> { this };
        }

        public static Result operator +(Result left, Result right)
        {
            if (left == null || right == null)
            {
                return left ?? right;
            }

            Result sum = new Result { IsNoDataFound = left.IsNoDataFound || right.IsNoDataFound };
            sum._results.AddRange(left.Parts().Concat(right.Parts()).Where(r => r.Severity > ResultSeverity.Success));

            Result worst = sum._results.OrderByDescending(r => r.Severity).FirstOrDefault();
            if (worst != null)
            {
                sum.Source = worst.Source;
                sum.Code = worst.Code;
                sum.Severity = worst.Severity;
                sum.Description = worst.Description;
            }

            return sum;
        }
    }

    /// <summary>
    ///   Thrown where a failed result cannot be returned.
    /// </summary>
    public class ResultException : Exception
    {
        public ResultException(Result result)
            : base(result.Description)
        {
            Result = result;
        }

        public Result Result { get; private set; }
    }

    /// <summary>
    ///   The values that stand for "no value".
    /// </summary>
    public static class NullDefault
    {
        public const string StringDefault = "";
        public const int IntDefault = 0;
        public const long LongDefault = 0;
    }

    /// <summary>
    ///   Lenient conversions: a value that does not convert gives the null default.
    /// </summary>
    public static class Converter
    {
        public static string CastToString(object value)
        {
            return value == null || value is DBNull ? NullDefault.StringDefault : Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        public static int CastToInt(object value)
        {
            try
            {
                return Convert.ToInt32(value, CultureInfo.InvariantCulture);
            }
            catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException)
            {
                return NullDefault.IntDefault;
            }
        }

        public static long CastToLong(object value)
        {
            try
            {
                return Convert.ToInt64(value, CultureInfo.InvariantCulture);
            }
            catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException)
            {
                return NullDefault.LongDefault;
            }
        }
    }

    /// <summary>
    ///   The server application: settings, the component factory, local strings and enumerations.
    /// </summary>
    public static class ServerApplication
    {
        /// <summary>
        ///   The settings: appSettings of the program's configuration file, each overridden by an
        ///   environment variable of the same name; changeable at run time.
        /// </summary>
        public static readonly NameValueCollection Settings = ReadSettings();

        private static readonly LocalStrings _strings = new LocalStrings();
        private static readonly EnumerationsConfig _enumerations = new EnumerationsConfig();

        private static NameValueCollection ReadSettings()
        {
            NameValueCollection settings = new NameValueCollection(ConfigurationManager.AppSettings);
            foreach (string key in settings.AllKeys)
            {
                settings[key] = Environment.GetEnvironmentVariable(key) ?? settings[key];
            }
            return settings;
        }

        public static LocalStrings Strings
        {
            get { return _strings; }
        }

        public static EnumerationsConfig EnumerationsConfig
        {
            get { return _enumerations; }
        }

        public static IComponent NewComponent(string moniker, IAccessUser user)
        {
            return (IComponent)CreateComponent(moniker, user);
        }

        internal static ComponentBase CreateComponent(string moniker, IAccessUser user)
        {
            ComponentBase component = (ComponentBase)Activator.CreateInstance(FindType(moniker));
            component.User = user;
            return component;
        }

        /// <summary>
        ///   Finds a class by its full name, loading the assembly named after its namespace where needed.
        /// </summary>
        internal static Type FindType(string moniker)
        {
            for (string name = moniker; ; name = name.Substring(0, name.LastIndexOf('.')))
            {
                Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(moniker)).FirstOrDefault(t => t != null);
                if (type != null)
                {
                    return type;
                }
                if (name.IndexOf('.') < 0)
                {
                    throw new TypeLoadException("No class " + moniker + ".");
                }
                try
                {
                    Assembly.Load(name.Substring(0, name.LastIndexOf('.')));
                }
                catch (IOException)
                {
                }
            }
        }
    }

    /// <summary>
    ///   The local strings of an applet: the string resources named after its class.
    /// </summary>
    public class LocalStrings
    {
        public Result LoadLocalString(ref string text, object applet, string id)
        {
            string value = null;
            try
            {
                value = new ResourceManager(applet.GetType()).GetString(id);
            }
            catch (MissingManifestResourceException)
            {
            }

            if (value == null)
            {
                return new Result(this, 1, ResultSeverity.Error, "No local string " + id + " for " + applet.GetType().FullName + ".");
            }

            text = value;
            return Result.Success;
        }
    }
}

namespace Welririx.Core.Configuration
{
    public class EnumerationsConfig
    {
        public EnumerationUtil GetEnumerationUtil(Type enumType)
        {
            return new EnumerationUtil(enumType);
        }
    }

    /// <summary>
    ///   The values of an enumeration, each with a display text made from its name.
    /// </summary>
    public class EnumerationUtil : IEnumerable
    {
        private readonly Type _enumType;

        public EnumerationUtil(Type enumType)
        {
            _enumType = enumType;
        }

        public IEnumerator GetEnumerator()
        {
            return Enum.GetValues(_enumType).GetEnumerator();
        }

        public string GetDisplayText(object value)
        {
            return Regex.Replace(value.ToString(), "(?<=[a-z])(?=[A-Z])", " ");
        }
    }
}

namespace Welririx.Core.Web
{
    public static class HttpUtility
    {
        public static string UrlCombine(string basePath, string relativePath)
        {
            return basePath.TrimEnd('/') + "/" + relativePath.TrimStart('/');
        }

        public static string UrlEncode(string value)
        {
            return System.Web.HttpUtility.UrlEncode(value);
        }
    }
}
