using System;
using System.Windows.Media;
using GalaSoft.MvvmLight;

namespace Ui.ViewModels
{
    public partial class ColorSetupViewModel : ViewModelBase
    {
        public Color SubMenuItemMouseOverColor
        {
            get => FKEPKNCLAJAPLALDCFEJBGIHIDHIPELGMKMF;
            set
            {
                // The colour and its hex text set each other. The field is assigned before the hex
                // is written, so the hex setter's call back into this setter hits this equality
                // check and stops the loop.
                if (FKEPKNCLAJAPLALDCFEJBGIHIDHIPELGMKMF == value) return;
                FKEPKNCLAJAPLALDCFEJBGIHIDHIPELGMKMF = value;
                // The hex text comes from the converter's own format, not from what the user
                // typed. For example, "#F00" arrives back as the full ARGB text once it has
                // parsed.
                SubMenuItemMouseOverColorHex = (string) LCLJNDMHFEHAEJGADKDGKIGIAMEHGOKEJMAP.ConvertTo(value, typeof(string));
                // This runs after the hex is updated, so anything reacting to the change sees both
                // forms already in sync.
                OnColorChanged(nameof(SubMenuItemMouseOverColor));
                RaisePropertyChanged(nameof(SubMenuItemMouseOverColor));
            }
        }

        public string BtnOnOffPressedBackgroundColorHex
        {
            get => JHMPLKBKNFJPKPBAMILPBLMJNPJLJIMJDFHF;
            set
            {
                // The equality check ends the round trip. When the colour setter writes back the
                // text it produced, the second pass returns here.
                if (JHMPLKBKNFJPKPBAMILPBLMJNPJLJIMJDFHF == value) return;
                // The text is kept even when it does not parse. A half-typed value stays in the
                // box while the colour keeps its last valid value.
                JHMPLKBKNFJPKPBAMILPBLMJNPJLJIMJDFHF = value;
                // Any conversion failure is swallowed, including null, empty or malformed text.
                // The colour is left unchanged and no colour change is reported.
                try
                {
                    // On success this assigns the colour, which may write back the converter's
                    // formatted text. So a short form typed here is replaced in the box by the
                    // long form.
                    BtnOnOffPressedBackgroundColor = (Color) LCLJNDMHFEHAEJGADKDGKIGIAMEHGOKEJMAP.ConvertFrom(value);
                }
                catch (Exception)
                {
                    // Nothing
                }
                // This is raised for every accepted text, valid or not, so the view keeps showing
                // what was typed. After a successful parse it fires twice: once for the formatted
                // text and once here.
                RaisePropertyChanged(nameof(BtnOnOffPressedBackgroundColorHex));
            }
        }

        public Color BtnOnOffPressedBackgroundColor
        {
            get => FMFCGMGGOHPDCACJIKJAEOFENIJFCIHNDFGE;
            set
            {
                if (FMFCGMGGOHPDCACJIKJAEOFENIJFCIHNDFGE == value) return;
                FMFCGMGGOHPDCACJIKJAEOFENIJFCIHNDFGE = value;
                // This has the same ordering as the other colour setters: field first, then the
                // hex, then the notifications.
                BtnOnOffPressedBackgroundColorHex = (string) LCLJNDMHFEHAEJGADKDGKIGIAMEHGOKEJMAP.ConvertTo(value, typeof(string));
                OnColorChanged(nameof(BtnOnOffPressedBackgroundColor));
                RaisePropertyChanged(nameof(BtnOnOffPressedBackgroundColor));
            }
        }

