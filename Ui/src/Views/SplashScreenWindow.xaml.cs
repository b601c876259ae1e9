/*
 * Shows a splash picture chosen by the current thread culture's two-letter language code, keeps it
 * up for at least five seconds after the window loads, and then closes it once the caller cancels
 * the token. Pictures are looked up first as .jpg files in a per-language folder, then among the
 * bitmap resources, then as one of two packaged .jpg files. The timer's Elapsed handler runs off
 * the UI thread, waits for cancellation and marshals Close back through the Dispatcher.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Timers;
using Common.ExtensionMethods;
using Timer = System.Timers.Timer;

namespace Ui.Views
{
    /// <summary>
    /// Interaction logic for SplashScreenWindow.xaml
    /// </summary>
    public partial class SplashScreenWindow
    {
        /// <summary>
        /// The caller owns this token; the window never closes on its own until the caller cancels
        /// it.
        /// </summary>
        private readonly CancellationToken _closeTrigger;
        /// <summary>
        /// One-shot five-second timer: with AutoReset false it raises Elapsed once and then reports
        /// Enabled as false.
        /// </summary>
        private readonly Timer _timer = new Timer(5000) { AutoReset = false };

        /// <summary>
        /// True once the minimum display time has elapsed.
        /// </summary>
        internal bool CanClose => !_timer.Enabled;

        public SplashScreenWindow(CancellationToken closeTrigger)
        {
            _closeTrigger = closeTrigger;

            _timer.Elapsed += CloseSplashScreen;
            // The timer starts only on Loaded, so the minimum display time counts from when the
            // window is shown, not from construction.
            Loaded += OnLoaded;

            InitializeComponent();

            var culture = Thread.CurrentThread.CurrentCulture;
            // For example "fr" for a French culture; this code names both the folder and the
            // resource-name suffix.
            var prefixCulture = culture.TwoLetterISOLanguageName;

            // A picture found in the language folder wins, and returning here skips the whole
            // resource lookup.
            if (TryLoadPictureFromDirectory(prefixCulture))
                return;

            try
            {
                // With tryParents set to true, the set also takes entries from parent cultures,
                // down to the neutral resources.
                var resourceSet = Properties.Resources.ResourceManager.GetResourceSet(CultureInfo.CurrentCulture, true, true).Cast<DictionaryEntry>();

                var pictures =  resourceSet
                                .Where(x => x.Value is Bitmap)
                                .Select(x => new Picture((string)x.Key, (Bitmap) x.Value))
                                .ToList();

                List<Picture> filteredPictures;

                // Example: with keys "Splash1_fr", "Splash2_fr" and "Splash_EN" and code "fr",
                // both "_fr" images are candidates; with code "it" none matches, so only
                // "Splash_EN" is left.
                if (pictures.Any(s => s.Name.EndsWith(prefixCulture)))
                    filteredPictures = pictures.Where(s => s.Name.EndsWith(prefixCulture, StringComparison.OrdinalIgnoreCase)).ToList();
                else
                    filteredPictures = pictures.Where(s => s.Name.EndsWith("EN", StringComparison.OrdinalIgnoreCase)).ToList();

                // Next(count) returns an index from 0 to count minus 1. When no key matches, the
                // first bitmap of any name is used.
                var selectedPicture = filteredPictures.Any()
                                      ? filteredPictures[new System.Random().Next(filteredPictures.Count)]
                                      : pictures.FirstOrDefault();

                if ( selectedPicture != null )
                {
                    SplashImage.Source = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap( selectedPicture.Image.GetHbitmap(),
                                                                                IntPtr.Zero,
                                                                                System.Windows.Int32Rect.Empty,
                                                                                System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions()
                                                                              );
                }
                else
                {
                    // Reached only when the resources hold no bitmap at all.
                    var file = prefixCulture.Equals("xx")
                               ? "pack://application:,,,/Resources/SplashScreenLocalized.jpg"
                               : "pack://application:,,,/Resources/SplashScreenDefault.jpg";

                    SplashImage.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(file));
                }
            }
            catch (Exception exception)
            {
                // Any failure is only logged, and the window stays open without a picture.
                Console.WriteLine(string.Format("{0}: {1} {2}", nameof(SplashScreenWindow), exception.Message, exception.InnerException?.Message));
            }
        }

        private bool TryLoadPictureFromDirectory(string language)
        {
            try
            {
                // For example BaseDirectory\Resources\SplashScreens\fr.
                var path = Path.Combine( AppDomain.CurrentDomain.BaseDirectory, @"Resources\SplashScreens", language);

                if ( !Directory.Exists( path ) )
                    return false;

                var files = Directory.GetFiles(path, "*.jpg");

                if ( files.IsEmpty() )
                    return false;

                var image = new System.Windows.Media.Imaging.BitmapImage(new Uri(files[new System.Random().Next(files.Length)], UriKind.Absolute));
                SplashImage.Source = image;
                return true;
            }
            catch (Exception exception)
            {
                Console.WriteLine($"{exception.Message} {exception.InnerException?.Message}");
            }

            // Reached only after an exception, so the caller falls back to the resources.
            return false;
        }

        private void OnLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
            _timer.Start();
        }

        /// <summary>
        /// Runs on a thread-pool thread, because the timer has no synchronizing object.
        /// </summary>
        private void CloseSplashScreen(object o, ElapsedEventArgs elapsedEventArgs)
        {
            _timer.Stop();
            // Unsubscribing ensures the close sequence runs at most once.
            _timer.Elapsed -= CloseSplashScreen;

            // Polls every 10 ms, blocking this pool thread until the caller cancels.
            while (!_closeTrigger.IsCancellationRequested) 
                Thread.Sleep(10);

            // Close must run on the window's UI thread, so Invoke marshals it there.
            Dispatcher.Invoke(new Action(Close), new object[0]);
        }

        /// <summary>
        /// Pairs a resource key with its bitmap so the name filters above can choose among images.
        /// </summary>
        private class Picture
        {
            public string Name { get; }
            public Bitmap Image { get; }

            public Picture( string name, Bitmap image )
            {
                Name = name;
                Image = image;
            }
        }
    }
}
