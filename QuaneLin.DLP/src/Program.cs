/*
 * Loads the default skin and runs the main form; returns at once when Utils.IsDLPAlreadyRun is
 * true or manager.Init fails, and disposes the manager once the form closes.
 */
using System;
using System.Windows.Forms;
using QuaneLin.DLPClasses;

namespace QuaneLin.DLP
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            if (Utils.IsDLPAlreadyRun())
                return;

            Global.LoadDefaultSkin();

            using (var manager = new DLPManager())
            {
                if (!manager.Init())
                    return;

                var form = new MainForm(manager);
                manager.CommonListUpdated = form.OnCommonListUpdated;
                Application.Run(form);
            }
        }
    }
}
