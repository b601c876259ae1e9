/*
 * Lists one close option per enum value, each with a localized name and description, and tracks
 * which is selected. Changing the selection tells bound views that the shown description changed.
 */
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight;
using Ui.Enumerations;
using Ui.Models;

namespace Ui.ViewModels
{
    public class CloseViewModel : ViewModelBase
    {
        public List<CloseVariant> CloseVariants { get; private set; }

        public bool CloseServerOnly
        {
			// Zero or one variant means there is no real choice to offer.
			get => CloseVariants.Count <= 1;
		}

        public AppCloseVariants SelectedVariant
        {
            get => selectedVariant;
            set
            {
                selectedVariant = value;
                RaisePropertyChanged(nameof(CurrentDescription));
            }
        }

        /// <summary>
        /// Uses the enum's integer value as a list index, which lines up when the values run 0, 1,
        /// 2 in sorted order.
        /// </summary>
        public string CurrentDescription => CloseVariants[(int)SelectedVariant].Description;

        AppCloseVariants selectedVariant;

        /// <summary>
        /// One variant per AppCloseVariants value, in enum order, with its name and description
        /// from the language dictionaries; the stored exit option is preselected.
        /// </summary>
        public CloseViewModel(int defaultExitOption)
        {
            // A missing or non-string resource yields a null text instead of an exception.
            CloseVariants = System.Enum.GetValues(typeof(AppCloseVariants)).Cast<AppCloseVariants>()
                .Select(v => new CloseVariant(v,
                    System.Windows.Application.Current.TryFindResource(v + "Name") as string,
                    System.Windows.Application.Current.TryFindResource(v + "Description") as string))
                .ToList();
            SelectedVariant = (AppCloseVariants)defaultExitOption;
        }
    }
}
