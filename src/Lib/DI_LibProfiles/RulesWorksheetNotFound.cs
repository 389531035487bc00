using System;

namespace DevInfo.Lib.DI_LibProfiles
{
    /// <summary>
    /// Thrown when a template has no "Rules" sheet, so no profile can be made from it.
    /// </summary>
    public class RulesWorksheetNotFound : Exception
    {
        public RulesWorksheetNotFound(string templateFile)
            : base("The template has no \"Rules\" sheet: " + templateFile)
        {
        }
    }
}
