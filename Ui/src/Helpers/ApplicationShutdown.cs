/*
 * Shuts the application down at most once per process. Under a lock, it asks each running process
 * with a name looked up by string id to close its main window, killing it when that request cannot
 * be made, and disposes every Process handle. It then either kills the current process outright or
 * runs Application.Shutdown on the dispatcher thread. A static flag set under the lock makes later
 * calls return immediately, so only the first caller's hardShutdown choice takes effect. Any
 * unexpected exception is logged as fatal and falls back to killing the current process.
 */
using MDKNOLMJIHAOOGKIBPAGIKFJHEMIPPOMFLDL;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading;

namespace Ui.Helpers
{
  internal static class ApplicationShutdown
  {
    /// <summary>
    /// Set by the first Start call and never reset, so every later call, soft or hard, returns
    /// without doing anything.
    /// </summary>
    private static bool _isShuttingDown;
    /// <summary>
    /// Guards Start; it is assigned in the static constructor after InitializeRuntime.
    /// </summary>
    private static readonly object SyncRoot;

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void Start(bool hardShutdown)
    {
      object lockObject = ApplicationShutdown.SyncRoot;
      // Monitor.Enter sets lockTaken only once the lock is really held, so the finally block
      // releases only a lock that was acquired.
      bool lockTaken = false;
      try
      {
        Monitor.Enter(lockObject, ref lockTaken);
        // Returning here still runs the outer finally, so the lock is released.
        if (ApplicationShutdown._isShuttingDown)
          return;
        ApplicationShutdown._isShuttingDown = true;
        try
        {
          foreach (Process process in (Process[]) ApplicationShutdown.GetProcessesByName(ApplicationShutdown.GetString(185106)))
          {
            try
            {
              // CloseMainWindow only posts a close request, so a matching process may keep running
              // after this loop.
              if (!ApplicationShutdown.HasExited((object) process))
                ApplicationShutdown.CloseMainWindow((object) process);
            }
            catch (Win32Exception ex)
            {
              // A Win32Exception is only logged, and that process is left running while the loop
              // moves on.
              ApplicationShutdown.Log((object) ex, Shared.Core.Logger.Level.Error, ApplicationShutdown.GetString(185146));
            }
            catch (InvalidOperationException)
            {
              // If Kill throws here, the exception leaves the loop and reaches the outer catch,
              // which logs it as fatal and terminates.
              ApplicationShutdown.Kill((object) process);
            }
            catch (PlatformNotSupportedException)
            {
              ApplicationShutdown.Kill((object) process);
            }
            finally
            {
              // Runs for every enumerated process, whichever branch was taken, so no Process
              // handle is left undisposed.
              if (process != null)
                ApplicationShutdown.Dispose((object) process);
            }
          }
          if (hardShutdown)
          {
            // Skips the dispatcher and kills the current process directly.
            ApplicationShutdown.Terminate();
          }
          else
          {
            ApplicationShutdown.LogDebug(ApplicationShutdown.GetString(185214));
            // Application.Shutdown is handed to the dispatcher thread because Start may be called
            // from any thread.
            UtilityMethods.RunInDispatcherThread(new Action(((System.Windows.Application) ApplicationShutdown.GetApplication()).Shutdown));
          }
        }
        catch (Exception ex)
        {
          // Fallback for anything not handled per process, including a failing Kill or a null
          // Application.Current, which makes building the Shutdown delegate throw.
          ApplicationShutdown.Log((object) ex, Shared.Core.Logger.Level.Fatal, ApplicationShutdown.GetString(89528));
          ApplicationShutdown.Terminate();
        }
      }
      finally
      {
        if (lockTaken)
          ApplicationShutdown.ExitLock(lockObject);
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void KillCurrentProcess()
    {
      // The log call is wrapped in an empty catch so that a failing logger cannot prevent the kill
      // below.
      try
      {
        ApplicationShutdown.LogDebug(ApplicationShutdown.GetString(185306));
      }
      catch
      {
      }
      // Killing the current process ends it immediately, so no later code, including the finally
      // that releases the lock, gets to run.
      ApplicationShutdown.Kill(ApplicationShutdown.GetCurrentProcess());
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    static ApplicationShutdown()
    {
      ApplicationShutdown.InitializeRuntime();
      ApplicationShutdown.SyncRoot = new object();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetString(int id) => OBFMIKMJHHLBMPKGNFOFNCICLKNEKPMBHPBE.DNAHBJHLODABAAGAOBNAGFHGEJPDNLFCAIFG(id);

    /// <summary>
    /// Returns the Process array boxed as object, and Start casts it back.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetProcessesByName(object processName) => (object) Process.GetProcessesByName((string) processName);

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool HasExited(object process) => ((Process) process).HasExited;

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool CloseMainWindow(object process) => ((Process) process).CloseMainWindow();

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void Kill(object process) => ((Process) process).Kill();

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void Log(
      object exception,
      Shared.Core.Logger.Level level,
      object message)
    {
      Shared.Core.Logger.Log((Exception) exception, level, (string) message);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void Dispose(object component) => ((Component) component).Dispose();

    /// <summary>
    /// This is the only route to KillCurrentProcess.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void Terminate() => ApplicationShutdown.KillCurrentProcess();

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void LogDebug(object message) => Shared.Core.Logger.LogDebug((string) message);

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetApplication() => System.Windows.Application.Current;

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void ExitLock(object lockObject) => Monitor.Exit(lockObject);

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetCurrentProcess() => (object) Process.GetCurrentProcess();

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void InitializeRuntime() => GIKFNJHBAJEAMHFHOLFIENCBONEGMKKDOHGO.DCJGEECJNPHHHAMBFLFCJNJPDHPNEJNNKOCA.AGMEKOCNMAIFOKGEFIDDPJLEIDAMEPIBNCIC();
  }
}
