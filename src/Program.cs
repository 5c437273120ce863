using System;
using System.Windows.Forms;

namespace Begin
{
  static class Program
  {
    /// <summary>
    /// Opens the window that draws the snow globe.
    /// </summary>
    [STAThread]
    static void Main()
    {
      Application.EnableVisualStyles();
      Application.Run(new Form1());
    }
  }
}
