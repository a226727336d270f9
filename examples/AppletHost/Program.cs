// The host example: plays the Welririx desktop in a console. It signs a user in, reads commands,
// one a line, from a file or standard input, drives the real applets through the platform
// stand-in's desktop and prints what happened after each command.
using System;
using System.IO;
using System.Linq;
using Welririx.Core;
using Welririx.Core.Security;
using Welririx.UI.Web;

namespace Welririx.Examples
{
    public static class Program
    {
        /// <summary>
        /// Returns exit code 2 when the arguments don't start with "--user NAME", 1 when sign-in
        /// fails (its description goes to standard error), and 0 once the input has no more lines.
        /// </summary>
        public static int Main(string[] args)
        {
            if (args.Length < 2 || args[0] != "--user")
            {
                Console.Error.WriteLine("usage: AppletHost --user NAME [FILE]");
                return 2;
            }

            Result signedIn = UserSecurityService.SignIn(args[1]);
            if (!signedIn.IsSuccess)
            {
                Console.Error.WriteLine(signedIn.Description);
                return 1;
            }

            Desktop desktop = new Desktop();
            // A third argument is read as a command file; otherwise commands come from standard
            // input until it ends.
            TextReader input = args.Length > 2 ? File.OpenText(args[2]) : Console.In;
            for (string line = input.ReadLine(); line != null; line = input.ReadLine())
            {
                // The line is split into at most three words, so the third word keeps the rest of
                // the line with its spaces: "set txtName John Smith" gives "set", "txtName" and
                // "John Smith".
                string[] words = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
                // Blank lines and lines starting with # are skipped without being echoed.
                if (words.Length == 0 || words[0].StartsWith("#"))
                {
                    continue;
                }

                Console.WriteLine("> " + line);
                try
                {
                    Run(desktop, words);
                }
                catch (Exception ex)
                {
                    // A failing command becomes an output line instead of ending the loop. The
                    // inner exception's message is preferred because Desktop calls applet methods
                    // through MethodInfo.Invoke, which wraps what they throw in a
                    // TargetInvocationException.
                    desktop.Output.Add("error: " + (ex.InnerException ?? ex).Message);
                }
                desktop.Output.ForEach(o => Console.WriteLine("  " + o));
                // Clearing after printing makes sure each command prints only the lines it caused.
                desktop.Output.Clear();
            }
            return 0;
        }

        private static void Run(Desktop desktop, string[] words)
        {
            // Re-splits the third word into separate arguments: "select grdItems 12 15" gives rest
            // = "12", "15".
            string[] rest = words.Skip(2).SelectMany(w => w.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)).ToArray();
            switch (words[0])
            {
                case "open":
                    desktop.Open(words[1], rest.Cast<object>().ToArray());
                    break;
                case "todo":
                    desktop.OpenToDoList(words[1]);
                    break;
                case "set":
                    desktop.Set(words[1], words.Length > 2 ? words[2] : "");
                    break;
                case "select":
                    desktop.Select(words[1], rest);
                    break;
                case "click":
                    desktop.Click(words[1]);
                    break;
                case "menu":
                    // Rejoins the words after the command, so menu item texts can contain spaces:
                    // "menu Save As" runs "Save As".
                    desktop.Menu(string.Join(" ", words.Skip(1)));
                    break;
                case "zoom":
                    // Expects a column id and then a row key after the grid id.
                    desktop.Zoom(words[1], rest[0], rest[1]);
                    break;
                case "refresh":
                    desktop.Refresh(words[1]);
                    break;
                case "show":
                    desktop.Show(words.Length > 1 ? words[1] : null);
                    break;
                case "close":
                    desktop.Close();
                    break;
                default:
                    throw new ArgumentException("Unknown command " + words[0] + ".");
            }
        }
    }
}
