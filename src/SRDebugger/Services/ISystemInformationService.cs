using System.Collections.Generic;
using SRDebugger.Internal;

namespace SRDebugger.Services
{
    /// <summary>
    /// Provides easy access to adding new system information to SRDebugger.
    /// </summary>
    public interface ISystemInformationService
    {
        /// <summary>
        /// Gets a list of all categories with at least 1 info item added to it.
        /// </summary>
        IEnumerable<string> GetCategories();

        /// <summary>
        /// Gets a list of info for the specified category.
        /// </summary>
        /// <param name="category"></param>
        IList<InfoEntry> GetInfo(string category);

        /// <summary>
        /// Adds an info item to the system info panel.
        /// </summary>
        /// <param name="info">Info.</param>
        /// <param name="category">Category to display under.</param>
        void Add(InfoEntry info, string category = "Default");

        /// <summary>
        /// Creates a representative object collection of all current debug information.
        /// Useful for serializing debug information to storage of user facing displays.
        /// </summary>
        Dictionary<string, Dictionary<string, object>> CreateReport(bool includePrivate = false);
    }
}