        public string BtnOnOffPressedMouseOverBackgroundColorHex
        {
            get => OOADBHGIGGMGMDBKBJPDGEBONGCGODGFLKON;
            set
            {
                if (OOADBHGIGGMGMDBKBJPDGEBONGCGODGFLKON == value) return;
                OOADBHGIGGMGMDBKBJPDGEBONGCGODGFLKON = value;
                // Invalid text is ignored, as for the other hex setters. Only the text changes.
                try
                {
                    BtnOnOffPressedMouseOverBackgroundColor = (Color) LCLJNDMHFEHAEJGADKDGKIGIAMEHGOKEJMAP.ConvertFrom(value);
                }
                catch (Exception)
                {
                    // ignore
                }
                RaisePropertyChanged(nameof(BtnOnOffPressedMouseOverBackgroundColorHex));
            }
        }

        public Color BtnOnOffPressedMouseOverBackgroundColor
        {
            get => HMHCIJGCJOKLGHJJGMGDKBPLKKLMDNBMJAJE;
            set
            {
                if (HMHCIJGCJOKLGHJJGMGDKBPLKKLMDNBMJAJE == value) return;
                HMHCIJGCJOKLGHJJGMGDKBPLKKLMDNBMJAJE = value;
                BtnOnOffPressedMouseOverBackgroundColorHex = (string) LCLJNDMHFEHAEJGADKDGKIGIAMEHGOKEJMAP.ConvertTo(value, typeof(string));
                OnColorChanged(nameof(BtnOnOffPressedMouseOverBackgroundColor));
                RaisePropertyChanged(nameof(BtnOnOffPressedMouseOverBackgroundColor));
            }
        }

        public string BtnOnOffPressedBorderColorHex
        {
            get => OIMHLDDDGBLONBBGJFMKAECCAPBODLDCHCEH;
            set
            {
                if (OIMHLDDDGBLONBBGJFMKAECCAPBODLDCHCEH == value) return;
                OIMHLDDDGBLONBBGJFMKAECCAPBODLDCHCEH = value;
                // Invalid text is ignored, as for the other hex setters. Only the text changes.
                try
                {
                    BtnOnOffPressedBorderColor = (Color) LCLJNDMHFEHAEJGADKDGKIGIAMEHGOKEJMAP.ConvertFrom(value);
                }
                catch (Exception)
                {
                    // ignore
                }
                RaisePropertyChanged(nameof(BtnOnOffPressedBorderColorHex));
            }
        }

        public Color BtnOnOffPressedBorderColor
        {
            get => NFBMFJBMNDNGGGKDNIABMLBJIOJGPMDPHAIG;
            set
            {
                if (NFBMFJBMNDNGGGKDNIABMLBJIOJGPMDPHAIG == value) return;
                NFBMFJBMNDNGGGKDNIABMLBJIOJGPMDPHAIG = value;
                BtnOnOffPressedBorderColorHex = (string) LCLJNDMHFEHAEJGADKDGKIGIAMEHGOKEJMAP.ConvertTo(value, typeof(string));
                OnColorChanged(nameof(BtnOnOffPressedBorderColor));
                RaisePropertyChanged(nameof(BtnOnOffPressedBorderColor));
            }
        }

        public string BtnOnOffReleasedBackgroundColorHex
        {
            get => EDAJFBADHPELMFMCICNOIONLNNCJGKMCAACH;
            set
            {
                if (EDAJFBADHPELMFMCICNOIONLNNCJGKMCAACH == value) return;
                EDAJFBADHPELMFMCICNOIONLNNCJGKMCAACH = value;
                // Invalid text is ignored, as for the other hex setters. Only the text changes.
                try
                {
                    BtnOnOffReleasedBackgroundColor = (Color) LCLJNDMHFEHAEJGADKDGKIGIAMEHGOKEJMAP.ConvertFrom(value);
                }
                catch (Exception)
                {
                    // Ignore
                }
                RaisePropertyChanged(nameof(BtnOnOffReleasedBackgroundColorHex));
            }
        }

