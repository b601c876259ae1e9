/*
 * Builds a list of theme entries, one for each key in ThemeManager.AvailableThemeKeys. Each entry
 * holds four relative resource dictionary URIs: export-process styles for that theme, shared
 * export-process styles, general styles for that theme, and fonts. The static constructor fills
 * the list once, before Themes is first read, and Themes returns that same list instance.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Common.ViewModel.ChildWindow;
using Message = Common.Extensions.Key.Message;
using Common.ViewModel.Page;
using System.Windows.Input;
using Common;
using EnumConstants;
using Common.Dialogs.Save;
using Common.Extensions.Convert;
using Ui.ExportProcess;
using IOManager;
using System.Linq.Expressions;
using System.Windows.Controls;
using Common.Themes;
using GalaSoft.MvvmLight.CommandWpf;
using Common.ViewModel;
using System.Windows.Forms;
using Common.Helpers;
using Common.Helpers.Methods;
using Common.CustomException;
using Utils;
using Common.Commands;
using Common.Helpers.Interface;
using Common.Extensions.HTMLParsers;
using Shapes;
using Drawings;
using DrawingState = Shapes.DrawingState;

namespace Ui.ExportProcess {
    static class ExportProcessThemes {
        static readonly List<ThemeEntity> themes;

        static internal List<ThemeEntity> Themes {
            get { return themes; }
        }

        static ExportProcessThemes() {

            themes = new List<ThemeEntity>();

            // The key is put into the two per-theme paths, so a key of Dark gives
            // ExportProcess/Themes/Dark/ExportProcessStylesResources.xaml and
            // Themes/Dark/StylesResources.xaml.
            foreach (string theme in ThemeManager.AvailableThemeKeys) {

                Themes.Add(new ThemeEntity(theme) {
                    Resources = new List<Uri> {
                        new Uri(string.Format("ExportProcess/Themes/{0}/ExportProcessStylesResources.xaml", theme), UriKind.Relative),
                        new Uri("ExportProcess/Themes/ExportProcessStylesResources.xaml", UriKind.Relative),
                        new Uri(string.Format("Themes/{0}/StylesResources.xaml", theme), UriKind.Relative),
                        new Uri("Themes/Fonts.xaml", UriKind.Relative)
                    }
                });
            }
        }
    }
}
