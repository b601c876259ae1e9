/*
 * Holds a client configuration as eight settings sections, each stored in a field and exposed
 * through a property whose setter raises PropertyChanged with that property's name. The public
 * constructor fills every section with new defaults. DeepClone uses a private copy constructor
 * that deep-clones each section, so the copy's sections are separate objects from the source's.
 * AreChanged combines the sections' change flags into one value: reading ORs them together, and
 * writing sets all eight to the same value.
 */
using System.ComponentModel;
using System.IO;
using Common.Cloneable;
using Ui.XmlConfiguration.Client;

namespace Ui.Models
{
  public class ClientConfig : IDeepCloneable<ClientConfig>, INotifyPropertyChanged
  {
    public ClientConfig()
    {
      // The sections are assigned through their properties, but no handler can be subscribed yet,
      // so NotifyPropertyChanged raises nothing here.
      Modules = new XmlConfiguration.Client.ModuleSettings();
      Network = new NetworkSettings();
      Visual = new XmlConfiguration.Client.VisualSettings();
      Input = new InputSettings();
      Plugins = new PluginSettings();
      System = new XmlConfiguration.Client.SystemSettings();
      Macros = new MacroSettings();
      File = new FileSettings();
    }

    private ClientConfig(ClientConfig obj)
    {
      // Each section clones itself, and a null section in obj throws here. PropertyChanged
      // subscribers are not carried over to the copy.
      Input = obj.Input.DeepClone();
      Plugins = obj.Plugins.DeepClone();
      Network = obj.Network.DeepClone();
      Modules = obj.Modules.DeepClone();
      File = obj.File.DeepClone();
      System = obj.System.DeepClone();
      Visual = obj.Visual.DeepClone();
      Macros = obj.Macros.DeepClone();
    }

    public ClientConfig DeepClone() { return new ClientConfig(this); }

    public bool AreChanged
    {
      get
      {
        // Returns true if any one section reports a change. Modules, System and Visual report
        // through Dirty, and the other five report through AreChanged.
        return Input.AreChanged || Plugins.AreChanged || Network.AreChanged || Modules.Dirty || System.Dirty ||
               File.AreChanged || Visual.Dirty || Macros.AreChanged;
      }

      set
      {
        // One assignment reaches every section, so setting false marks all eight sections as
        // unchanged.
        Input.AreChanged = value;
        Plugins.AreChanged = value;
        Network.AreChanged = value;
        Modules.Dirty = value;
        System.Dirty = value;
        File.AreChanged = value;
        Visual.Dirty = value;
        Macros.AreChanged = value;
      }
    }

    public MacroSettings Macros
    {
      get => macros;
      // The setter does not compare the new value with the old one, so assigning the same instance
      // still raises PropertyChanged.
      set
      {
        macros = value;
        NotifyPropertyChanged(nameof(Macros));
      }
    }

    public XmlConfiguration.Client.ModuleSettings Modules
    {
      get => modules;
      set
      {
        modules = value;
        NotifyPropertyChanged(nameof(Modules));
      }
    }

    public PluginSettings Plugins
    {
      get => plugins;
      set
      {
        plugins = value;
        NotifyPropertyChanged(nameof(Plugins));
      }
    }

    public InputSettings Input
    {
      get => input;
      set
      {
        input = value;
        NotifyPropertyChanged(nameof(Input));
      }
    }

    public XmlConfiguration.Client.SystemSettings System
    {
      get => system;
      set
      {
        system = value;
        NotifyPropertyChanged(nameof(System));
      }
    }
    public XmlConfiguration.Client.VisualSettings Visual
    {
      get => visual;
      set
      {
        visual = value;
        NotifyPropertyChanged(nameof(Visual));
      }
    }

    public NetworkSettings Network
    {
      get => network;
      set
      {
        network = value;
        NotifyPropertyChanged(nameof(Network));
      }
    }

    public FileSettings File
    {
      get => file;
      set
      {
        file = value;
        NotifyPropertyChanged(nameof(File));
      }
    }

    public event PropertyChangedEventHandler PropertyChanged;

    private void NotifyPropertyChanged(string info)
    {
      // With no subscribers the event is null, and the call is skipped.
      if (PropertyChanged != null) { PropertyChanged(this, new PropertyChangedEventArgs(info)); }
    }

    #region Fields

    private FileSettings file;
    private NetworkSettings network;
    private XmlConfiguration.Client.VisualSettings visual;
    private XmlConfiguration.Client.SystemSettings system;
    private InputSettings input;
    private PluginSettings plugins;
    private XmlConfiguration.Client.ModuleSettings modules;
    private MacroSettings macros;

    #endregion
  }
}
