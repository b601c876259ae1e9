/*
 * Backs a license manager window: it shows a tree of software features with their license, trial
 * and expiry state, and exposes commands to refresh data, request trials, request a license and
 * apply a license file. Feature metadata comes from the licence info service as a SoftwareFeatures
 * object, and RebuildTree turns it into display nodes held in a list behind an ICollectionView.
 * License data from the license manager arrives through events as raw bytes or active-feature
 * sets. It is copied into local collections, and UpdateTree then recomputes each node's flags and
 * visibility from them. Tree rebuilds and license updates take the static FeatureTreeLock, and
 * collection changes and view refreshes go through the dispatcher.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using Wpf.DialogService.Abstract;
using Wpf.DialogService.EventArgs;
using Common.EventArgs;
using Common.ExtensionMethods;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using Microsoft.Win32;
using EvlaRix.Abstract;
using EvlaRix.DataService;
using EvlaRix.Enums;
using EvlaRix.Model;
using EvlaRix.View;
using Common.Resources.Languages;
using Common.Helpers.Methods;

namespace EvlaRix.ViewModel
{
    public class LicManagerViewModel : ViewModelBase, IDialogRequestClose
    {
        #region Declarations

        /// <summary>
        /// Static, so every instance of this view model shares the one lock. It serializes tree
        /// rebuilds, active-feature updates and license data updates.
        /// </summary>
        private static readonly object FeatureTreeLock = new object();

        private bool _btnUpdateLicenseInfoEnabled = true;
        private readonly IModelessDialogService _dialogService;
        private readonly ILicenceInfoService _licenceInfoService;
        private readonly ILicenseManager _licenseManager;
        private readonly ILicenseDataParser _licenseDataParser;

        /// <summary>
        /// Backing list for FeaturesCollection. It holds one display root per feature tree in the
        /// server's visual hierarchy and is only filled inside the dispatcher call in RebuildTree.
        /// </summary>
        private readonly List<TreeModel<DisplayFeatureTreeItem>> _featuresCollection;
        private TreeModel<DisplayFeatureTreeItem> _selectedFeature;
        /// <summary>
        /// Last SoftwareFeatures passed to RebuildTree, or null. FillAndAddTreeNode looks features
        /// and categories up in it, and a TreeFilter change rebuilds from it.
        /// </summary>
        private SoftwareFeatures _softwareFeaturesLocalCopy;

        /// <summary>
        /// Language code passed to Convert when display items are built. HandleLanguageChagned
        /// replaces it and refetches the tree so the names are translated again.
        /// </summary>
        private string _language = Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName;

        #region Local copy of server license data

        /// <summary>
        /// Feature codes for which no trial can be requested. UpdateItem sets TrialIsAvailable to
        /// false for any code in this set.
        /// </summary>
        private readonly HashSet<LicenseCode> _trialsUnavail;
        /// <summary>
        /// Time-limited features keyed by code; UpdateItem copies each one's EndTime into the
        /// display item's TimeToComplete.
        /// </summary>
        private readonly Dictionary<LicenseCode, LimitedFeature> _limitedFeatures;
        /// <summary>
        /// Trials that are running now, keyed by code. A feature found here gets TrialIsActiveNow
        /// and its remaining trial time.
        /// </summary>
        private readonly Dictionary<LicenseCode, Trial> _trials;
        private LicenseTreeFilter _treeFilter;
        private string _licenseOwner;
        private uint _devSerialNumber;
        private uint _licensePeriodEnd;
        private bool _childWindowIsOpened;

        #endregion

        #region License info from server

        /// <summary>
        /// Codes the license manager reports as active. They decide LicenseApplied and the
        /// passive-activation rules in IsFeatureHasPassiveActivate.
        /// </summary>
        private readonly HashSet<LicenseCode> _activeFeatures;
        private string _activationCode;

        #endregion

        #endregion

        #region Events

        public event EventHandler<DialogCloseRequestedEventArgs> CloseRequested;

        protected virtual void OnCloseRequested(DialogCloseRequestedEventArgs e)
        {
            CloseRequested?.Invoke(this, e);
        }

        public event EventHandler<EventArgs<string>> LicenseOwnerChanged;

        private void OnLicenseOwnerChanged(string ownerName)
        {
            LicenseOwnerChanged?.Invoke(this, new EventArgs<string>(ownerName));
        }

        #endregion

        #region Bindings

        /// <summary>
        /// Changing the filter starts a full tree rebuild on a background task from the last
        /// received SoftwareFeatures, so visibility is computed again. Assigning the same value
        /// does nothing.
        /// </summary>
        public LicenseTreeFilter TreeFilter
        {
            get { return _treeFilter; }
            set
            {
                if (_treeFilter == value)
                {
                    return;
                }
                _treeFilter = value;
                RaisePropertyChanged("TreeFilter");
                HelperMethods.StartNewTask(() => RebuildTree(_softwareFeaturesLocalCopy));
            }
        }

        public ICollectionView FeaturesCollection { get; }

        /// <summary>
        /// BtnRequstTrialEnabled depends on the selection, so its change notification is raised
        /// together with this property's.
        /// </summary>
        public TreeModel<DisplayFeatureTreeItem> SelectedFeature
        {
            get { return _selectedFeature; }
            set
            {
                Set("SelectedFeature", ref _selectedFeature, value);
                RaisePropertyChanged("BtnRequstTrialEnabled");
            }
        }

        public bool BtnUpdateLicenseInfoEnabled
        {
            get { return _btnUpdateLicenseInfoEnabled; }
            private set { Set("BtnUpdateLicenseInfoEnabled", ref _btnUpdateLicenseInfoEnabled, value); }
        }

        /// <summary>
        /// Both license buttons only read the license manager's state. Handlers raise their change
        /// notifications by name whenever the device or license data changes.
        /// </summary>
        public bool BtnRequestLicenseEnabled
        {
            get { return _licenseManager.IsRealDeviceSelected; }
        }

        public bool BtnApplyLicenseEnabled
        {
            get { return _licenseManager.IsRealDeviceSelected; }
        }

        /// <summary>
        /// Every assignment, including the reset to an empty string in ClearLicenseDataLocalCopy,
        /// also raises LicenseOwnerChanged with the new value.
        /// </summary>
        public string LicenseOwner
        {
            get { return _licenseOwner; }
            set
            {
                Set("LicenseOwner", ref _licenseOwner, value);
                OnLicenseOwnerChanged(LicenseOwner);
            }
        }

        public uint DevSerialNumber
        {
            get { return _devSerialNumber; }
            private set
            {
                Set("DevSerialNumber", ref _devSerialNumber, value);
                RaisePropertyChanged("DevSerialNumberString");
            }
        }

        /// <summary>
        /// Shows the serial as eight upper-case hex digits. For example, 255 becomes "000000FF"; a
        /// serial of 0 means none is loaded and gives an empty string.
        /// </summary>
        public string DevSerialNumberString
        {
            get
            {
                if (_devSerialNumber != 0) return _devSerialNumber.ToString("X8");
                return string.Empty;
            }
        }

        public uint LicensePeriodEnd
        {
            get { return _licensePeriodEnd; }
            private set
            {
                Set("LicensePeriodEnd", ref _licensePeriodEnd, value);
                RaisePropertyChanged("LicensePeriodEndString");
                RaisePropertyChanged("IsPerpetualLicense");
            }
        }

        /// <summary>
        /// uint.MaxValue means a perpetual license and shows the localized perpetual text. 0 means
        /// no data and gives an empty string. Any other value is a Unix timestamp, which is
        /// converted to local time and formatted with a format string taken from the application
        /// resources.
        /// </summary>
        public string LicensePeriodEndString
        {
            get
            {
                if (IsPerpetualLicense)
                {
                    return Application.Current.FindResource("StrFeatureStatePerpetual") as string;
                }
                if (_licensePeriodEnd == 0) return string.Empty;
                var time = HelperMethods.UnixTimestampToDateTime(_licensePeriodEnd);
                time = time.ToLocalTime();
                return time.ToString(Application.Current.FindResource("FormatExpirationDateCode") as string);
            }
        }

        /// <summary>
        /// True only when a feature node is selected, its state is Available and UpdateItem has
        /// marked a trial as available for it.
        /// </summary>
        public bool BtnRequstTrialEnabled
        {
            get
            {
                return (_selectedFeature != null) &&
                    (_selectedFeature.Content.State == FeatureState.Available) &&
                    _selectedFeature.Content.TrialIsAvailable;
            }
        }

        public bool ChildWindowIsOpened
        {
            get { return _childWindowIsOpened; }
            set { Set("ChildWindowIsOpened", ref _childWindowIsOpened, value); }
        }

        /// <summary>
        /// Shows nothing when no real device is selected, and otherwise the stored code in upper
        /// case. The setter compares without regard to case, so "ab12" replacing "AB12" keeps the
        /// old value and raises no notification.
        /// </summary>
        public string ActivationCode
        {
            get
            {
                if (!_licenseManager.IsRealDeviceSelected)
                {
                    return string.Empty;
                }
                return _activationCode?.ToUpperInvariant();
            }
            set
            {
                if (string.Equals(_activationCode, value, StringComparison.OrdinalIgnoreCase))
                {
                    return;
                }
                _activationCode = value;
                RaisePropertyChanged("ActivationCode");
            }
        }

        #endregion

        /// <summary>
        /// The sentinel uint.MaxValue in the period end marks a license that never expires.
        /// </summary>
        public bool IsPerpetualLicense
        {
            get { return _licensePeriodEnd == uint.MaxValue; }
        }

        /// <summary>
        /// Set and cleared by the window's loaded and unloaded commands.
        /// </summary>
        public bool IsOpened { get; private set; }

        #region Commands

        public ICommand OkCmd { get; }

        public ICommand CancelCmd { get; }

        public ICommand UpdateCmd { get; }

        public ICommand RequestTrialCmd { get; }

        public ICommand WindowLoadedCmd { get; }

        public ICommand WindowUnloadedCmd { get; }

        public ICommand RequestLicenseCmd { get; }

        public ICommand ApplyLicenseCmd { get; }

        #endregion

        /// <summary>
        /// The order matters here. The local collections exist before the license manager events
        /// are subscribed, because those handlers write into them. The collection view wraps
        /// _featuresCollection before the asynchronous feature fetch starts, and that fetch calls
        /// RebuildTree when it completes.
        /// </summary>
        public LicManagerViewModel(ILicenceInfoService licenceInfoService, IModelessDialogService dialogService, ILicenseManager licenseManager)
        {
            #region Initialing local license data copy

            _trialsUnavail = new HashSet<LicenseCode>();
            _limitedFeatures = new Dictionary<LicenseCode, LimitedFeature>();
            _trials = new Dictionary<LicenseCode, Trial>();
            _treeFilter = LicenseTreeFilter.All;

            _activeFeatures = new HashSet<LicenseCode>();

            #endregion

            #region Register callbacks

            _licenseManager = licenseManager;
            _licenseManager.LicenseInfoChanged += HandleLicenseInfoChanged;
            _licenseManager.ActiveFeaturesChanged += HandleActiveFeaturesChanged;
            _licenseManager.ActivationCodeChanged += HandleActivationCodeChanged;
            _licenseManager.DeviceChanged += HandleDeviceChanged;

            #endregion

            #region Get information

            _licenseDataParser = new LicenseInfoParser();
            _featuresCollection = new List<TreeModel<DisplayFeatureTreeItem>>();
            // The default view is a view over the same list instance. Later Add and Clear calls on
            // the list only show up in the UI after FeaturesCollection.Refresh is called.
            FeaturesCollection = CollectionViewSource.GetDefaultView(_featuresCollection);
            _licenceInfoService = licenceInfoService;
            _licenceInfoService.GetLicenceInfoAsync(RebuildTree);

            #endregion

            #region Checking settings

            _dialogService = dialogService;
            // Maps the license request view model to its window type so that _dialogService.Show
            // in RequestLicense can open the matching window.
            _dialogService.Register<RequestLicenceViewModel, RequestLicenseWnd>();

            #endregion

            SimpleIoc.Default.GetInstance<LocalizationManager>().LanguageChanged += HandleLanguageChagned;

            OkCmd = new RelayCommand(() => OnCloseRequested(new DialogCloseRequestedEventArgs(true)));
            CancelCmd = new RelayCommand(() => OnCloseRequested(new DialogCloseRequestedEventArgs(false)));
            UpdateCmd = new RelayCommand(UpdateAll);
            RequestTrialCmd = new RelayCommand(RequestTrial);
            WindowLoadedCmd = new RelayCommand(WindowLoaded);
            WindowUnloadedCmd = new RelayCommand(WindowUnloaded);
            RequestLicenseCmd = new RelayCommand(RequestLicense);
            ApplyLicenseCmd = new RelayCommand(ApplyLicense);
        }

        #region UI commands

        /// <summary>
        /// Lets the user pick a license file and sends its contents to the license manager.
        /// ChildWindowIsOpened stays true while the modal file dialog is open and is reset in
        /// finally even if something throws. Loading and sending run on a background task, so the
        /// finally block can run before that task completes.
        /// </summary>
        private void ApplyLicense()
        {
            try
            {
                _licenseManager.LogMessage("Apply license file called");
                var dlg = new OpenFileDialog
                {
                    DefaultExt = ".lic"
                };

                // The two resource strings are joined with "|" into the filter. File dialog
                // filters expect description|pattern pairs separated by "|", so each resource has
                // to hold its own description and pattern.
                var builder = new StringBuilder();
                builder.Append(Application.Current.FindResource("FdLicenseFileFilter") as string);
                builder.Append("|");
                builder.Append(Application.Current.FindResource("FdAllFilesFilter") as string);
                dlg.Filter = builder.ToString();
                ChildWindowIsOpened = true;

                var result = dlg.ShowDialog();
                if (result == true)
                {
                    HelperMethods.StartNewTask(() =>
                    {
                        var licInfo = LicenseFileLoader.LoadLicenseFile(dlg.FileName);
                        // Nothing is sent when the loader returns null or an empty string.
                        if (string.IsNullOrEmpty(licInfo)) return;
                        _licenseManager.LogMessage("Send license string to server");
                        _licenseManager.ApplyLicense(licInfo);
                    });
                }
                else
                {
                    _licenseManager.LogMessage("Apply license file cancelled");
                }
            }
            catch (Exception ex)
            {
                _licenseManager.LogError(ex);
            }
            finally
            {
                ChildWindowIsOpened = false;
            }
        }

        /// <summary>
        /// Copies the manager's current activation code into the bound property first, so the
        /// request window can use it. It then registers a factory for the request view model in the
        /// default container, resolves it, and opens it as a modeless child of this view model's
        /// window.
        /// </summary>
        private void RequestLicense()
        {
            try
            {
                ActivationCode = _licenseManager.ActivationCode;
                SimpleIoc.Default.Register(() => new RequestLicenceViewModel());
                var licenseRequestModel = SimpleIoc.Default.GetInstance<RequestLicenceViewModel>();

                var parentDialog = _dialogService.ParentService.GetRelatedView(this);
                ChildWindowIsOpened = true;
                _dialogService.Show(licenseRequestModel, parentDialog as Window,
                    () =>
                    {
                        // The close callback unregisters the factory so the next request can
                        // register it again. It also clears ChildWindowIsOpened.
                        SimpleIoc.Default.Unregister<RequestLicenceViewModel>();
                        ChildWindowIsOpened = false;
                    });
            }
            catch (Exception ex)
            {
                _licenseManager.LogError(ex);
            }
        }

        /// <summary>
        /// With an empty tree this fetches the feature metadata again; RebuildTree then requests a
        /// license data update itself. Once a tree exists, only the license data request is sent,
        /// on a background task.
        /// </summary>
        private void UpdateAll()
        {
            if (_featuresCollection.IsEmpty())
            {
                _licenceInfoService.GetLicenceInfoAsync(RebuildTree);
            }
            else
            {
                HelperMethods.StartNewTask(SendUpdateLicenseDataRequest);
            }
        }

        /// <summary>
        /// Called when the window loads. It marks the window open, clears any stale child-window
        /// flag and starts a refresh in the background.
        /// </summary>
        private void WindowLoaded()
        {
            IsOpened = true;
            ChildWindowIsOpened = false;
            HelperMethods.StartNewTask(UpdateAll);
        }
        private void WindowUnloaded()
        {
            IsOpened = false;
        }

        /// <summary>
        /// Category nodes have no feature code, so the request is ignored for them. The code is
        /// read before the task starts, so a selection change while the task runs does not change
        /// which trial is activated.
        /// </summary>
        private void RequestTrial()
        {
            if (_selectedFeature == null)
            {
                _licenseManager.LogMessage("Unable to request trial: selected feature node is null");
                return;
            }
            if (_selectedFeature.Content.IsCategory) return;

            var code = SelectedFeature.Content.FeatureCode;
            HelperMethods.StartNewTask(() =>
                {
                    _licenseManager.LogMessage($"Trial for feature <{code:G}> requested");
                    _licenseManager.ActivateTrial(code);
                });
        }

        #endregion

        #region Managing Server signals

        /// <summary>
        /// The device selection decides both license button states, so their bindings are told to
        /// re-read them.
        /// </summary>
        private void HandleDeviceChanged(object sender, System.EventArgs e)
        {
            RaisePropertyChanged("BtnApplyLicenseEnabled");
            RaisePropertyChanged("BtnRequestLicenseEnabled");
        }

        private void HandleActivationCodeChanged(object sender, EventArgs<string> args)
        {
            ActivationCode = args.Data;
            RaisePropertyChanged("BtnApplyLicenseEnabled");
            RaisePropertyChanged("BtnRequestLicenseEnabled");
        }

        /// <summary>
        /// Raised with raw license bytes from the server. The update button is disabled during
        /// parsing, which also makes SendUpdateLicenseDataRequest skip new requests. If parsing
        /// fails or the result is not a LicenseInfo, UpdateLicenseData receives null, clears the
        /// local copy and enables the button again.
        /// </summary>
        private void HandleLicenseInfoChanged(object sender, EventArgs<byte[]> e)
        {
            BtnUpdateLicenseInfoEnabled = false;
            var data = e.Data;
            LicenseInfo licInfo = null;
            try
            {
                licInfo = _licenseDataParser.Parse(data) as LicenseInfo;
            }
            catch (Exception ex)
            {
                licInfo = null;
                _licenseManager.LogError(ex);
                _licenseManager.LogMessage($"Unable to parse license info struct ({data.Length})");
            }
            finally
            {
                UpdateLicenseData(licInfo);
            }
        }

        /// <summary>
        /// Replaces the active-feature set under the tree lock. A null set leaves it empty. Either
        /// way the finally block logs the codes as decimal numbers and recomputes every node, so a
        /// null payload shows all features as unlicensed.
        /// </summary>
        private void HandleActiveFeaturesChanged(object sender, EventArgs<HashSet<LicenseCode>> e)
        {
            lock(FeatureTreeLock){
                try
                {
                    _activeFeatures.Clear();
                    if (e.Data == null)
                    {
                        return;
                    }
                    foreach (var code in e.Data)
                    {
                        _activeFeatures.Add(code);
                    }
                }
                finally
                {
                    var message = "Active features updated: " + string.Join(", ", _activeFeatures.Select(s => s.ToString("D")));
                    _licenseManager.LogMessage(message);
                    UpdateTree();
                }
            }
        }

        /// <summary>
        /// Stores the new language and refreshes the date text, which is formatted with a resource
        /// string. The whole tree is then fetched and rebuilt, because node texts are only
        /// translated when Convert is called during a rebuild.
        /// </summary>
        private void HandleLanguageChagned(object sender, EventArgs<CultureInfo> e)
        {
            _language = e.Data.TwoLetterISOLanguageName;
            RaisePropertyChanged("LicensePeriodEndString");
            RaisePropertyChanged("IsPerpetualLicense");
            _licenceInfoService.GetLicenceInfoAsync(RebuildTree); // retranslate Feature Tree based on new Culture
        }

        #endregion

        #region Featurtes Tree building routine

        /// <summary>
        /// Builds display trees from the feature hierarchy and replaces the list's contents. The
        /// old selection is captured before the list is cleared so it can be restored afterwards. A
        /// null source leaves the tree empty and also clears the local copy, so later filter
        /// changes rebuild nothing. Once the lock is released, a license data update is requested
        /// so the new nodes get their state.
        /// </summary>
        private void RebuildTree(SoftwareFeatures source)
        {
            lock(FeatureTreeLock){
                var lastSelectedNode = SelectedFeature;
                _featuresCollection.Clear();
                _softwareFeaturesLocalCopy = source;
                if (source == null)
                {
                    _licenseManager.LogError("Received feature visual tree is null!");
                    return;
                }
                // The display trees are built in a separate list while the lock is held, and only
                // the dispatcher call adds them to the bound collection.
                var visualTrees = new List<TreeModel<DisplayFeatureTreeItem>>();
                foreach (var rootNode in source.VisualHierarchy.FeatureTrees)
                {
                    // Roots start expanded. The root's own content comes from FillAndAddTreeNode
                    // with rootItem set, and each descendant is then added below it.
                    var root = new TreeModel<DisplayFeatureTreeItem> { IsExpanded = true };
                    FillAndAddTreeNode(rootNode, root, true);
                    FillTree(rootNode.Children, root);
                    visualTrees.Add(root);
                }

                HelperMethods.RunInDispatcherThread(() =>
                    {
                        foreach (var visualTreeRootNode in visualTrees)
                        {
                            _featuresCollection.Add(visualTreeRootNode);
                        }
                        RefreshVisualTrees(lastSelectedNode);
                    });
            }
            HelperMethods.StartNewTask(SendUpdateLicenseDataRequest);
        }

        /// <summary>
        /// Finds the node matching the old selection's content, but only among the children of the
        /// first root. If it is found, the node is selected and its parents are expanded so it is
        /// visible. First() throws if the collection is empty.
        /// </summary>
        private void RetriveSelectedNode(TreeModel<DisplayFeatureTreeItem> lastSelectedNode)
        {
            var rootFeatureNode = _featuresCollection.First();
            if (lastSelectedNode == null) return;
            SelectedFeature = TreeModel<DisplayFeatureTreeItem>.GetNodeById(lastSelectedNode.Content, rootFeatureNode.Children);
            if (SelectedFeature == null) return;
            SelectedFeature.IsSelected = true;
            TreeModel<DisplayFeatureTreeItem>.ExpandParentNodes(SelectedFeature);
        }

        /// <summary>
        /// Does nothing while the update button is disabled, which is the case while
        /// HandleLicenseInfoChanged is parsing a reply. This keeps a new update request from being
        /// sent during that time.
        /// </summary>
        private void SendUpdateLicenseDataRequest()
        {
            if (!BtnUpdateLicenseInfoEnabled) return;
            BtnUpdateLicenseInfoEnabled = true;
            _licenseManager.LogMessage("Send request to update license data");
            _licenseManager.RequestLicenseInfoUpdate();
        }

        /// <summary>
        /// Walks the source depth first. It relies on FillAndAddTreeNode having just appended the
        /// display child, so that Children.Last() is the counterpart of the current source node
        /// when recursing.
        /// </summary>
        private void FillTree(IEnumerable<TreeModel<NodeBase>> source, TreeModel<DisplayFeatureTreeItem> displayTree)
        {
            foreach (var node in source)
            {
                FillAndAddTreeNode(node, displayTree);
                if (node.Children.Any())
                {
                    FillTree(node.Children, displayTree.Children.Last());
                }
            }
        }

        /// <summary>
        /// Converts one hierarchy node to a display item and either sets it as the root content or
        /// appends it as a child. The hierarchy node is replaced by the entry with the same code
        /// from the flat feature or category tables when one exists. If there is none, the
        /// hierarchy node itself is converted and the missing code is logged. Content that is
        /// neither a feature nor a category adds nothing.
        /// </summary>
        private void FillAndAddTreeNode(TreeModel<NodeBase> featureBase, TreeModel<DisplayFeatureTreeItem> displayTree, bool rootItem = false)
        {
            var featureNode = featureBase.Content as FeatureNode;
            if (featureNode != null)
            {
                if (_softwareFeaturesLocalCopy.FeatureLinear.Features.TryGetValue(featureNode.Code, out var feature))
                {
                    featureNode = feature;
                }
                else
                {
                    _licenseManager.LogMessage($"No information about feature with code #{featureNode.Code}!");
                }
                var item = featureNode.Convert(_language);
                if (rootItem)
                {
                    displayTree.Content = item;
                }
                else
                {
                    displayTree.AddChild(item);
                }
            }
            else
            {
                var categoryNode = featureBase.Content as CategoryNode;
                if (categoryNode == null) return;
                if (_softwareFeaturesLocalCopy.CategoryLinear.Categories.TryGetValue(categoryNode.Code, out var category))
                {
                    categoryNode = category;
                }
                else
                {
                    _licenseManager.LogMessage($"No information about category with code #{categoryNode.Code}!");
                }
                if (rootItem)
                {
                    displayTree.Content = categoryNode.Convert(_language);
                }
                else
                {
                    displayTree.AddChild(categoryNode.Convert(_language));
                }
            }
        }

        /// <summary>
        /// Sets visibility from the feature state and the filter flags, checked in order. Special
        /// features are shown only when licensed, and deprecated ones are always hidden.
        /// AvailableByDefault and InDevelopment depend only on their own flags. All other states
        /// depend on the LicenseApplied or Unlicensed flag. For example, an unlicensed Available
        /// feature is hidden when the Unlicensed flag is missing.
        /// </summary>
        private void ApplyFilters(TreeModel<DisplayFeatureTreeItem> node)
        {
            var item = node.Content;
            if (item.State == FeatureState.Special)
            {
                node.IsVisible = item.LicenseApplied;
                return;
            }
            if (item.State == FeatureState.Deprecated)
            {
                node.IsVisible = false;
                return;
            }

            if (item.State == FeatureState.AvailableByDefault)
            {
                if (_treeFilter.HasFlag(LicenseTreeFilter.AvailableByDefault))
                {
                    node.IsVisible = true;
                }
                else
                {
                    node.IsVisible = false;
                }
                return;
            }
            if (item.State == FeatureState.InDevelopment)
            {
                if (_treeFilter.HasFlag(LicenseTreeFilter.InDevelopment))
                {
                    node.IsVisible = true;
                }
                else
                {
                    node.IsVisible = false;
                }
                return;
            }

            if (item.LicenseApplied && !_treeFilter.HasFlag(LicenseTreeFilter.LicenseApplied))
            {
                node.IsVisible = false;
                return;
            }
            if (!item.LicenseApplied && !_treeFilter.HasFlag(LicenseTreeFilter.Unlicensed))
            {
                node.IsVisible = false;
                return;
            }
            node.IsVisible = true;
        }

        /// <summary>
        /// Called when license data is received from server
        /// </summary>
        /// <param name="data"></param>
        internal void UpdateLicenseData(LicenseInfo data)
        {
            RaisePropertyChanged("BtnApplyLicenseEnabled");
            RaisePropertyChanged("BtnRequestLicenseEnabled");
            lock (FeatureTreeLock)
            {
                _licenseManager.LogMessage("Update server license data");
                try
                {
                    ClearLicenseDataLocalCopy();
                    if (data == null) return;
                    if (data.TrialsUnavailable != null)
                    {
                        foreach (var code in data.TrialsUnavailable)
                        {
                            _trialsUnavail.Add(code);
                        }
                    }

                    if (data.LimitedFeatures != null)
                    {
                        // AddRange fills the dictionaries that were just cleared, so entries from
                        // an earlier update cannot collide with the new ones.
                        _limitedFeatures.AddRange(data.LimitedFeatures);
                    }

                    if (data.Trials != null)
                    {
                        _trials.AddRange(data.Trials);
                    }

                    // Each of these setters raises its own notifications, and setting the owner
                    // also raises LicenseOwnerChanged.
                    DevSerialNumber = data.Serial;
                    LicenseOwner = data.OwnerName;
                    LicensePeriodEnd = data.LicensePeriodEnd;
                }
                catch (Exception ex)
                {
                    _licenseManager.LogError(ex);
                }
                finally
                {
                    UpdateTree();
                    BtnUpdateLicenseInfoEnabled = true;
                    List<string> expiryingLong = new List<string>();
                    List<string> expiryingShort = new List<string>();
                    List<string> expiryingTrial = new List<string>();
                    // The expiry scan only looks at a root with children whose display name equals
                    // a fixed literal. Within it, only features that sit directly inside that
                    // root's category children are checked; deeper nodes are not visited.
                    foreach (TreeModel<DisplayFeatureTreeItem> node in this._featuresCollection)
                    {
                        if (node.Children.Any() && node.Content.Name.Equals("RENBETEC"))
                        {
                            foreach (TreeModel<DisplayFeatureTreeItem> child in node.Children)
                            {
                                if (child.Content.IsCategory)
                                {
                                    foreach (TreeModel<DisplayFeatureTreeItem> innerNode in child.Children)
                                    {
                                        if (innerNode.Content.IsCategory)
                                        {
                                            continue;
                                        }
                                        // The difference in whole days between the feature's end
                                        // time and today, rounded. For example, an end time three
                                        // days ahead gives 3 and goes to the short list, 10 goes
                                        // to the long list, and 20 goes on to the trial check.
                                        // Features with no limit have the default date, give a
                                        // large negative number and are skipped.
                                        double changed = Math.Round((innerNode.Content.TimeToComplete - DateTime.Today).TotalDays);
                                        if (changed >= 0)
                                        {
                                            if (changed < 5)
                                            {
                                                expiryingShort.Add(string.Format(Application.Current.TryFindResource("ExpiringFeatureTemplate") as string, innerNode.Content.Name, changed));
                                            }
                                            else if (changed < 14)
                                            {
                                                expiryingLong.Add(string.Format(Application.Current.TryFindResource("ExpiringFeatureTemplate") as string, innerNode.Content.Name, changed));
                                            }
                                            else
                                            {
                                                // Features that are 14 or more days from their end
                                                // are only reported when a trial is running. The
                                                // hour part of TimeToComplete is passed to the trial
                                                // template.
                                                if (innerNode.Content.TrialIsActiveNow)
                                                {
                                                    if (innerNode.Content.TimeToComplete.Hour < 24)
                                                    {
                                                        expiryingTrial.Add(string.Format(Application.Current.TryFindResource("ExpiringTrialTemplate") as string, innerNode.Content.Name, innerNode.Content.TimeToComplete.Hour));
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // All three lists are sent even when empty, so the manager always gets the
                    // current result.
                    _licenseManager.ExpiringFeaturesLongChanged(expiryingLong);
                    _licenseManager.ExpiringFeaturesShortChanged(expiryingShort);
                    _licenseManager.ExpiringTrialsChanged(expiryingTrial);
                }
            }
        }

        /// <summary>
        /// Resets all server-derived data to "none". A serial and period end of 0 make the display
        /// strings empty. The button bindings are refreshed because the device state may have
        /// changed along with the data.
        /// </summary>
        private void ClearLicenseDataLocalCopy()
        {
            _trialsUnavail.Clear();
            _limitedFeatures.Clear();
            _trials.Clear();
            DevSerialNumber = 0;
            LicenseOwner = string.Empty;
            LicensePeriodEnd = 0;
            RaisePropertyChanged("BtnApplyLicenseEnabled");
            RaisePropertyChanged("BtnRequestLicenseEnabled");
        }

        /// <summary>
        /// Does nothing before the first rebuild has filled the collection. Otherwise it recomputes
        /// every node's license flags and filter visibility, then hides empty categories below each
        /// root. Finally it refreshes the view and restores the current selection.
        /// </summary>
        private void UpdateTree()
        {
            if (_featuresCollection.IsEmpty())
            {
                return;
            }
            foreach (var rootNode in _featuresCollection)
            {
                UpdateItem(rootNode);
                UpdateChildren(rootNode.Children);
                CollapseEmptyNode(rootNode);
            }
            RefreshVisualTrees(SelectedFeature);

            _licenseManager.LogMessage("Feature Tree updated");
        }

        /// <summary>
        /// Any node except a root is hidden first and made visible again only through its children.
        /// Children are scanned from last to first. A visible feature child makes the node visible
        /// and stops the scan. A category child that has children makes the node visible and is
        /// processed recursively. A childless category child is hidden. Categories before a visible
        /// feature in the list are not visited once the scan stops.
        /// </summary>
        public void CollapseEmptyNode(TreeModel<DisplayFeatureTreeItem> treeNode)
        {
            if (treeNode.Parent != null)
            {
                treeNode.IsVisible = false;
            }

            for (int i = treeNode.Children.Count() - 1; i >=0 ; i--)
            {
                // Children is an IEnumerable, so each step copies it to an array to read the child
                // at position i.
                var child = treeNode.Children.ToArray()[i];
                if (!child.Content.IsCategory) // feature
                {
                    if (child.IsVisible)
                    {
                        child.Parent.IsVisible = true;
                        break;
                    }
                }
                else // category
                {
                    if (child.Children.Any())
                    {
                        treeNode.IsVisible = true;
                        CollapseEmptyNode(child);
                    }
                    else
                    {
                        child.IsVisible = false;
                    }
                }
            }
        }

        /// <summary>
        /// Recomputes every descendant depth first, in the same order the tree was built.
        /// </summary>
        private void UpdateChildren(IEnumerable<TreeModel<DisplayFeatureTreeItem>> source)
        {
            foreach (var node in source)
            {
                UpdateItem(node);
                if (node.Children.Any())
                {
                    UpdateChildren(node.Children);
                }
            }
        }

        /// <summary>
        /// Feature nodes get their state from the local copies: trial availability, the active
        /// license, the running trial with its remaining time, and the limited end time. Any value
        /// that is missing uses the default TimeSpan or DateTime. After that the visibility filter
        /// is applied; category nodes keep their existing state.
        /// </summary>
        private void UpdateItem(TreeModel<DisplayFeatureTreeItem> node)
        {
            var item = node.Content;
            if (item.IsCategory) return;
            item.TrialIsAvailable = !_trialsUnavail.Contains(item.FeatureCode);

            item.LicenseApplied = FeatureIsActive(item.FeatureCode);
            item.TrialIsActiveNow = _trials.ContainsKey(item.FeatureCode);
            item.SetAvailableTrialPeriod(item.TrialIsActiveNow ? _trials[item.FeatureCode].RemainingTime : default(TimeSpan));
            item.TimeToComplete = _limitedFeatures.ContainsKey(item.FeatureCode) ? _limitedFeatures[item.FeatureCode].EndTime : default(DateTime);
            item.IsPassiveActive = IsFeatureHasPassiveActivate(item);

            ApplyFilters(node);
        }

        /// <summary>
        /// A feature counts as passively active when it is not licensed itself but a broader active
        /// feature already covers it. For example, the single rotary axis feature is covered by
        /// either the three rotary axes feature or the five-axis continuous feature. Codes other
        /// than these three always return false.
        /// </summary>
        private bool IsFeatureHasPassiveActivate(DisplayFeatureTreeItem item)
        {
            switch (item.FeatureCode)
            {
                case LicenseCode.LicFeatureMotorAdditional:
                    return !item.LicenseApplied && _activeFeatures.Contains(LicenseCode.LicFeatureMotorsUnlim);
                case LicenseCode.LicFeatureOneRotAxisIndex:
                    return !item.LicenseApplied && (_activeFeatures.Contains(LicenseCode.LicFeature3RotAxesIndex) || _activeFeatures.Contains(LicenseCode.LicFeature5AxisCont));
                case LicenseCode.LicFeature3RotAxesIndex:
                    return !item.LicenseApplied && _activeFeatures.Contains(LicenseCode.LicFeature5AxisCont);
                default:
                    return false;
            }
        }

        private bool FeatureIsActive(LicenseCode code)
        {
            return _activeFeatures.Contains(code);
        }

        /// <summary>
        /// The view is refreshed on the dispatcher so the list changes become visible. Restoring
        /// the selection runs on a separate background task, so it is not ordered after the
        /// refresh.
        /// </summary>
        private void RefreshVisualTrees(TreeModel<DisplayFeatureTreeItem> selectedFeature)
        {
            HelperMethods.RunInDispatcherThread(() => FeaturesCollection.Refresh());
            HelperMethods.StartNewTask(() => RetriveSelectedNode(selectedFeature));
        }
        #endregion
    }
}
