// Stand-in for Revit's API (RevitAPI.dll, Autodesk.Revit.Attributes): only the members this add-in
// calls, with plain bodies. Revit's own assembly replaces it when the add-in is installed.
using System;

namespace Autodesk.Revit.Attributes
{
	public enum TransactionMode { Automatic, Manual, ReadOnly }

	public enum JournalingMode { UsingCommandData, NoCommandData }

	public enum RegenerationOption { Automatic, Manual }

	[AttributeUsage(AttributeTargets.Class, Inherited = false)]
	public class TransactionAttribute : Attribute
	{
		public TransactionAttribute(TransactionMode mode) { Mode = mode; }

		public TransactionMode Mode { get; private set; }
	}

	[AttributeUsage(AttributeTargets.Class, Inherited = false)]
	public class JournalingAttribute : Attribute
	{
		public JournalingAttribute(JournalingMode mode) { Mode = mode; }

		public JournalingMode Mode { get; private set; }
	}

	[AttributeUsage(AttributeTargets.Class, Inherited = false)]
	public class RegenerationAttribute : Attribute
	{
		public RegenerationAttribute(RegenerationOption option) { Option = option; }

		public RegenerationOption Option { get; private set; }
	}
}
