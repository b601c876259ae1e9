using System;

namespace Common.Models
{
    /// <summary>
    /// A resource dictionary to merge into the application resources.
    /// </summary>
    public class ResourceInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResourceInfo"/> class.
        /// </summary>
        /// <param name="source">The location of the resource dictionary, e.g. a pack URI.</param>
        public ResourceInfo(Uri source)
        {
            Source = source;
        }

        /// <summary>
        /// Gets the location of the resource dictionary.
        /// </summary>
        public Uri Source { get; }
    }
}
