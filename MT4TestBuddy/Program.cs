/*
 * Starts the WinForms message loop with Form1 as the main window.
 */
using System;
using System.Windows.Forms;

namespace MT4TestBuddy
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new Form1());
        }
    }
}
