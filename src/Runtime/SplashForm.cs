using System;
using System.Windows.Forms;
using System.Threading;

namespace FenreVan.Runtime
{
    /// <summary>
    /// Runs the splash on its own STA thread with its own message loop. The thread is a background
    /// thread, so it cannot keep the process alive.
    /// </summary>
    class SplashForm
    {
        static ViewModeSplashWindow splashForm = null;

        public static void ShowSplashScreen()
        {
            if (splashForm != null) { return; }

            Thread t = new Thread(new ThreadStart(ShowForm));
            t.IsBackground = true;
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
        }

        static void ShowForm()
        {
            ViewModeSplashWindow form = new ViewModeSplashWindow();
            form.StartPosition = FormStartPosition.CenterParent;
            // The window handle is made before the form is shared, so SetMessage and CloseForm
            // never Invoke on a form that has none yet.
            IntPtr handle = form.Handle;
            splashForm = form;
            Application.Run(splashForm);
        }

        public static void SetMessage(string msg)
        {
            if (splashForm != null)
            {
                // Invoke runs the update on the splash thread, which owns the form. Calls made
                // before the form exists are dropped.
                splashForm.Invoke(new SetMessageDelegate(SetMessageInternal), msg);
            }
        }
        static void SetMessageInternal(string msg)
        {
            splashForm.SetMessage(msg);
        }
        delegate void SetMessageDelegate(string msg);

        /// <summary>
        /// The splash must already exist. splashForm is never reset, so a later ShowSplashScreen
        /// returns without showing anything.
        /// </summary>
        public static void CloseForm()
        {
            splashForm.Invoke(new CloseDelegate(CloseFormInternal));   
        }
        static void CloseFormInternal()
        {
            splashForm.Close();
        }
        delegate void CloseDelegate();

      }
}
