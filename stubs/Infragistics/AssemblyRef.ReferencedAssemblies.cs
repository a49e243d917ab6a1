/*
 * Resource base name and full strong-name strings for referenced design-time assemblies.
 */
using System;

internal partial class AssemblyRef
{
	#region ReferencedAssembliesAndStringsResources

	public const string BaseResourceName				= "Infragistics.Win.UltraWinGrid.strings";
	private const string AssemblyPrefix					= "Infragistics";
	public const string Design							= AssemblyPrefix + ".Win.v9.2.Design, Version=9.2.20092.1003, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb";
	public const string FormulaBuilderDesign			= AssemblyPrefix + ".Win.UltraWinCalcManager.v9.2.FormulaBuilder, Version=9.2.20092.1003, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb";

	#endregion ReferencedAssembliesAndStringsResources
}
