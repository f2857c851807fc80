/*
 * Entry point: runs the message loop on the default MainForm instance.
 */
using System;
using System.Windows.Forms;

namespace HPIArchiver
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(My.MyProject.Forms.MainForm);
        }
    }
}
