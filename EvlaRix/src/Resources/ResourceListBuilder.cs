using Common;
using Common.Models;
using System;
using System.Collections.Generic;

namespace EvlaRix.Resources
{
    internal static class ResourceListBuilder
    {
        /// <summary>
        /// Pack URIs resolve against the assembly named by nameof(EvlaRix), so renaming the
        /// namespace changes the paths.
        /// </summary>
        internal static List<ResourceInfo> GetResources { get; } = new List<ResourceInfo>
        {
            new ResourceInfo(new Uri($"pack://application:,,,/{nameof(EvlaRix)};component/Resources/Themes/Constants.xaml")),
            new ResourceInfo(new Uri($"pack://application:,,,/{nameof(EvlaRix)};component/Resources/Themes/Styles.xaml"))
        };
    }
}
