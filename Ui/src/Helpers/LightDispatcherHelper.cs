/*
 * Lets the current thread's dispatcher work through its queued items before returning, by pushing
 * a nested frame that a queued callback then ends.
 */
using System;
using System.Security.Permissions;
using System.Windows;
using System.Windows.Threading;

namespace Ui.Helpers
{
  using System.Runtime.CompilerServices;

  public static class LightDispatcherHelper
  {
    [SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.UnmanagedCode)]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void DoEvents()
    {
      DispatcherFrame dispatcherFrame = new DispatcherFrame();
      // At Background priority, the exit callback runs only after items of higher priority already
      // waiting on this dispatcher.
      Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, new DispatcherOperationCallback(OnFrameExit), dispatcherFrame);
      try
      {
        // This call blocks in a nested message loop until OnFrameExit sets Continue to false.
        Dispatcher.PushFrame(dispatcherFrame);
      }
      catch (InvalidOperationException)
      {
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static object OnFrameExit(object o)
    {
      ((DispatcherFrame)o).Continue = false;
      return null;
    }
  }
}
