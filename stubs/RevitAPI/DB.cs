// Stand-in for Revit's API (RevitAPI.dll, Autodesk.Revit.DB and .DB.Events): only the members this
// add-in calls, with plain bodies that keep what they are given. Revit's own assembly replaces it
// when the add-in is installed.
using System;

namespace Autodesk.Revit.DB
{
	public class ElementId
	{
		public ElementId(int id) { IntegerValue = id; }

		public int IntegerValue { get; private set; }
	}

	public class Element
	{
		/// <summary>
		/// Id can be set in this stub, while Revit's Element.Id is read-only.
		/// </summary>
		public ElementId Id { get; set; }
	}

	public enum ViewType
	{
		Undefined = 0,
		FloorPlan = 1,
		CeilingPlan = 2,
		Elevation = 3,
		ThreeD = 4,
		Section = 117
	}

	public class View : Element
	{
		public bool IsTemplate { get; set; }

		public ViewType ViewType { get; set; }
	}

	public class Document
	{
		public bool IsFamilyDocument { get; set; }

		public View ActiveView { get; set; }

		/// <summary>
		/// This stub ignores the id and always gives null, unlike Revit, which returns the
		/// document's element with that id.
		/// </summary>
		public Element GetElement(ElementId id)
		{
			return null;
		}
	}

	public class ElementSet
	{
	}

	public class CategorySet
	{
	}

	public class FilteredElementCollector
	{
		public FilteredElementCollector(Document document) { }

		/// <summary>
		/// The type is ignored and the same unfiltered collector comes back, whereas Revit narrows
		/// the collector to elements of that class.
		/// </summary>
		public FilteredElementCollector OfClass(Type type)
		{
			return this;
		}

		public FilteredElementIterator GetElementIterator()
		{
			return new FilteredElementIterator();
		}
	}

	/// <summary>
	/// The stand-in's collector holds no elements, so its iterator is always empty.
	/// </summary>
	public class FilteredElementIterator
	{
		public Element Current
		{
			get { return null; }
		}

		public bool MoveNext()
		{
			return false;
		}

		public void Reset()
		{
		}
	}

	public class Rectangle
	{
		public Rectangle(int left, int top, int right, int bottom)
		{
			Left = left;
			Top = top;
			Right = right;
			Bottom = bottom;
		}

		public int Left { get; set; }
		public int Top { get; set; }
		public int Right { get; set; }
		public int Bottom { get; set; }
	}
}

namespace Autodesk.Revit.DB.Events
{
	public class RevitAPIEventArgs : EventArgs
	{
	}

	public class DocumentCreatedEventArgs : RevitAPIEventArgs
	{
		public DocumentCreatedEventArgs(Document document) { Document = document; }

		public Document Document { get; private set; }
	}

	public class DocumentOpenedEventArgs : RevitAPIEventArgs
	{
		public DocumentOpenedEventArgs(Document document) { Document = document; }

		public Document Document { get; private set; }
	}

	public class DocumentClosingEventArgs : RevitAPIEventArgs
	{
		public DocumentClosingEventArgs(Document document) { Document = document; }

		public Document Document { get; private set; }
	}
}

namespace Autodesk.Revit.ApplicationServices
{
	public class Application
	{
		public string VersionNumber { get; set; }
	}

	public class ControlledApplication
	{
		// Revit raises these events; the stand-in never does.
#pragma warning disable CS0067
		public event EventHandler<Autodesk.Revit.DB.Events.DocumentCreatedEventArgs> DocumentCreated;
		public event EventHandler<Autodesk.Revit.DB.Events.DocumentOpenedEventArgs> DocumentOpened;
		public event EventHandler<Autodesk.Revit.DB.Events.DocumentClosingEventArgs> DocumentClosing;
#pragma warning restore CS0067
	}
}
