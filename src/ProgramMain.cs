/*
 * Starts the program: it turns on visual styles, creates the main form, stores it in topForm so
 * the dialogs can reach its data store and views, and runs it as the message loop.
 */
using System;
using System.Windows.Forms;

namespace DalraLix
{
    static class ProgramMain
    {
        internal static TopForm topForm;

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            topForm = new TopForm();
            Application.Run(topForm);
        }
    }
}
