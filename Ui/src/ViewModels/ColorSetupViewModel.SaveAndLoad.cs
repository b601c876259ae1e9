/*
 * Saves the current theme's colors to a text file and loads colors back from a file the user
 * picks. Saving builds the theme folder path from pmControls.WorkingDirectory,
 * PMConstants.ThemesDirectory and the current theme's ThemeId, creates that folder, and writes one
 * Color element per hex color property into a new file named after the local time. Loading creates
 * the same folder, shows a modal file dialog, and passes the chosen path to DeserializeColorFile.
 * The two methods share no state beyond the view model's properties and the themeManager and
 * pmControls fields they both read.
 */
namespace Ui.ViewModels
{
    #region Namespaces

    using System;
    using Ui.Constants;
    using System.IO;
    using Shared.Core;
    using Microsoft.Win32;
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Messaging;
    using System.Windows;
    using System.Runtime.CompilerServices;

    #endregion //Namespaces

    public partial class ColorSetupViewModel : ViewModelBase
    {
        #region Methods

        /// <summary>
        /// Writes all colors of the current theme to a time-stamped backup file in the theme's folder.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SaveColorsToFile()
        {
            // Every step below runs inside this try: path building, folder creation and each
            // write. A failure at any point is logged and swallowed, so the caller never learns
            // whether a backup file was written.
            try
            {
                // Make sure the folder of the current theme exists
                var themeFolder = Path.Combine(pmControls.WorkingDirectory, PMConstants.ThemesDirectory, themeManager.CurrentTheme.ThemeId);

                if (!File.Exists(themeFolder))
                {
                    // CreateDirectory leaves an existing folder unchanged and also creates any
                    // missing parent folders, such as the themes directory itself, so the writer
                    // below always has a folder to write into.
                    Directory.CreateDirectory(themeFolder);
                }
                // The file name is the local time to the second plus ".xml". The "hh" specifier is
                // a 12-hour clock with no AM/PM marker, so 14:05:09 appears as 020509 in the time
                // part after the dash.
                string backupFile = Path.Combine(themeFolder, string.Concat(DateTime.Now.ToString("yyyyMMdd-hhmmss"), ".xml"));
                // The path is logged before anything is written, so it is on record even if
                // opening or writing the file fails.
                Logger.Log(string.Concat("Backup File: ", backupFile), Logger.Level.Debug);

                // This StreamWriter constructor creates the file, or overwrites a file of the same
                // name, and writes UTF-8 text. The using block disposes the writer, which flushes
                // the buffered lines to disk.
                using (var sw = new StreamWriter(backupFile))
                {
                    // Each line is one standalone Color element: the name attribute gives the
                    // color's key and the element text is the current value of the matching hex
                    // property. The file has no XML declaration and no enclosing root element.
                    sw.WriteLine($@"<Color name=""Font"">{FontColorHex}</Color>");
                    sw.WriteLine($@"<Color name=""DisabledFont"">{DisabledFontColorHex}</Color>");
                    sw.WriteLine($@"<Color name=""PrimaryBackground"">{PrimaryBackgroundColorHex}</Color>");
                    // The name attribute is not always the property name with its "ColorHex"
                    // ending removed. Here "SecondaryBackground" reads SecondaryBackgroundHex, and
                    // further down "ErrorColor" reads ErrorColorHex and "SliderLineColor" reads
                    // SliderLineColorHex, so each new line needs its name and property checked
                    // separately.
                    sw.WriteLine($@"<Color name=""SecondaryBackground"">{SecondaryBackgroundHex}</Color>");
                    sw.WriteLine($@"<Color name=""DisabledPrimaryBackground"">{DisabledPrimaryBackgroundColorHex}</Color>");
                    sw.WriteLine($@"<Color name=""DisabledSecondaryBackground"">{DisabledSecondaryBackgroundColorHex}</Color>");
                    sw.WriteLine($@"<Color name=""TertiaryBackground"">{TertiaryBackgroundColorHex}</Color>");
                    sw.WriteLine($@"<Color name=""ScrollBarThumbBackground"">{ScrollBarThumbBackgroundColorHex}</Color>");
                    sw.WriteLine($@"<Color name=""GlowEffect"">{GlowEffectColorHex}</Color>");
                    sw.WriteLine($@"<Color name=""Highlight"">{HighlightColorHex}</Color>");
                    sw.WriteLine($@"<Color name=""ButtonBackground"">{ButtonBackgroundColorHex}</Color>");
                    sw.WriteLine($@"<Color name=""DisabledButtonBackground"">{DisabledButtonBackgroundColorHex}</Color>");
                    sw.WriteLine($@"<Color name=""ButtonDownBackground"">{ButtonDownBackgroundColorHex}</Color>");
                    sw.WriteLine($@"<Color name=""ButtonDownBorder"">{ButtonDownBorderColorHex}</Color>");
                    sw.WriteLine($@"<Color name=""ButtonDownMouseOverBorder"">{ButtonDownMouseOverBorderColorHex}</Color>");
                    sw.WriteLine($@"<Color name=""ButtonDownDisabledBorder"">{ButtonDownDisabledBorderColorHex}</Color>");
                    sw.WriteLine($@"<Color name=""ButtonDisabledLedTrigger"">{ButtonDisabledLedTriggerColorHex}</Color>");
                    sw.WriteLine($@"<Color name=""GroupBoxBorder"">{GroupBoxBorderColorHex}</Color>");
                    sw.WriteLine($@"<Color name=""AlternateBorder"">{AlternateBorderColorHex}</Color>");
                    sw.WriteLine($@"<Color name=""AlternateLightBorder"">{AlternateLightBorderColorHex}</Color>");
                    sw.WriteLine($@"<Color name=""GroupBodyBackground"">{GroupBodyBackgroundColorHex}</Color>"); 
                    sw.WriteLine($@"<Color name=""TabControlHeaderMouseOver"">{TabControlHeaderMouseOverColorHex}</Color>");
                    sw.WriteLine($@"<Color name=""BtnOnOffIconOff"">{BtnOnOffIconOffColorHex}</Color>");
                    sw.WriteLine($@"<Color name=""BtnOnOffIconOn"">{BtnOnOffIconOnColorHex}</Color>");
                    sw.WriteLine($@"<Color name=""ErrorColor"">{ErrorColorHex}</Color>");
                    sw.WriteLine($@"<Color name=""WarningIcon"">{WarningIconColorHex}</Color>");
                    sw.WriteLine($@"<Color name=""LedGreen"">{LedGreenColorHex}</Color>");
                    sw.WriteLine($@"<Color name=""LedGreenBorder"">{LedGreenBorderColorHex}</Color>");
                    sw.WriteLine($@"<Color name=""LedGreenOff"">{LedGreenOffColorHex}</Color>");
                    sw.WriteLine($@"<Color name=""GreenGlowEffect"">{GreenGlowEffectColorHex}</Color>");
                    sw.WriteLine($@"<Color name=""LedYellow"">{LedYellowColorHex}</Color>");
                    sw.WriteLine($@"<Color name=""LedYellowOff"">{LedYellowOffColorHex}</Color>");
                    sw.WriteLine($@"<Color name=""LedYellowBorder"">{LedYellowBorderColorHex}</Color>");
                    sw.WriteLine($@"<Color name=""YellowGlowEffect"">{YellowGlowEffectColorHex}</Color>");
                    sw.WriteLine($@"<Color name=""LedRed"">{LedRedColorHex}</Color>");
                    sw.WriteLine($@"<Color name=""LedRedBorder"">{LedRedBorderColorHex}</Color>");
                    sw.WriteLine($@"<Color name=""LedRedOff"">{LedRedOffColorHex}</Color>");
                    sw.WriteLine($@"<Color name=""RedGlowEffect"">{RedGlowEffectColorHex}</Color>");
                    sw.WriteLine($@"<Color name=""BtnOnOffPressedBackground"">{BtnOnOffPressedBackgroundColorHex}</Color>");
                    sw.WriteLine($@"<Color name=""BtnOnOffPressedMouseOverBackground"">{BtnOnOffPressedMouseOverBackgroundColorHex}</Color>");
                    sw.WriteLine($@"<Color name=""BtnOnOffPressedBorder"">{BtnOnOffPressedBorderColorHex}</Color>");
                    sw.WriteLine($@"<Color name=""BtnOnOffReleasedBackground"">{BtnOnOffReleasedBackgroundColorHex}</Color>");
                    sw.WriteLine($@"<Color name=""BtnOnOffReleasedMouseOverBackground"">{BtnOnOffReleasedMouseOverBackgroundColorHex}</Color>");
                    sw.WriteLine($@"<Color name=""BtnOnOffReleasedBorder"">{BtnOnOffReleasedBorderColorHex}</Color>");
                    sw.WriteLine($@"<Color name=""BtnOnOffPressedDisabledBackground"">{BtnOnOffPressedDisabledBackgroundColorHex}</Color>");
                    sw.WriteLine($@"<Color name=""BtnOnOffPressedDisabledBorder"">{BtnOnOffPressedDisabledBorderColorHex}</Color>");
                    sw.WriteLine($@"<Color name=""BtnOnOffReleasedDisabledBackground"">{BtnOnOffReleasedDisabledBackgroundColorHex}</Color>");
                    sw.WriteLine($@"<Color name=""BtnOnOffReleasedDisabledBorder"">{BtnOnOffReleasedDisabledBorderColorHex}</Color>");
                    sw.WriteLine($@"<Color name=""BtnStopPressedBackground"">{BtnStopPressedBackgroundColorHex}</Color>");
                    sw.WriteLine($@"<Color name=""BtnStopPressedMouseOverBackground"">{BtnStopPressedMouseOverBackgroundColorHex}</Color>");
                    sw.WriteLine($@"<Color name=""BtnStopPressedBorder"">{BtnStopPressedBorderColorHex}</Color>");
                    sw.WriteLine($@"<Color name=""BtnStopReleasedBackground"">{BtnStopReleasedBackgroundColorHex}</Color>");
                    sw.WriteLine($@"<Color name=""BtnStopReleasedMouseOverBackground"">{BtnStopReleasedMouseOverBackgroundColorHex}</Color>");
                    sw.WriteLine($@"<Color name=""BtnStopReleasedBorder"">{BtnStopReleasedBorderColorHex}</Color>");
                    sw.WriteLine($@"<Color name=""BtnStopPressedDisabledBackground"">{BtnStopPressedDisabledBackgroundColorHex}</Color>");
                    sw.WriteLine($@"<Color name=""BtnStopPressedDisabledBorder"">{BtnStopPressedDisabledBorderColorHex}</Color>");
                    sw.WriteLine($@"<Color name=""BtnStopReleasedDisabledBackground"">{BtnStopReleasedDisabledBackgroundColorHex}</Color>");
                    sw.WriteLine($@"<Color name=""BtnStopReleasedDisabledBorder"">{BtnStopReleasedDisabledBorderColorHex}</Color>");
                    sw.WriteLine($@"<Color name=""BtnStartPressedBackground"">{BtnStartPressedBackgroundColorHex}</Color>");
                    sw.WriteLine($@"<Color name=""BtnStartPressedMouseOverBackground"">{BtnStartPressedMouseOverBackgroundColorHex}</Color>");
                    sw.WriteLine($@"<Color name=""BtnStartPressedBorder"">{BtnStartPressedBorderColorHex}</Color>");
                    sw.WriteLine($@"<Color name=""BtnStartReleasedBackground"">{BtnStartReleasedBackgroundColorHex}</Color>");
                    sw.WriteLine($@"<Color name=""BtnStartReleasedMouseOverBackground"">{BtnStartReleasedMouseOverBackgroundColorHex}</Color>");
                    sw.WriteLine($@"<Color name=""BtnStartReleasedBorder"">{BtnStartReleasedBorderColorHex}</Color>");
                    sw.WriteLine($@"<Color name=""BtnStartPressedDisabledBackground"">{BtnStartPressedDisabledBackgroundColorHex}</Color>");
                    sw.WriteLine($@"<Color name=""BtnStartPressedDisabledBorder"">{BtnStartPressedDisabledBorderColorHex}</Color>");
                    sw.WriteLine($@"<Color name=""BtnStartReleasedDisabledBackground"">{BtnStartReleasedDisabledBackgroundColorHex}</Color>");
                    sw.WriteLine($@"<Color name=""BtnStartReleasedDisabledBorder"">{BtnStartReleasedDisabledBorderColorHex}</Color>");
                    // The three logo colors and the axis, tab, border and menu colors that follow
                    // are written in the same fixed order as the lines above. Nothing in this
                    // method sorts them or checks for duplicate names.
                    sw.WriteLine($@"<Color name=""LogoBackground"">{LogoBackgroundColorHex}</Color>");
                    sw.WriteLine($@"<Color name=""LogoFont"">{LogoFontColorHex}</Color>");
                    sw.WriteLine($@"<Color name=""LogoPolyline"">{LogoPolylineColorHex}</Color>");
                    sw.WriteLine($@"<Color name=""AxisFont"">{AxisFontColorHex}</Color>");
                    sw.WriteLine($@"<Color name=""AxisDisabledFont"">{AxisDisabledFontColorHex}</Color>");
                    sw.WriteLine($@"<Color name=""AxisReadonlyFont"">{AxisReadonlyFontColorHex}</Color>");
                    sw.WriteLine($@"<Color name=""TabControlHeader"">{TabControlHeaderColorHex}</Color>");
                    sw.WriteLine($@"<Color name=""TabBorder"">{TabBorderColorHex}</Color>");
                    sw.WriteLine($@"<Color name=""ButtonBorder"">{ButtonBorderColorHex}</Color>");
                    sw.WriteLine($@"<Color name=""SliderLineColor"">{SliderLineColorHex}</Color>");
                    sw.WriteLine($@"<Color name=""ToolTipBorder"">{ToolTipBorderColorHex}</Color>");
                    sw.WriteLine($@"<Color name=""CheckBoxBorder"">{CheckBoxBorderColorHex}</Color>");
                    sw.WriteLine($@"<Color name=""TextBoxBorder"">{TextBoxBorderColorHex}</Color>");
                    sw.WriteLine($@"<Color name=""MenuItemMouseOver"">{MenuItemMouseOverColorHex}</Color>");
                    sw.WriteLine($@"<Color name=""DiagnosticScrollViewer"">{DiagnosticScrollViewerColorHex}</Color>");
                    sw.WriteLine($@"<Color name=""SelectedListItem"">{SelectedListItemColorHex}</Color>");
                    // This is the last of the 85 Color lines. A color added to the view model is
                    // only saved if it gets its own line in this block.
                    sw.WriteLine($@"<Color name=""SubMenuItemMouseOver"">{SubMenuItemMouseOverColorHex}</Color>");
                }

                // This second log entry is reached only after the using block has closed the
                // writer without an exception, so it marks a fully written file.
                Logger.Log(string.Concat("Saved Colors as: ", backupFile), Logger.Level.Debug);
            }
            catch (Exception ex)
            {
                // Writing stops at the first exception. Lines already flushed stay in the backup
                // file, so a file can be left with only some of the colors.
                Logger.Log(ex, Logger.Level.Error);
            }
        }

