namespace ViewModelContracts
{
	/// <summary>
	/// The view model that reports whether the device is busy restarting its communication.
	/// </summary>
	internal interface ICoreViewModel
	{
		bool DeviceIsBusy { get; }
	}
}
