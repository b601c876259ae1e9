using Shared.Core;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using Wpf.DialogService.Abstract;

namespace Plasma.Aspiration.Views
{
	/// <summary>
	/// Interaction logic for AspirationControlWindow.xaml
	/// </summary>
	public partial class AspirationControlWindow : IModelessDialog
	{
		private const int GWL_STYLE = -16;
		private const int WS_MINIMIZEBOX = 0x20000;

		public AspirationControlWindow()
		{
			InitializeComponent();

			// Hide minimize button
			SourceInitialized += (d, e) =>
			{
				// The handle exists only after SourceInitialized, so the style cannot be changed
				// in the constructor.
				var helper = new WindowInteropHelper((Window)this);
				var value = GetWindowLong(helper.Handle, GWL_STYLE);
				// Clears only the minimize-box bit and keeps every other style bit.
				SetWindowLong(helper.Handle, GWL_STYLE, value & ~WS_MINIMIZEBOX);
			};

			// PreviewKeyDown tunnels, so it runs before the focused bottom-bar button sees Escape;
			// Escape raised from BtnOk is left to that button.
			PreviewKeyDown += (d, e) =>
			{
				// Close on escape here so that bottom bar buttons don't handle the key.
				if (e.Key == Key.Escape && !e.OriginalSource.Equals(BtnOk))
				{
					Close();
				}
			};

			Logger.LogWindowConstructed(this);
		}

		/// <summary>
		/// Runs only when the garbage collector reclaims the window, so a missing entry means
		/// something still references it.
		/// </summary>
		~AspirationControlWindow()
		{
			Logger.LogWindowDestructed(this);
		}

		#region IModelessDialog

		/// <summary>
		/// These explicit members forward to the Window's own events and properties, so the dialog
		/// service works on this window directly.
		/// </summary>
		event EventHandler IModelessDialog.Closed
		{
			add
			{
				Closed += value;
			}

			remove
			{
				Closed -= value;
			}
		}

		event CancelEventHandler IModelessDialog.Closing
		{
			add
			{
				Closing += value;
			}

			remove
			{
				Closing -= value;
			}
		}

		object IModelessDialog.DataContext
		{
			get
			{
				return DataContext;
			}

			set
			{
				DataContext = value;
			}
		}

		Window IModelessDialog.Owner
		{
			get
			{
				return Owner;
			}

			set
			{
				Owner = value;
			}
		}

		void IModelessDialog.Close()
		{
			Close();
		}

		void IModelessDialog.Show()
		{
			Show();
		}

		#endregion

		/// <summary>
		/// Gets Windows API GetWindowLong
		/// https://msdn.microsoft.com/en-gb/library/windows/desktop/ms633584(v=vs.85).aspx
		/// </summary>
		/// <param name="windowHandle">Window handle from Interop helper</param>
		/// <param name="windowIndex">Window index for a given attribute to query</param>
		/// <returns>32/64bit value</returns>
		[System.Runtime.InteropServices.DllImport("user32.dll")]
		private static extern int GetWindowLong(IntPtr windowHandle, int windowIndex);

		/// <summary>
		/// Sets Windows API SetWindowLong
		/// https://msdn.microsoft.com/en-gb/library/windows/desktop/ms633591(v=vs.85).aspx
		/// </summary>
		/// <param name="windowHandle">Window handle from Interop helper</param>
		/// <param name="windowIndex">Window index for a given attribute to set</param>
		/// <param name="newLongValue">New 32/64bit value to apply</param>
		/// <returns>Success of operation</returns>
		[System.Runtime.InteropServices.DllImport("user32.dll")]
		private static extern int SetWindowLong(IntPtr windowHandle, int windowIndex, int newLongValue);
	}
}
