/*
 * Runs the Windows Forms message loop on a new Main form until that form closes.
 */
using System;
using System.Windows.Forms;
using Google.GData.Contacts;
using Google.GData.Client;
using Google.GData.Extensions;
using Microsoft.WindowsMobile.PocketOutlook;

namespace GSync
{
    static class Program
    {
        [MTAThread]
        static void Main()
        {
            Application.Run(new Main());
        }

    }
}
