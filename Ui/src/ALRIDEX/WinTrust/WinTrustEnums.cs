namespace ALRIDEX.WinTrust
{
	/// <summary>
	/// How the memory behind an <see cref="UnmanagedPointer"/> was allocated.
	/// </summary>
	internal enum AllocMethod
	{
		HGlobal,
		CoTaskMem
	}

	/// <summary>
	/// WINTRUST_DATA.dwUnionChoice: which structure the union points to.
	/// </summary>
	internal enum WinTrustDataChoice : uint
	{
		File = 1
	}

	/// <summary>
	/// WINTRUST_DATA.dwUIChoice.
	/// </summary>
	internal enum WinTrustDataUIChoice : uint
	{
		None = 2
	}

	/// <summary>
	/// WINTRUST_DATA.fdwRevocationChecks.
	/// </summary>
	internal enum WinTrustDataRevocationChecks : uint
	{
		None = 0
	}

	/// <summary>
	/// WINTRUST_DATA.dwStateAction.
	/// </summary>
	internal enum WinTrustDataStateAction : uint
	{
		Ignore = 0
	}

	/// <summary>
	/// WINTRUST_DATA.dwProvFlags.
	/// </summary>
	internal enum WinTrustDataProvFlags : uint
	{
		RevocationCheckNone = 0x10
	}

	/// <summary>
	/// WINTRUST_DATA.dwUIContext.
	/// </summary>
	internal enum WinTrustDataUIContext : uint
	{
		Execute = 0
	}
}