        public Color BtnOnOffReleasedBackgroundColor
        {
            get => NLDNKEFEEHIPICEABDGLDKPCOIJOHCNOIAJH;
            set
            {
                if (NLDNKEFEEHIPICEABDGLDKPCOIJOHCNOIAJH == value) return;
                NLDNKEFEEHIPICEABDGLDKPCOIJOHCNOIAJH = value;
                BtnOnOffReleasedBackgroundColorHex = (string) LCLJNDMHFEHAEJGADKDGKIGIAMEHGOKEJMAP.ConvertTo(value, typeof(string));
                OnColorChanged(nameof(BtnOnOffReleasedBackgroundColor));
                RaisePropertyChanged(nameof(BtnOnOffReleasedBackgroundColor));
            }
        }

        public string BtnOnOffReleasedMouseOverBackgroundColorHex
        {
            get => KGAHMICOPNFAIBGMJAAJMCJLJOFCFLKAPAGF;
            set
            {
                if (KGAHMICOPNFAIBGMJAAJMCJLJOFCFLKAPAGF == value) return;
                KGAHMICOPNFAIBGMJAAJMCJLJOFCFLKAPAGF = value;
                // Invalid text is ignored, as for the other hex setters. Only the text changes.
                try
                {
                    BtnOnOffReleasedMouseOverBackgroundColor = (Color) LCLJNDMHFEHAEJGADKDGKIGIAMEHGOKEJMAP.ConvertFrom(value);
                }
                catch (Exception)
                {
                    // Ignored
                }
                RaisePropertyChanged(nameof(BtnOnOffReleasedMouseOverBackgroundColorHex));
            }
        }

        public Color BtnOnOffReleasedMouseOverBackgroundColor
        {
            get => NJECFHOIALECKJMPPPJHOFICMHEKDJCGCDAO;
            set
            {
                if (NJECFHOIALECKJMPPPJHOFICMHEKDJCGCDAO == value) return;
                NJECFHOIALECKJMPPPJHOFICMHEKDJCGCDAO = value;
                BtnOnOffReleasedMouseOverBackgroundColorHex = (string) LCLJNDMHFEHAEJGADKDGKIGIAMEHGOKEJMAP.ConvertTo(value, typeof(string));
                OnColorChanged(nameof(BtnOnOffReleasedMouseOverBackgroundColor));
                RaisePropertyChanged(nameof(BtnOnOffReleasedMouseOverBackgroundColor));
            }
        }

        public string BtnOnOffReleasedBorderColorHex
        {
            get => NNEJCHKPKBIDBEFKLIKICCGGNJFPCDBNGGMO;
            set
            {
                if (NNEJCHKPKBIDBEFKLIKICCGGNJFPCDBNGGMO == value) return;
                NNEJCHKPKBIDBEFKLIKICCGGNJFPCDBNGGMO = value;
                // Invalid text is ignored, as for the other hex setters. Only the text changes.
                try
                {
                    BtnOnOffReleasedBorderColor = (Color) LCLJNDMHFEHAEJGADKDGKIGIAMEHGOKEJMAP.ConvertFrom(value);
                }
                catch (Exception)
                {
                    // Ignored
                }
                RaisePropertyChanged(nameof(BtnOnOffReleasedBorderColorHex));
            }
        }

        public Color BtnOnOffReleasedBorderColor
        {
            get => MOCODDMALJDHBDDFCJBDAMFHIMLDACMOBOAE;
            set
            {
                // Setting the same colour again returns here with no notifications, so
                // OnColorChanged fires only on a real change.
                if (MOCODDMALJDHBDDFCJBDAMFHIMLDACMOBOAE == value) return;
                MOCODDMALJDHBDDFCJBDAMFHIMLDACMOBOAE = value;
                BtnOnOffReleasedBorderColorHex = (string) LCLJNDMHFEHAEJGADKDGKIGIAMEHGOKEJMAP.ConvertTo(value, typeof(string));
                OnColorChanged(nameof(BtnOnOffReleasedBorderColor));
                RaisePropertyChanged(nameof(BtnOnOffReleasedBorderColor));
            }
        }
    }
}
