/*
 * Builds a display record for a recovery file from the fields encoded in its underscore-separated
 * name. Parsing fills the package name, a control number, a counter and a parse date on the same
 * instance and returns it. DateTimeFile formats that date by language. The language field changes
 * only through CultureChanged, which also raises a notification so bindings reformat the date.
 */
namespace Ui.Models
{
    using System;
    using System.Globalization;

    using Common.EventArgs;

    using GalaSoft.MvvmLight;

    public class RecoveryConfig : ObservableObject
    {
        private string language;

        private DateTime lastModified;

        private string packageName;

        private string fileName;

        private int counterNumberOfSavingFile;

        /// <summary>
        /// Backed by packageName, which is set from the second underscore-separated segment in
        /// Parsing.
        /// </summary>
        public string FileName
        {
            get
            {
                return this.packageName;
            }

            private set
            {
                this.packageName = value;
            }
        }

        /// <summary>
        /// Date only, with no time: day-first for Russian, month-first otherwise. While the
        /// language is still null, the month-first form is used.
        /// </summary>
        public string DateTimeFile
        {
            get
            {
                var culture = this.language;
                switch (culture)
                {
                    case ViewLanguages.Ru:
                        return this.lastModified.ToString(@"dd.MM.yyyy");
                    default:
                        return this.lastModified.ToString(@"MM/dd/yyyy");
                }
            }

            set
            {
                this.RaisePropertyChanged(@"DateTimeFile");
            }
        }

        /// <summary>
        /// Backed by the fileName field, which holds the control number parsed from the last
        /// segment, or "-".
        /// </summary>
        public string ControlNumber
        {
            get
            {
                return this.fileName;
            }

            private set
            {
                this.fileName = value;
            }
        }

        public int CountFile
        {
            get
            {
                return this.counterNumberOfSavingFile;
            }

            private set
            {
                this.counterNumberOfSavingFile = value;
            }
        }

        private void CultureChanged(object sender, EventArgs<CultureInfo> e)
        {
            this.language = e.Data.TwoLetterISOLanguageName;
            this.RaisePropertyChanged(@"DateTimeFile");
        }

        /// <summary>
        /// The name must be at least four characters long and split into at least seven underscore
        /// segments. Otherwise an index or range exception is thrown before the try block is
        /// reached.
        /// </summary>
        public RecoveryConfig Parsing(string fileName, int counter)
        {
            string[] arrFile;
            int lengthCorrectForm;
            string widthDate;
            string[] lastFolder;

            // Drops the last four characters, usually a dot plus a three-letter extension, so the
            // last segment no longer carries it.
            fileName = fileName.Remove(fileName.Length - 4);
            arrFile = fileName.Split(@"_".ToCharArray());
            lengthCorrectForm = arrFile.Length;
            this.FileName = arrFile[1];
            this.CountFile = counter;
            widthDate = arrFile[lengthCorrectForm - 1];

            // A control number is taken only from an eight-character last segment without "dll".
            // The text before its first dot is used; any other last segment yields "-".
            switch (widthDate.Length)
            {
                case 8:
                    if (widthDate.Contains(@"dll"))
                    {
                        this.ControlNumber = @"-";
                    }
                    else
                    {
                        lastFolder = arrFile[lengthCorrectForm - 1].Split(@".".ToCharArray());
                        this.ControlNumber = lastFolder[0];
                    }

                    break;
                default:
                    this.ControlNumber = @"-";
                    break;
            }

            // Segments 2, 4, 5 and 6 are joined with slashes; segment 3 is skipped.
            var allLineDate = arrFile[2] + @"/" + arrFile[4] + @"/" +
                              arrFile[5] + @"/" + arrFile[6];
            try
            {
                // The joined text is parsed with the current culture. If parsing fails, a warning
                // is logged and today's date is used.
                this.lastModified = DateTime.Parse(allLineDate);
            }
            catch (Exception exception)
            {
                Shared.Core.Logger.LogWarn(exception.Message);
                this.lastModified = DateTime.Today;
            }

            return this;
        }
    }
}
