/*
 * Builds the unmanaged input blocks for the Windows WinVerifyTrust API, with field order matching
 * WINTRUST_FILE_INFO and WINTRUST_DATA. WinTrustFileInfo holds a file path and an optional subject
 * GUID copied to native memory. WinTrustData copies that file info into its own native block and
 * sets no UI and no revocation checks. Disposing WinTrustData releases the nested GUID, the
 * marshaled path string and the block. UnmanagedPointer frees a pointer with the allocator it came
 * from.
 */
using System;
using System.Runtime.InteropServices;

namespace ALRIDEX.WinTrust
{
	internal struct WinTrustFileInfo : IDisposable
	{
		public WinTrustFileInfo(string filePath, Guid subject)
		{
			// Marshal.SizeOf gives the native size, where FilePath counts as a pointer rather than
			// a managed string.
			this.StructSize = (uint)Marshal.SizeOf(typeof(WinTrustFileInfo));
			this.FilePath = filePath;
			if (subject != Guid.Empty)
			{
				// The field is a pointer, so the GUID needs its own native block; with Guid.Empty
				// it stays zero and Dispose skips freeing.
				this.KnownSubject = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Guid)));
				Marshal.StructureToPtr(subject, this.KnownSubject, true);
			}
			else
			{
				this.KnownSubject = IntPtr.Zero;
			}
			this.FileHandle = IntPtr.Zero;
		}

		public void Dispose()
		{
			this.Dispose(true);
		}

		private void Dispose(bool disposing)
		{
			if (this.KnownSubject != IntPtr.Zero)
			{
				Marshal.DestroyStructure(this.KnownSubject, typeof(Guid));
				Marshal.FreeHGlobal(this.KnownSubject);
			}
		}

		public uint StructSize;

		[MarshalAs(UnmanagedType.LPTStr)]
		public string FilePath;

		public IntPtr FileHandle;

		public IntPtr KnownSubject;
	}

	internal struct WinTrustData : IDisposable
	{
		public WinTrustData(WinTrustFileInfo fileInfo)
		{
			this.StructSize = (uint)Marshal.SizeOf(typeof(WinTrustData));
			this.FileInfo = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(WinTrustFileInfo)));
			// False because the block was just allocated and holds no old contents; this copy
			// marshals FilePath into a native string owned by the block.
			Marshal.StructureToPtr(fileInfo, this.FileInfo, false);
			this.UnionChoice = WinTrustDataChoice.File;
			this.PolicyCallbackData = IntPtr.Zero;
			this.SIPClientData = IntPtr.Zero;
			this.UIChoice = WinTrustDataUIChoice.None;
			this.RevocationChecks = WinTrustDataRevocationChecks.None;
			this.StateAction = WinTrustDataStateAction.Ignore;
			this.StateData = IntPtr.Zero;
			this.URLReference = IntPtr.Zero;
			this.ProvFlags = WinTrustDataProvFlags.RevocationCheckNone;
			this.UIContext = WinTrustDataUIContext.Execute;
		}

		public void Dispose()
		{
			this.Dispose(true);
		}

		private void Dispose(bool disposing)
		{
			if (this.UnionChoice == WinTrustDataChoice.File)
			{
				// Reads the copy back to reach its KnownSubject pointer; DestroyStructure then
				// frees the native FilePath string before the block itself goes.
				WinTrustFileInfo fileInfo = (WinTrustFileInfo)Marshal.PtrToStructure(this.FileInfo, typeof(WinTrustFileInfo));
				fileInfo.Dispose();
				Marshal.DestroyStructure(this.FileInfo, typeof(WinTrustFileInfo));
			}
			Marshal.FreeHGlobal(this.FileInfo);
		}

		public uint StructSize;

		public IntPtr PolicyCallbackData;

		public IntPtr SIPClientData;

		public WinTrustDataUIChoice UIChoice;

		public WinTrustDataRevocationChecks RevocationChecks;

		public WinTrustDataChoice UnionChoice;

		public IntPtr FileInfo;

		public WinTrustDataStateAction StateAction;

		public IntPtr StateData;

		private IntPtr URLReference;

		public WinTrustDataProvFlags ProvFlags;

		public WinTrustDataUIContext UIContext;
	}

	internal sealed class UnmanagedPointer : IDisposable
	{
		internal UnmanagedPointer(IntPtr pointer, AllocMethod method)
		{
			this.method = method;
			this.pointer = pointer;
		}

		private void Dispose(bool disposing)
		{
			if (this.pointer != IntPtr.Zero)
			{
				// Memory must go back to its own allocator; any other method value frees nothing
				// but still clears the pointer.
				if (this.method == AllocMethod.HGlobal)
				{
					Marshal.FreeHGlobal(this.pointer);
				}
				else if (this.method == AllocMethod.CoTaskMem)
				{
					Marshal.FreeCoTaskMem(this.pointer);
				}
				this.pointer = IntPtr.Zero;
			}
			if (disposing)
			{
				GC.SuppressFinalize(this);
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
		}

		/// <summary>
		/// After Dispose this yields IntPtr.Zero.
		/// </summary>
		public static implicit operator IntPtr(UnmanagedPointer unmanagedPointer)
		{
			return unmanagedPointer.pointer;
		}

		private IntPtr pointer;

		private AllocMethod method;
	}
}
