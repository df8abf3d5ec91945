using System;

namespace Selvirio.Inventory
{
    /// <summary>
    /// The inventory client's start: its ApplicationRun as the fixture runs it (SetUp, the main window, TearDown).
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            var run = new ApplicationRun();
            run.SetUp();
            try
            {
                run.Test();
            }
            finally
            {
                run.TearDown();
            }
        }
    }
}
