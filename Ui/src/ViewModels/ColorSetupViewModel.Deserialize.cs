/*
 * Loads a saved colour theme from disk into the view model's colour hex properties.
 * LoadMostRecentColor picks the newest file in the current theme's folder and passes it to
 * DeserializeColorFile. DeserializeColorFile strips each line's XML element wrapper and assigns
 * the values to the properties in a fixed order, so the read order must match the order the file
 * was written in. Files that end early leave the later groups with their previous values, and
 * errors raised while reading a file are logged instead of thrown.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;
using GalaSoft.MvvmLight;
using Shared.Core;
using Ui.Constants;

namespace Ui.ViewModels
{
    public partial class ColorSetupViewModel : ViewModelBase
    {
		#region Deserialize

		/// <summary>
		/// Deserialize the document and setup the color viewmodel
		/// </summary>
		/// <param name="filename">Name of the file to deserialize.</param>
		private void DeserializeColorFile(string filename)
		{
			// Every failure inside this block is caught here, such as a missing file, a line that
			// is not a single XML element, or a setter that throws. Properties assigned before the
			// failure keep their new values.
			try
			{
				Logger.LogMessage(LogMessages.DeserializeColorsStart.FormatWith(filename), Logger.Level.Debug);
				// Saving writes each colour as one Color element per line; the reads below take the
				// element's text, line by line.
				string colors = string.Join(Environment.NewLine, File.ReadLines(filename).Select(line => XElement.Parse(line).Value));
				// string.Join enumerates the whole file before any property is set. So a blank or
				// malformed line makes XElement.Parse throw here, and no colour changes at all.
				// The rejoined text is then read back through this reader, and the EndOfStream
				// checks below rely on it.
				using (StreamReader reader = new StreamReader(new MemoryStream(Encoding.UTF8.GetBytes(colors))))
				{
					//
					//  main background colors
					//
					FontColorHex = reader.ReadLine()?.Trim();
					// ReadLine returns null once the text is exhausted, and ?.Trim() passes that
					// null on. A file shorter than this mandatory block therefore sets the
					// remaining properties in it to null rather than leaving them unchanged.
					DisabledFontColorHex = reader.ReadLine()?.Trim();
					PrimaryBackgroundColorHex = reader.ReadLine()?.Trim();
					SecondaryBackgroundHex = reader.ReadLine()?.Trim();
					DisabledPrimaryBackgroundColorHex = reader.ReadLine()?.Trim();
					DisabledSecondaryBackgroundColorHex = reader.ReadLine()?.Trim();
					TertiaryBackgroundColorHex = reader.ReadLine()?.Trim();
					ScrollBarThumbBackgroundColorHex = reader.ReadLine()?.Trim();
					GlowEffectColorHex = reader.ReadLine()?.Trim();
					HighlightColorHex = reader.ReadLine()?.Trim();
					ButtonBackgroundColorHex = reader.ReadLine()?.Trim();
					DisabledButtonBackgroundColorHex = reader.ReadLine()?.Trim();
					ButtonDownBackgroundColorHex = reader.ReadLine()?.Trim();
					ButtonDownBorderColorHex = reader.ReadLine()?.Trim();
					ButtonDownMouseOverBorderColorHex = reader.ReadLine()?.Trim();
					ButtonDownDisabledBorderColorHex = reader.ReadLine()?.Trim();
					ButtonDisabledLedTriggerColorHex = reader.ReadLine()?.Trim();
					GroupBoxBorderColorHex = reader.ReadLine()?.Trim();
					AlternateBorderColorHex = reader.ReadLine()?.Trim();
					AlternateLightBorderColorHex = reader.ReadLine()?.Trim();
					GroupBodyBackgroundColorHex = reader.ReadLine()?.Trim();
					TabControlHeaderMouseOverColorHex = reader.ReadLine()?.Trim();
					BtnOnOffIconOffColorHex = reader.ReadLine()?.Trim();
					BtnOnOffIconOnColorHex = reader.ReadLine()?.Trim();
					ErrorColorHex = reader.ReadLine()?.Trim();
					WarningIconColorHex = reader.ReadLine()?.Trim();

					//
					//  Green, Yellow and Red LED colors
					//
					LedGreenColorHex = reader.ReadLine()?.Trim();
					// The LED group is also read without an EndOfStream check. A file must
					// therefore contain at least the 38 lines of the two mandatory groups to fill
					// every property up to here.
					LedGreenBorderColorHex = reader.ReadLine()?.Trim();
					LedGreenOffColorHex = reader.ReadLine()?.Trim();
					GreenGlowEffectColorHex = reader.ReadLine()?.Trim();
					LedYellowColorHex = reader.ReadLine()?.Trim();
					LedYellowOffColorHex = reader.ReadLine()?.Trim();
					LedYellowBorderColorHex = reader.ReadLine()?.Trim();
					YellowGlowEffectColorHex = reader.ReadLine()?.Trim();
					LedRedColorHex = reader.ReadLine()?.Trim();
					LedRedBorderColorHex = reader.ReadLine()?.Trim();
					LedRedOffColorHex = reader.ReadLine()?.Trim();
					RedGlowEffectColorHex = reader.ReadLine()?.Trim();

					//
					//  older color files end early, the remaining colors keep their values
					//
					if (!reader.EndOfStream)
					{
						//
						//  On Off Button colors
						//
						BtnOnOffPressedBackgroundColorHex = reader.ReadLine()?.Trim();
						BtnOnOffPressedMouseOverBackgroundColorHex = reader.ReadLine()?.Trim();
						BtnOnOffPressedBorderColorHex = reader.ReadLine()?.Trim();
						BtnOnOffReleasedBackgroundColorHex = reader.ReadLine()?.Trim();
						BtnOnOffReleasedMouseOverBackgroundColorHex = reader.ReadLine()?.Trim();
						BtnOnOffReleasedBorderColorHex = reader.ReadLine()?.Trim();
						BtnOnOffPressedDisabledBackgroundColorHex = reader.ReadLine()?.Trim();
						BtnOnOffPressedDisabledBorderColorHex = reader.ReadLine()?.Trim();
						BtnOnOffReleasedDisabledBackgroundColorHex = reader.ReadLine()?.Trim();
						BtnOnOffReleasedDisabledBorderColorHex = reader.ReadLine()?.Trim();
					}

					// EndOfStream is tested only at the start of each optional group. Once a group
					// starts, all its lines are read, and any that are missing become null. For
					// example, a file holding the 38 mandatory lines plus the 10 On Off lines
					// stops here with EndOfStream true. Stop/Start, logo, axis, tab and border
					// colours then keep their current values.
					if (!reader.EndOfStream)
					{
						//
						//  Stop and Start Button colors
						//
						BtnStopPressedBackgroundColorHex = reader.ReadLine()?.Trim();
						BtnStopPressedMouseOverBackgroundColorHex = reader.ReadLine()?.Trim();
						BtnStopPressedBorderColorHex = reader.ReadLine()?.Trim();
						BtnStopReleasedBackgroundColorHex = reader.ReadLine()?.Trim();
						BtnStopReleasedMouseOverBackgroundColorHex = reader.ReadLine()?.Trim();
						BtnStopReleasedBorderColorHex = reader.ReadLine()?.Trim();
						BtnStopPressedDisabledBackgroundColorHex = reader.ReadLine()?.Trim();
						BtnStopPressedDisabledBorderColorHex = reader.ReadLine()?.Trim();
						BtnStopReleasedDisabledBackgroundColorHex = reader.ReadLine()?.Trim();
						BtnStopReleasedDisabledBorderColorHex = reader.ReadLine()?.Trim();
						BtnStartPressedBackgroundColorHex = reader.ReadLine()?.Trim();
						BtnStartPressedMouseOverBackgroundColorHex = reader.ReadLine()?.Trim();
						BtnStartPressedBorderColorHex = reader.ReadLine()?.Trim();
						BtnStartReleasedBackgroundColorHex = reader.ReadLine()?.Trim();
						BtnStartReleasedMouseOverBackgroundColorHex = reader.ReadLine()?.Trim();
						BtnStartReleasedBorderColorHex = reader.ReadLine()?.Trim();
						BtnStartPressedDisabledBackgroundColorHex = reader.ReadLine()?.Trim();
						BtnStartPressedDisabledBorderColorHex = reader.ReadLine()?.Trim();
						BtnStartReleasedDisabledBackgroundColorHex = reader.ReadLine()?.Trim();
						BtnStartReleasedDisabledBorderColorHex = reader.ReadLine()?.Trim();
					}

					if (!reader.EndOfStream)
					{
						//
						//  logo colors
						//
						LogoBackgroundColorHex = reader.ReadLine()?.Trim();
						LogoFontColorHex = reader.ReadLine()?.Trim();
						LogoPolylineColorHex = reader.ReadLine()?.Trim();
					}

					if (!reader.EndOfStream)
					{
						//
						//  axis colors
						//
						AxisFontColorHex = reader.ReadLine()?.Trim();
						AxisDisabledFontColorHex = reader.ReadLine()?.Trim();
						AxisReadonlyFontColorHex = reader.ReadLine()?.Trim();
					}

					// This group has a single line, so a file ending right after the axis colours
					// leaves only the tab header colour and the border group untouched.
					if (!reader.EndOfStream)
					{
						//
						//  Tab Control Colors
						//
						TabControlHeaderColorHex = reader.ReadLine()?.Trim();
					}

					// Appending a new group after this one needs its own EndOfStream check, so
					// that files written before it still load.
					if (!reader.EndOfStream)
					{
						//
						//  border and control colors
						//
						TabBorderColorHex = reader.ReadLine()?.Trim();
						ButtonBorderColorHex = reader.ReadLine()?.Trim();
						SliderLineColorHex = reader.ReadLine()?.Trim();
						ToolTipBorderColorHex = reader.ReadLine()?.Trim();
						CheckBoxBorderColorHex = reader.ReadLine()?.Trim();
						TextBoxBorderColorHex = reader.ReadLine()?.Trim();
						MenuItemMouseOverColorHex = reader.ReadLine()?.Trim();
						DiagnosticScrollViewerColorHex = reader.ReadLine()?.Trim();
						SelectedListItemColorHex = reader.ReadLine()?.Trim();
						SubMenuItemMouseOverColorHex = reader.ReadLine()?.Trim();
					}
				}

				// This message is reached only when every read and assignment succeeded.
				Logger.LogMessage(LogMessages.DeserializeColorsFinished.FormatWith(filename), Logger.Level.Debug);
			}
			catch (Exception exc)
			{
				// The exception is logged at error level and not rethrown, so callers such as
				// LoadMostRecentColor cannot tell whether the colours were loaded.
				Logger.Log(exc, Logger.Level.Error);
			}
		}

		/// <summary>
		/// Load the most recent color file.
		/// </summary>
		public void LoadMostRecentColor()
		{
			// Each theme keeps its colour files in a folder named by its ThemeId, under the themes
			// directory inside the working directory. This line runs outside any try, so an
			// exception here reaches the caller.
			var path = Path.Combine(pmControls.WorkingDirectory, PMConstants.ThemesDirectory, themeManager.CurrentTheme.ThemeId);

			// A theme with no saved colours has no folder, and the current colour values are then
			// left as they are.
			if (!Directory.Exists(path))
				return;

			var dir = new DirectoryInfo(path);

			// The "*" pattern takes every file regardless of extension, so any file placed in this
			// folder can be chosen. The newest is picked by UTC last write time.
			var file = dir.GetFiles("*").OrderByDescending(f => f.LastWriteTimeUtc).FirstOrDefault();

			// An empty folder yields null here, and nothing is loaded.
			if (file != null)
				DeserializeColorFile(file.FullName);
		}
		#endregion Deserialize
    }
}
