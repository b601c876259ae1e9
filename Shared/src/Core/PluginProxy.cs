/*
 * Finds plugin assemblies inside a temporary AppDomain, which is unloaded after each lookup. Both
 * public methods follow the same order. They create a domain rooted at the host's base directory
 * and store a PluginProxyContext under the shared context key. They run a static callback in that
 * domain, read the context back from the same key, then unload the domain. Each callback fills
 * PluginsFound with one IPluginContext per IPlugin it can create, then writes the context back.
 * Non-critical exceptions are logged; those that Logger.IsCritical flags are rethrown out of the
 * callback.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Reflection;
using Shared.Abstract;
using Shared.Models;
using Shared.Constants;
using Shared.Core;

namespace Shared.Core
{
    /// <summary>
    /// Deriving from MarshalByRefObject lets this type be called from another AppDomain through a
    /// proxy.
    /// </summary>
    public class PluginProxy : MarshalByRefObject
    {
        public PluginProxy()
        {
            return;
        }

        /// <summary>
        /// Searches pluginDir and its subfolders. If the folder is missing, it is created and the
        /// returned context has PluginsFound null; an existing folder with no plugins gives an
        /// empty list.
        /// </summary>
        public PluginProxyContext SearchForPossiblePlugins(string pluginDir)
        {
            // Using the host's base directory as ApplicationBase lets the new domain resolve the
            // host's own assemblies while loading plugins.
            AppDomainSetup appDomainSetup = new AppDomainSetup
            {
                ApplicationBase = AppDomain.CurrentDomain.BaseDirectory,
                DisallowApplicationBaseProbing = false,
                DisallowBindingRedirects = false,

            };

            AppDomain currentApplicationDomain = AppDomain.CreateDomain(SharedConstants.PluginsAppDomainName, null, appDomainSetup);

            PluginProxyContext proxyContext = new PluginProxyContext
            {
                Path = pluginDir,
                PluginsFound = null,
            };

            // The callback reads the request from this key and writes its result back under the
            // same key.
            currentApplicationDomain.SetData(SharedConstants.PluginContextKey, proxyContext);

            // DoCallBack runs synchronously inside the new domain. The callback is static, so no
            // instance of this class has to cross into it.
            currentApplicationDomain.DoCallBack(GetPluginsInfoCallback);

            // The `as` cast yields null if nothing of this type was stored under the key.
            proxyContext = currentApplicationDomain.GetData(SharedConstants.PluginContextKey) as PluginProxyContext;

            // Unloading the domain releases the plugin assemblies that LoadFrom loaded there. It
            // happens only after the result has been read.
            AppDomain.Unload(currentApplicationDomain);

            return proxyContext;
        }

        /// <summary>
        /// Runs inside the temporary domain, so AppDomain.CurrentDomain here is that domain, not
        /// the caller's.
        /// </summary>
        static void GetPluginsInfoCallback()
        {
            PluginProxyContext context = AppDomain.CurrentDomain.GetData(SharedConstants.PluginContextKey) as PluginProxyContext;

            try
            {
                // With no context under the key, nothing is scanned and nothing is written back.
                if (context != null)
                {
                    if (Directory.Exists(context.Path))
                    {
                        // The list is created before scanning, so an existing folder always
                        // returns a list, possibly empty.
                        context.PluginsFound = new List<IPluginContext>();

                        string[] dlls = Directory.GetFiles(context.Path, SharedConstants.PluginFilter, SearchOption.AllDirectories);

                        if (dlls != null && dlls.Length > 0)
                        {
                            foreach (string dll_file_path in dlls)
                            {
                                // Each file has its own try block, so a file that fails is logged
                                // and the loop moves on to the next one.
                                try
                                {
                                    // A new context is made for each file. If the file is skipped,
                                    // this object is simply dropped.
                                    IPluginContext proxyAssemblyContext = new PluginContext();

                                    Assembly assembly = Assembly.LoadFrom(dll_file_path);

                                    string assembly_name = assembly.GetName().Name;

                                    Type pluginType = null;

                                    try
                                    {
                                        // The entry type must be named after the assembly. For
                                        // example, assembly Foo must contain Foo.PluginMain. Files
                                        // without it, or where the lookup throws, are skipped.
                                        pluginType = assembly.GetType(assembly_name + "." + SharedConstants.PluginEntryPointClass);
                                        if (pluginType == null)
                                        {
                                            continue;
                                        }
                                    }
                                    catch (Exception)
                                    {
                                        continue;
                                    }

                                    // The type must be a class that implements IPlugin.
                                    if (pluginType.IsClass && typeof(IPlugin).IsAssignableFrom(pluginType))
                                    {
                                        // Activator.CreateInstance needs a parameterless
                                        // constructor. Creating the instance runs plugin code
                                        // inside the temporary domain.
                                        IPlugin plugin = Activator.CreateInstance(pluginType) as IPlugin;

                                        if (plugin != null)
                                        {
                                            // Every field is filled from the plugin's own getter
                                            // methods, plus the path of the file it came from.
                                            proxyAssemblyContext.FilePath = dll_file_path;
                                            proxyAssemblyContext.Name = plugin.GetName();
                                            proxyAssemblyContext.IsExecutable = plugin.GetIsExecutable();
                                            proxyAssemblyContext.Description = plugin.GetDescription();
                                            proxyAssemblyContext.Version = plugin.GetPluginVersion();
                                            proxyAssemblyContext.UniqueID = plugin.GetPluginID();

                                            // Contains compares with PluginContext's Equals, so
                                            // that type decides what counts as a duplicate.
                                            if (!context.PluginsFound.Contains(proxyAssemblyContext))
                                            {
                                                context.PluginsFound.Add(proxyAssemblyContext);
                                            }
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // A critical exception is rethrown here. The outer catch
                                    // rethrows it again, so it escapes DoCallBack to the caller.
                                    if (Logger.IsCritical(ex))
                                    {
                                        throw;
                                    }
                                    Logger.Log(ex, Logger.Level.Error);
                                }
                            }
                        }
                    }
                    else
                    {
                        // A missing folder is created. PluginsFound stays null, which tells
                        // callers no scan took place.
                        Directory.CreateDirectory(context.Path);
                    }

                    // Writing the context back under the key is what lets the caller's GetData see
                    // the filled list.
                    AppDomain.CurrentDomain.SetData(SharedConstants.PluginContextKey, context);
                }
            }
            catch (Exception ex)
            {
                if (Logger.IsCritical(ex))
                {
                    throw;
                }
                Logger.Log(ex, Logger.Level.Error);
                // After a non-critical failure, the context is still written back with whatever
                // was collected before the error.
                AppDomain.CurrentDomain.SetData(SharedConstants.PluginContextKey, context);
            }


            return;
        }

        /// <summary>
        /// Same domain sequence as SearchForPossiblePlugins, but pluginPath names a single plugin
        /// file rather than a folder.
        /// </summary>
        public PluginProxyContext GetSpecificPluginInfo(string pluginPath)
        {
            AppDomainSetup appDomainSetup = new AppDomainSetup
            {
                ApplicationBase = AppDomain.CurrentDomain.BaseDirectory,
                DisallowApplicationBaseProbing = false,
                DisallowBindingRedirects = false,

            };

            AppDomain currentApplicationDomain = AppDomain.CreateDomain(SharedConstants.PluginsAppDomainName, null, appDomainSetup);

            PluginProxyContext proxyContextRequest = new PluginProxyContext
            {
                Path = pluginPath,
                PluginsFound = null,
            };

            currentApplicationDomain.SetData(SharedConstants.PluginContextKey, proxyContextRequest);

            currentApplicationDomain.DoCallBack(GetSpecificPluginInfoCallback);

            proxyContextRequest = currentApplicationDomain.GetData(SharedConstants.PluginContextKey) as PluginProxyContext;

            AppDomain.Unload(currentApplicationDomain);

            return proxyContextRequest;
        }




        /// <summary>
        /// Loads one file and records at most one plugin: the first public class in it that
        /// implements IPlugin.
        /// </summary>
        static void GetSpecificPluginInfoCallback()
        {
            PluginProxyContext context = AppDomain.CurrentDomain.GetData(SharedConstants.PluginContextKey) as PluginProxyContext;

            try
            {
                if (context != null)
                {
                    string dll_file_path = context.Path;

                    if (File.Exists(dll_file_path))
                    {
                        // The list exists only when the file exists. A missing file leaves
                        // PluginsFound null, while a load failure leaves it empty.
                        context.PluginsFound = new List<IPluginContext>();

                        try
                        {
                            IPluginContext proxyAssemblyContext = new PluginContext();

                            Assembly assembly = Assembly.LoadFrom(dll_file_path);

                            // GetExportedTypes returns only public types. Unlike the folder
                            // search, no particular type name is required.
                            Type[] types = assembly.GetExportedTypes();

                            foreach (var item in types)
                            {
                                if (item.IsClass && typeof(IPlugin).IsAssignableFrom(item))
                                {
                                    IPlugin plugin = Activator.CreateInstance(item) as IPlugin;

                                    // If the instance is null, the scan stops without trying later
                                    // types.
                                    if (plugin == null)
                                    {
                                        break;
                                    }

                                    proxyAssemblyContext.FilePath = dll_file_path;
                                    proxyAssemblyContext.Name = plugin.GetName();
                                    proxyAssemblyContext.IsExecutable = plugin.GetIsExecutable();
                                    proxyAssemblyContext.Description = plugin.GetDescription();
                                    proxyAssemblyContext.Version = plugin.GetPluginVersion();
                                    proxyAssemblyContext.UniqueID = plugin.GetPluginID();

                                    if (context.PluginsFound.Contains(proxyAssemblyContext))
                                    {
                                        break;
                                    }

                                    // The loop breaks after the first match is added, so the list
                                    // holds at most one entry.
                                    context.PluginsFound.Add(proxyAssemblyContext);
                                    break;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            if (Logger.IsCritical(ex))
                            {
                                throw;
                            }
                            // The error is logged, and the context still returns with the empty
                            // list created above.
                            Logger.Log(ex, Logger.Level.Error);
                        }
                    }
                    else
                    {
                        // A missing file is only logged; the context comes back without a list.
                        Logger.LogWarn("Plugin file not found: " + context.Path);
                    }

                    // The write-back is needed for the caller's GetData to see the result.
                    AppDomain.CurrentDomain.SetData(SharedConstants.PluginContextKey, context);
                }
            }
            catch (Exception ex)
            {
                if (Logger.IsCritical(ex))
                {
                    throw;
                }
                Logger.Log(ex, Logger.Level.Error);
                AppDomain.CurrentDomain.SetData(SharedConstants.PluginContextKey, context);
            }


            return;
        }
    }
}
