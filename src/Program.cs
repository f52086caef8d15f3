using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;

namespace Zenvivel
{
    static class Program
    {
        /// <summary>
        /// Главная точка входа для приложения.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // только один экземпляр программы
            bool singleInstance;
            // The named mutex is held for the whole run, so a second start sees singleInstance
            // false until this process exits and the mutex is disposed.
            using (Mutex mutex = new Mutex(true, "{FAA7CF2C-87F7-49C3-A50C-BEAE16B5377A}", out singleInstance))
            {
                if (!singleInstance)
                {
                    // получить запущенный процесс
                    Process current = Process.GetCurrentProcess();
                    // Processes are matched by name only; if no other copy is found the second
                    // instance continues and runs normally.
                    foreach (Process process in Process.GetProcessesByName(current.ProcessName))
                    {
                        // найти нужный процесс
                        if (process.Id != current.Id)
                        {
                            // извлечь главное окно из сворачивания
                            Win32Native.ShowWindow(process.MainWindowHandle, (int)ShowWindowCommands.SW_RESTORE);

                            // перенести главное окно нужного процесса на передний план
                            Win32Native.SetForegroundWindow(process.MainWindowHandle);

                            // выйти из программы
                            return;
                        }
                    }
                }

                // поток журналирования работы программы
                using (TextWriterTraceListener logTrace = new TextWriterTraceListener("log.txt"))
                {
                    // Debug output goes to log.txt in the working directory; the listener is
                    // disposed after Application.Run returns, flushing the log.
                    Debug.Listeners.Add(logTrace);

                    // Visual styles and text rendering must be set before the first form is
                    // created.
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);
                    Application.Run(new MainForm());
                }
            }
        }
    }
}
