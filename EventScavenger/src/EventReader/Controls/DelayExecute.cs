using System.Windows.Forms;

namespace EventReader.Controls
{
    public delegate void DelayExecuteDelegate();

    public static class DelayExecute
    {
        /// <summary>
        /// Runs the method once, milliseconds later. Called on the control's thread, whose
        /// message loop runs the timer, and skipped when the control is gone by then.
        /// </summary>
        public static void Execute(Control control, int milliseconds, DelayExecuteDelegate method)
        {
            Timer timer = new Timer();
            timer.Interval = milliseconds;
            timer.Tick += delegate
            {
                timer.Dispose();
                if (!control.IsDisposed)
                    method();
            };
            timer.Start();
        }
    }
}
