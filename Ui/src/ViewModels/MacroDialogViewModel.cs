/*
 * Reacts to a control update that carries a macro dialog request and parses the request XML into
 * an icon, a label and a list of id/value text box models. It then either asks the label as a
 * yes/no question (when there are no text boxes) or opens this view model as a dialog. Closing
 * builds an answer XML from the icon, the boolean result and the current text box values,
 * publishes it as a control action and raises CloseRequested. _valueTbList is refilled on each
 * request and read when answering, so an answer always reflects the latest request.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Xml.Linq;
using Common.Collections;
using Common.ExtensionMethods;
using Common.Helpers.Methods;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Shared.Core;
using Shared.Models;
using Ui.Abstract;
using Ui.Constants;
using Ui.Core;
using Ui.Models;
using Wpf.DialogService.Abstract;
using Wpf.DialogService.EventArgs;

namespace Ui.ViewModels;

public class MacroDialogViewModel : ViewModelBase, IControlsUpdatedEventSubscriber, IControlActionEventPublisher, IDialogRequestClose
{
    #region Private Fields

    private readonly IDialogService _dialogService;
    private readonly PmControls _controls;
    private readonly List<MacroDialogTbModel> _valueTbList;
    private XDocument _document;
    private int _textboxId;
    private string _textboxValue;
    private string _macroDialogXmlStr;
    private string _labelText;
    private XElement _dialogIcon;
    private ICommand _closeDialogCommand;

    #endregion

    /// <summary>
    /// The dialog is shown through the given dialog service when the controller requests it; an
    /// open dialog is answered when the application exits.
    /// </summary>
    public MacroDialogViewModel(IDialogService dialogService)
    {
        _dialogService = dialogService;
        // Resolved from the default SimpleIoc container; ConfigDialog reads the request string
        // from it.
        _controls = GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<PmControls>();
        _valueTbList = new List<MacroDialogTbModel>();
        // The exit handler only raises CloseRequested on the dispatcher; it does not publish an
        // answer.
        Application.Current.Exit += OnApplicationExit;
    }


    #region ControlActions

    public EventHandler<Common.EventArgs.EventArgs<HashSet<CompositeID>>> ControlsUpdatedEventHandler =>
        ControlsOnControlsUpdated;

    private void ControlsOnControlsUpdated(object o, Common.EventArgs.EventArgs<HashSet<CompositeID>> e)
    {
        // Updates for other ids are ignored, so only a set containing MacrosDialogRequest reloads
        // the dialog.
        if (!e.Data.Contains(PMID.MacrosDialogRequest))
            return;

        LoadXml();
        RaisePropertyChanged("ControlActionChanged");
    }

    public event EventHandler<Common.EventArgs.EventArgs<ControlAction>> ControlActionDone;

    protected virtual void OnControlActionDone(ControlAction e)
    {
        ControlActionDone?.Invoke(this, new Common.EventArgs.EventArgs<ControlAction>(e));
    }

    #endregion


    #region Dialog

    public event EventHandler<DialogCloseRequestedEventArgs> CloseRequested;

    private void OnCloseRequested(bool? dialogResult)
    {
        CloseRequested?.Invoke(this, new DialogCloseRequestedEventArgs(dialogResult));
    }

    public string ConfigDialog =>
        _controls.GetStringValue(PMID.MacrosDialogRequest);

    public string LabelText
    {
        get => _labelText;
        private set => _labelText = value;
    }

    /// <summary>
    /// Created once on first access; the bool command parameter from the view becomes the result
    /// passed to CloseMacroDialog.
    /// </summary>
    public ICommand CloseDialogCommand => _closeDialogCommand ??
        (_closeDialogCommand = new RelayCommand<bool>(CloseMacroDialog));

    #endregion


    #region Properties

    public List<MacroDialogTbModel> ValueTbList
    {
        get => _valueTbList;
        // Appends the given items to the existing list instead of replacing it.
        set
        {
            RaisePropertyChanged("ValueTbList");
            _valueTbList.AddRange(value);
        }
    }

    #endregion


    #region Methods

    private void LoadXml()
    {
        try
        {
            Logger.LogMessage("Load xml for macro dialog...", Logger.Level.Trace, "");

            // The request string is written to a fixed temp file name, then read back and parsed.
            // If parsing or loading throws, the delete is skipped and the error is only logged.
            var file = Path.GetTempPath() + "macroDialog.xml";
            File.WriteAllText(file, ConfigDialog);
            using (var fs = new FileStream(file, FileMode.Open, FileAccess.Read))
            {
                _document = XDocument.Load(fs);
            }
            LoadMacroDialog();
            File.Delete(file);
        }
        catch (Exception e)
        {
            Logger.Log(e, Logger.Level.Error, "Error occurs on load macrodialog");
        }
    }


    private void LoadMacroDialog()
    {
        // Clears the previous request's entries so the list holds only this request's text boxes.
        if (_valueTbList.Count > 0)
            _valueTbList.RemoveRange(0, _valueTbList.Count);

        var document = _document;
        // Kept so the same icon element can be copied into the answer.
        _dialogIcon = document.Root.ElementOrEmpty(MacroDialogXmlTags.NameIcon);
        LabelText = document.Root.ElementOrEmpty(MacroDialogXmlTags.NameLabel).Value;

        // Descendants searches the whole document, so valuetextbox elements at any depth are
        // collected, in document order.
        var childTextBox = document.Descendants(MacroDialogXmlTags.NameValueTextbox).ToList();

        foreach (var item in childTextBox)
        {
            // The id attribute goes through GetInt32 with Int32DefaultValue as the fallback; the
            // element text becomes the initial value.
            _textboxId = HelperMethods.GetInt32(item.AttributeValueOrEmpty(MacroDialogXmlTags.AttributeId), Constants.PMConstants.Int32DefaultValue);
            _textboxValue = item.Value;
            var macroDialogTbModel = new MacroDialogTbModel(_textboxId, _textboxValue);
            _valueTbList.Add(macroDialogTbModel);
        }

        // The message box or dialog is shown through the dispatcher.
        HelperMethods.RunInDispatcherThreadAsync(delegate
        {
            // With no text boxes, the label is asked as a yes/no question and the answer is sent
            // straight back through CloseMacroDialog without opening the dialog.
            if (childTextBox.Count == 0)
            {
                var caption = (string)Application.Current.TryFindResource(PMConstants.UserMessageGeneralInfo);

                var answer = HelperMethods.ShowMessageDialog(LabelText, caption, MessageButtons.YesNo, MessageBoxImage.Question,
                    default(CancellationToken), default(CancellationToken));
                CloseMacroDialog(answer);
            }
            else
            {
                _dialogService.ShowDialog(this, Application.Current.MainWindow);
            }
        });
    }

    private void CreateMacroDialogResultXml(bool result)
    {
        RaisePropertyChanged("ValueTbList");

        // For result true and one model with id 3 and value "abc", the output is the
        // declaration-free string <macrodialog><icon …/><textboxes>true</textboxes><valuetextbox
        // id="3"><value>abc</value></valuetextbox></macrodialog>, with newlines stripped.
        _macroDialogXmlStr = new XDocument(
            new XDeclaration(@"1.0", @"utf-8", null),
            new XElement(MacroDialogXmlTags.NameMacroDialog,
                new XElement(_dialogIcon),
                new XElement(MacroDialogXmlTags.NameTextboxes, result),
                _valueTbList.Select(x => new XElement(MacroDialogXmlTags.NameValueTextbox,
                    new XAttribute(MacroDialogXmlTags.AttributeId, x.TextboxIdProperty),
                    new XElement(MacroDialogXmlTags.NameValue, x.TextboxValueProperty)))
            )).ToString().Replace(Environment.NewLine, "");
    }

    /// <summary>
    /// The answer is built first so the published MacrosDialogAnswer carries it; close is then
    /// requested with true whatever the result.
    /// </summary>
    public void CloseMacroDialog(bool result)
    {
        CreateMacroDialogResultXml(result);
        OnControlActionDone(new ControlAction(PMID.MacrosDialogAnswer, _macroDialogXmlStr));

        OnCloseRequested(true);
    }

    private void OnApplicationExit(object sender, System.EventArgs e)
    {
        HelperMethods.RunInDispatcherThreadAsync(() => OnCloseRequested(true));
    }

    #endregion

    /// <summary>
    /// Element and attribute names of the macro dialog request and answer.
    /// </summary>
    private static class MacroDialogXmlTags
    {
        /// <summary>
        /// The request uses icon, label and valuetextbox; the answer reuses icon and valuetextbox
        /// and adds macrodialog, textboxes and value.
        /// </summary>
        public const string NameMacroDialog = "macrodialog";

        public const string NameIcon = "icon";

        public const string NameLabel = "label";

        public const string NameTextboxes = "textboxes";

        public const string NameValueTextbox = "valuetextbox";

        public const string NameValue = "value";

        public const string AttributeId = "id";
    }
}
