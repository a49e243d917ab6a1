/*
 * Naming constants for the grid assembly, product, description and build configuration.
 */
using System.Reflection;

// Product and assembly specific naming constants.
partial class AssemblyRef
{
    internal const string BinderAssemblyName = "Infragistics.Win.UltraWinGrid.v9.2";

    internal const string AssemblyName = "Infragistics.Win.UltraWinGrid.v9.2";

    internal const string AssemblyProduct = "Infragistics.Win.UltraWinGrid";

    internal const string AssemblyDescriptionBase = "Infragistics UltraGrid control class library";

    internal const string Configuration = "Release";

    internal static readonly string[] AllowedAssemblyPrefixes = new string[] { "Infragistics", AssemblyPrefix };

    internal const string ProductTitleSuffix = "";
}
