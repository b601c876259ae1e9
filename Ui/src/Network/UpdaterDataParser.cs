/*
 * Deserializes a JSON array into a list of SoftwareInfo, logging any exception and reporting
 * failure through a false return and null list.
 */
using Shared.Core;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using Ui.Models;

namespace Ui.Network
{
	public class UpdaterDataParser
	{
		public UpdaterDataParser()
		{
			// Skips initialization when a designer constructs the object.
			if (System.ComponentModel.LicenseManager.UsageMode == System.ComponentModel.LicenseUsageMode.Designtime)
			{
				return;
			}

			this.Initialize();
		}

		public void Initialize() { }

		public bool TryParseVersionJson(string json, out List<SoftwareInfo> result)
		{
			try
			{
				result = JsonConvert.DeserializeObject<List<SoftwareInfo>>(json);
				return true;
			}
			catch (Exception exception)
			{
				Logger.Log(exception, Logger.Level.Error, "");
				result = null;
				return false;
			}
		}
	}
}
