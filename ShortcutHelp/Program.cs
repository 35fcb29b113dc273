/*
 * Reads the first argument: "r" removes the documentation shortcut, and anything else creates it,
 * using the second argument as the icon base folder.
 */
using System;


namespace ShortcutHelp
{
    static class Program
    {
        [STAThread]
        static void Main(string[] arg)
        {
            bool isNeedRemove = arg[0] == "r";
            var sh = new ShortcutHelp();
            if (isNeedRemove)
            {
                sh.RemoveShortcut();
                return;
            }
            sh.CreateShortcut(arg[1]);

        }
    }
}
