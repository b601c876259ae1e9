using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows;
using Common.Collections;
using Common.Helpers;
using Common.Helpers.Methods;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using Shared.Core;
using Shared.Enumerations;
using Ui.Abstract;
using Ui.Models;
using Ui.ViewModels;

namespace Ui.Core
{
    /// <summary>
    /// This Singleton class manages loading and unloading of modules.
    /// </summary>
    public class ModuleManager
    {
        #region private fields

        private PmControls _pmControls;
        private IModule _loadedModule;
        private readonly string _moduleDirectoryPath;

        private static readonly Dictionary<string, ModuleType> ModuleTypeDictionary;
        private static readonly ModuleType SelectedModuleType;
        private static readonly IEnumerable<ModuleType> ModuleTypesForViewModelRegistration;

        /// <summary>
        /// AppDomain data key under which a module's context travels to the probing domain and back.
        /// </summary>
        private const string ModuleContextKey = "ModuleContext";

        /// <summary>
        /// Resource key of a module's name or description: {0} is the module type, {1} the part.
        /// </summary>
        private const string ModuleResourceKey = "Module{0}{1}";
        private const string ModuleNameKey = "Name";
        private const string ModuleDescriptionKey = "Description";

        private const string DefaultModuleId = PlasmaModuleId;

        #endregion

        #region Module ids

        /// <summary>
        /// Id that the oxy-fuel module's IModule.GetId returns.
        /// </summary>
        public const string OxyfuelModuleId = "3f7c2a9e-1b4d-4c8e-9a61-5d2e8f0b7c14";

        /// <summary>
        /// Id that the plasma module's IModule.GetId returns.
        /// </summary>
        public const string PlasmaModuleId = "b2e8d4f1-6a3c-4f97-8e15-0c9a7d3b5e62";

        #endregion

        #region Constructor

        public ModuleManager()
        {
            //in this stage we don't have Application.Current available. So we use the location of the executing assembly
            //to figure out where we have to look for our modules.
            _moduleDirectoryPath = Path.GetDirectoryName(typeof (ModuleManager).Assembly.Location);
            //Module folder is in the same folder as the executable
            _moduleDirectoryPath = Path.Combine(_moduleDirectoryPath, "Modules");
            _pmControls = SimpleIoc.Default.GetInstance<PmControls>();
        }

        #endregion

        static ModuleManager()
        {
            // Ids are matched case-insensitively, so ids differing only in letter case find the
            // same entry.
            ModuleTypeDictionary = new Dictionary<string, ModuleType>(StringComparer.InvariantCultureIgnoreCase)
            {
                {OxyfuelModuleId, ModuleType.Oxyfuel},
                {PlasmaModuleId,  ModuleType.Plasma},
            };

            // Throws during type initialization if DefaultModuleId is not one of the keys above,
            // making every use of ModuleManager fail.
            SelectedModuleType = ModuleTypeDictionary[DefaultModuleId];
            ModuleTypesForViewModelRegistration = ModuleTypeDictionary.Values;
        }

        internal static ModuleType GetModuleTypeForViewModelRegistration()
        {
            return SelectedModuleType;
        }

        internal string GetModulesDir()
        {
            return _moduleDirectoryPath;
        }

        internal static IEnumerable<ModuleType> GetModuleTypesForViewModelRegistration()
        {
            return ModuleTypesForViewModelRegistration;
        }

        internal static bool TryGetModuleType(string moduleId, out ModuleType moduleType)
        {
            return ModuleTypeDictionary.TryGetValue(moduleId, out moduleType);
        }

        internal static string GetModuleId(ModuleType moduleType)
        {
            // Single throws if a module type has no id or more than one id in the dictionary.
            return ModuleTypeDictionary.Single(entry => entry.Value == moduleType).Key;
        }

        internal static string GetSelectedModuleId()
        {
            return GetModuleId(GetModuleTypeForViewModelRegistration());
        }

        internal static bool IsSelectedModule(string moduleId)
        {
            ModuleType moduleType;
            return ModuleTypeDictionary.TryGetValue(moduleId, out moduleType) && moduleType == GetModuleTypeForViewModelRegistration();
        }

        #region public methods

        public IModule GetModule()
        {
            return _loadedModule;
        }

