/*
 * Describes one recently used file for display: its name, how many text lines it has, whether it
 * is empty, and a timestamp formatted for the current UI language. The constructor records the
 * language and subscribes to language changes when a LocalizationManager is registered in
 * SimpleIoc. It then reads the whole file once to count its lines and take its timestamp. A later
 * language change only swaps the stored two-letter code and raises a change notification for
 * RecentDateTime, so bindings reformat the same timestamp.
 */
namespace Ui.Models
{
    using System;
    using System.Globalization;
    using System.IO;

    using Common.EventArgs;

    using Common.Resources.Languages;

    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Ioc;


    public class RecentFileModel : ObservableObject
    {
        private DateTime lastModified;

        private string language;

        private string cutName;

        private int countStringsOfGCode;

        private bool isEmpty;

        public string CutName
        {
            get
            {
                return this.cutName;
            }

            set
            {
                this.cutName = value;
            }
        }

        public int CountStringsOfGCode
        {
            get
            {
                return this.countStringsOfGCode;
            }

            private set
            {
                this.countStringsOfGCode = value;
            }
        }

        public bool IsEmpty
        {
            get
            {
                return this.isEmpty;
            }

            private set
            {
                this.isEmpty = value;
            }
        }

        /// <summary>
        /// Russian gets day-first, 24-hour text; every other language, including an unset one, gets
        /// month-first, 12-hour text with an AM/PM marker.
        /// </summary>
        public string RecentDateTime
        {
            get
            {
                var culture = this.language;

                switch (culture)
                {
                    case ViewLanguages.Ru:
                        return this.lastModified.ToString(@"dd.MM.yyyy HH:mm");
                    default:
                        return this.lastModified.ToString(@"MM/dd/yyyy hh:mm tt");
                }
            }

            // The assigned value is discarded; setting this only raises a change notification so
            // bindings re-read the formatted text.
            set
            {
                this.RaisePropertyChanged(@"RecentDateTime");
            }
        }

        public RecentFileModel(string fileName)
        {
            this.language = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            // If no LocalizationManager is registered, the language captured above stays fixed for
            // the life of the instance.
            if (SimpleIoc.Default.IsRegistered<LocalizationManager>())
            {
                SimpleIoc.Default.GetInstance<LocalizationManager>().LanguageChanged += this.CultureChanged;
            }

            this.AnalizerOfGCode(fileName);
        }

        private void CultureChanged(object sender, EventArgs<CultureInfo> e)
        {
            this.language = e.Data.TwoLetterISOLanguageName;
            this.RaisePropertyChanged(@"RecentDateTime");
        }

        private void AnalizerOfGCode(string fileName)
        {
            int countStrings;
            var recentDatetime = default(DateTime);

            this.CutName = fileName;
            try
            {
                TextReader tr = new StreamReader(fileName);

                // Counting starts from the property's current value, which is zero for a newly
                // built instance.
                countStrings = this.CountStringsOfGCode;
                // The first read decides emptiness. A three-line file gives 1 here, then 2 more in
                // the loop, for 3 in total. An empty file gives IsEmpty true and a count of 0.
                this.IsEmpty = tr.ReadLine() == null;
                if (!this.IsEmpty)
                {
                    countStrings++;
                }

                while (tr.ReadLine() != null)
                {
                    countStrings++;
                }

                tr.Close();
                // The last access time, not the last write time, becomes the displayed timestamp.
                this.lastModified = File.GetLastAccessTime(fileName);

                this.CountStringsOfGCode = countStrings;
                recentDatetime = this.lastModified.Date;
                // A date of 1 January 1601 is treated as having no usable time, so today's date is
                // shown instead.
                if (recentDatetime.Equals(new DateTime(1601, 1, 1)))
                {
                    this.lastModified = DateTime.Today;
                }
            }
            catch (Exception)
            {
                // On any read or access failure, the file is shown as empty with zero lines and
                // the current time.
                this.CountStringsOfGCode = 0;
                this.IsEmpty = true;
                this.lastModified = DateTime.Now;
            }
        }
    }
}