        /// <summary>
        /// Lets the user pick a color file and loads its colors.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoadColorsFromFile()
        {
            // The result stays nullable because the dialog returns bool?, and it is set only after
            // the dialog closes.
            bool? result;
            // Make sure the folder of the current theme exists
            string themeFolder = Path.Combine(pmControls.WorkingDirectory, PMConstants.ThemesDirectory, themeManager.CurrentTheme.ThemeId);

            if (!File.Exists(themeFolder))
            {
                // The folder is created here as in saving. This method has no try block, so a
                // failure creating the folder also reaches the caller, and it happens before the
                // dialog is shown.
                Directory.CreateDirectory(themeFolder);
            }

            // The filter shows only files ending in .xml. RestoreDirectory makes the dialog put
            // the process's current directory back after it closes, so browsing elsewhere does not
            // change relative paths used later.
            var dlg = new OpenFileDialog
            {
                Filter = @"XML Files (*.xml)|*.xml",
                RestoreDirectory = true
            };
            // ShowDialog blocks until the user closes the dialog. It returns true when a file was
            // chosen and confirmed and false when the dialog was cancelled or closed.
            result = dlg.ShowDialog();
            // Only a true result loads a file. A null or false result ends the method without
            // changing any color, and FileName then holds the full path of the chosen file.
            if (result != null && result.Value)
            {
                // Open document 
                // There is no try/catch in this method, so an exception thrown while loading the
                // chosen file reaches the caller. Saving, by contrast, catches and logs
                // everything.
                DeserializeColorFile(dlg.FileName);
            }
        }
        #endregion //Methods
    }
}