        public List<ModuleContext> FindModules()
        {
            var moduleContexts = new List<ModuleContext>();
            Logger.LogMessage(string.Format(Properties.Resources.Modulemanager_Find_MessageBoxText_Searching_for_modules_in__0_,
                GetModulesDir()), Logger.Level.Debug);

            try
            {
                if (Directory.Exists(GetModulesDir()))
                {
                    string[] files = Directory.GetFiles(GetModulesDir(), "*.dll");
                    Logger.LogMessage(string.Format(Properties.Resources.Modulemanager_Find_MessageBoxText_Searching_in__0__directory_found__1__files,
                    GetModulesDir(), files.Length), Logger.Level.Debug);
                    foreach (string file in files)
                    {
                        // Only file names matching the pattern held in the resources are
                        // inspected; other libraries in the folder are ignored.
                        if (Regex.IsMatch(Path.GetFileName(file), Properties.Resources.Modulemanager_Find_MessageBoxText_module___, RegexOptions.Compiled))
                        {
                            ModuleContext module = null;
                            if (CreateModuleContext(file, out module))
                            {
                                SetResourcesFromDict(module); //load name and description

                                // Contains relies on ModuleContext equality; with reference
                                // equality every context is new and nothing is filtered here.
                                if (!moduleContexts.Contains(module))
                                {
                                    moduleContexts.Add(module);
                                    Logger.LogMessage(string.Format(Properties.Resources.Modulemanager_Find_MessageBoxText_added__0_____1___from__2_____ID______3___of__found_modules_,
                                        module.Name, module.Version, module.UniqueID), Logger.Level.Debug);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // if module directory doesn't exist create it...
                    Directory.CreateDirectory(GetModulesDir());
                }

                //check modules for most recent versions
                var mostRecentModules = new Dictionary<string, string>();
                foreach (var module in moduleContexts)
                {
                    if (!mostRecentModules.Keys.Contains(module.UniqueID))
                    {
                        //add module to dictonary because it not exist
                        mostRecentModules.Add(module.UniqueID, module.Version);
                    }
                    else
                    {
                        //update module version when newer version found
                        var vOld = new Version(mostRecentModules[module.UniqueID]);
                        var vNew = new Version(module.Version);
                        if (vNew.CompareTo(vOld) > 0)
                        {
                            mostRecentModules[module.UniqueID] = module.Version;
                        }
                    }
                }
                // Compares version strings exactly, so two files with the same id and the same
                // newest version both stay in the list.
                moduleContexts = moduleContexts.Where(module => (mostRecentModules.ContainsKey(module.UniqueID) && mostRecentModules[module.UniqueID].Equals(module.Version))).ToList();

                return moduleContexts;
            }
            catch (Exception ex)
            {
                // Critical exceptions are rethrown; any other failure is logged and the method
                // returns null instead of a list.
                if (Logger.IsCritical(ex)) throw;
                Logger.Log(ex, Logger.Level.Error);
            }
            return null;
        }

        /// <summary>
        /// get Name and Description from resource dictionary of Application (WYSIWYM ClientView)
        /// </summary>
        /// <param name="moduleContext"></param>
        private static void SetResourcesFromDict(object moduleContext)
        {
            ModuleType moduleType;
            // Contexts whose id is not one of the known module ids keep the assembly name set in
            // the child domain and get no description.
            if (!ModuleTypeDictionary.TryGetValue(((ModuleContext)moduleContext).UniqueID, out moduleType))
                return;
            if (moduleType != ModuleType.Unknown)
            {
                var nameKey = Application.Current.TryFindResource(String.Format(ModuleResourceKey, moduleType, ModuleNameKey)) as string;
                var descriptionKey = Application.Current.TryFindResource(String.Format(ModuleResourceKey, moduleType, ModuleDescriptionKey)) as string;
                ((ModuleContext)moduleContext).Name = nameKey ?? Path.GetFileNameWithoutExtension(((ModuleContext)moduleContext).FilePath);
                ((ModuleContext)moduleContext).Description = descriptionKey;
            }
        }

        private bool CreateModuleContext(string filePath, out ModuleContext context)
        {
            return LoadModuleMetadata(filePath, out context);
        }

        /// <summary>
        /// Loads a usercontrol from module and opens this control in the client
        /// </summary>
        /// <param name="filePath">Path of module</param>
        public bool ModuleStarted(string filePath, out bool userChoice)
        {
            var result = false;
            try
            {
                // Load the assembly from a byte array, so the assembly file is not locked.
                byte[] buffer = File.ReadAllBytes(filePath);

                Assembly asm = Assembly.Load(buffer);

                Type[] types = asm.GetTypes();

                for (int i = 0; i < types.Length; i++)
                {
                    var current = types[i];
                    if (typeof(IModule).IsAssignableFrom(current) && current.IsClass)
                    {
                        _loadedModule = Activator.CreateInstance(current) as IModule;
                        if (_loadedModule == null) continue;
                        // register the PmControls handler while the module initializes
                        _loadedModule.PmControlsReady += _pmControls.PmControlsReadyEventHandler;
                        _loadedModule.Initialize();
                        result = true;
                        _loadedModule.PmControlsReady -= _pmControls.PmControlsReadyEventHandler;
                        break;
                    }
                }
                // userChoice is true on every path that does not throw; it is set from the dialog
                // only when loading fails.
                userChoice = true;
                SimpleIoc.Default.GetInstance<ClientVisualState>().LoadedModule = _loadedModule.GetModuleType();
                return result;
            }
            catch (Exception ex)
            {
                // Detaches the handler when Initialize threw, so the failed module keeps no
                // reference to PmControls.
                if (_loadedModule != null)
                {
                    _loadedModule.PmControlsReady -= _pmControls.PmControlsReadyEventHandler;
                }
                if (Logger.IsCritical(ex)) throw;
                Logger.Log(ex, Logger.Level.Error);
                // OkCancel lets the user decide how to continue after a failed load; the dialog
                // result is handed back through userChoice.
                userChoice = HelperMethods.ShowMessageDialog((string)Application.Current.FindResource("MessageBox_AddIn_Error_Content"),
                    (string)Application.Current.FindResource("MessageBox_AddIn_Error_Title"),
                    MessageButtons.OkCancel, MessageBoxImage.Error);
                return false;
            }
        }

        /// <summary>
        /// Open and inspect dll to extract module information
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        private bool LoadModuleMetadata(string filePath, out ModuleContext context)
        {
            var setup = new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory };
            // Create a child AppDomain with the specified setup

            // read metadata
            Logger.LogMessage("Trying to create separate AppDomain for loading information information of assembly: " + filePath, Logger.Level.Debug);
            // Each library is inspected in its own domain named after its path; ApplicationBase
            // matches the host so shared assemblies such as IModule resolve to the same type.
            var newDomain = AppDomain.CreateDomain(filePath, null, setup);
            Logger.LogMessage("Trying to set data field with path to assembly: " + filePath, Logger.Level.Debug);
            // Pass domain-specific info as serialized strings to the child AppDomain 
            newDomain.SetData(ModuleContextKey, new ModuleContext
            {
                Version = string.Empty,
                DisplayVersion = string.Empty,
                Name = string.Empty,
                FilePath = filePath,
                IsValid = false,
            });
            Logger.LogMessage("Trying to execute logic in separate AppDomain to load assembly: " + filePath, Logger.Level.Debug);
            try
            {
                newDomain.DoCallBack(LoadLogicAndProperties);
            }
            catch (Exception ex)
            {
                AppDomain.Unload(newDomain);
                if (Logger.IsCritical(ex)) throw;
                Logger.Log(ex, Logger.Level.Error);
                context = null;
                return false;
            }
            Logger.LogMessage("Trying to extract data from separate AppDomain: " + filePath, Logger.Level.Debug);
            // The child domain writes back its own copy of the context; the instance passed to
            // SetData is not updated, so the result must be read back with GetData.
            var newContext = newDomain.GetData(ModuleContextKey) as ModuleContext;

            Logger.LogMessage("Trying to unload separate AppDomain for path: " + newContext.FilePath, Logger.Level.Debug);
            // Unloading the domain drops every assembly it loaded, so inspecting a library leaves
            // nothing of it in the main domain.
            AppDomain.Unload(newDomain);

            // A context without IsValid (no IModule class, or an id that is not a non-empty GUID)
            // yields false with a null context, so FindModules skips the file.
            if (newContext.IsValid)
            {
                context = newContext;
                return true;
            }

            context = null;
            return false;
        }

        /// <remarks>
        /// This method is to provide sequences for execute of this method in the context of the new AppDomain
        /// </remarks>
        private static void LoadLogicAndProperties()
        {
            Assembly currentlyExecutingAssembly = null;
            var validAssembly = false;
            Type[] exportedTypes = null;
            try
            {
                //Note: "AppDomain.CurrentDomain" is the "domain" this code is executing in.
                var context = AppDomain.CurrentDomain.GetData(ModuleContextKey) as ModuleContext;
                if (context == null) return;

                // Loaded from bytes, not from the path, so the file on disk stays unlocked while
                // the domain exists.
                currentlyExecutingAssembly = Assembly.Load(File.ReadAllBytes(context.FilePath));

                //Determine if a type of this assembly can be statically casted
                //to our interface
                exportedTypes = currentlyExecutingAssembly.GetExportedTypes();
                for (var i = 0; i < exportedTypes.Length; i++)
                {
                    var type = exportedTypes[i];
                    // Only the first exported class that implements IModule is looked at; the loop
                    // always ends after it, whether or not an instance could be created.
                    if (!type.IsClass || !typeof(IModule).IsAssignableFrom(type)) continue;
                    var module = Activator.CreateInstance(type) as IModule;
                    if (module != null)
                    {
                        context.Name = currentlyExecutingAssembly.GetName().Name;
                        context.Version = currentlyExecutingAssembly.GetName().Version.ToString();
                        context.DisplayVersion = currentlyExecutingAssembly.GetName().Version.ToString(3);
                        var id = module.GetId();
                        context.UniqueID = id;
                        Guid guid;
                        validAssembly = Guid.TryParse(context.UniqueID, out guid) && !guid.Equals(Guid.Empty);
                    }
                    break;
                }
                context.IsValid = validAssembly;
                AppDomain.CurrentDomain.SetData(ModuleContextKey, context);
            }
            catch (Exception ex)
            {
                Logger.Log(ex, Logger.Level.Error);
                throw ex;
            }
        }

        #endregion

        /// <summary>
        /// Executes the commands of the current module.
        /// </summary>
        /// <param name="args"> The parameters that are passed to the module. </param>
        public bool ExecuteModuleCommands(object[] args)
        {
            var success = true;
            try
            {
                // Any exception from the module is logged and reported as false rather than passed
                // to the caller.
                _loadedModule.Execute(args);
            }
            catch (Exception ex)
            {
                Logger.Log(ex, Logger.Level.Error);
                success = false;
            }
            return success;
        }
    }
}
