// Stand-in for Revit's API (RevitAPIUI.dll, Autodesk.Revit.UI and .UI.Events): only the members this
// add-in calls, with plain bodies that keep what they are given. Revit's own assembly replaces it
// when the add-in is installed.
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI
{
	public enum Result { Failed = -1, Succeeded = 0, Cancelled = 1 }

	public enum DockPosition { Top = 0x38, Left = 0x3B, Right = 0x3C, Bottom = 0x3D, Tabbed = 0x3E, Floating = 0x3F }

	public enum ExternalEventRequest { Accepted, Pending, Denied, TimedOut }

	public enum TaskDialogResult { None = 0, Ok = 1, Cancel = 2, Close = 8 }

	public interface IExternalApplication
	{
		Result OnStartup(UIControlledApplication application);
		Result OnShutdown(UIControlledApplication application);
	}

	public interface IExternalCommand
	{
		Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements);
	}

	public interface IExternalCommandAvailability
	{
		bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories);
	}

	public interface IExternalEventHandler
	{
		void Execute(UIApplication app);
		string GetName();
	}

	public interface IDockablePaneProvider
	{
		void SetupDockablePane(DockablePaneProviderData data);
	}

	public class ExternalEvent
	{
		/// <summary>
		/// The handler is dropped here and Raise never runs it, unlike Revit, which calls the
		/// handler's Execute after the event is raised.
		/// </summary>
		public static ExternalEvent Create(IExternalEventHandler handler)
		{
			return new ExternalEvent();
		}

		public ExternalEventRequest Raise()
		{
			return ExternalEventRequest.Accepted;
		}
	}

	public class ExternalCommandData
	{
		public UIApplication Application { get; set; }
	}

	public class UIApplication
	{
		public UIDocument ActiveUIDocument { get; set; }

		public Autodesk.Revit.ApplicationServices.Application Application { get; set; }

		public DockablePane GetDockablePane(DockablePaneId id)
		{
			return new DockablePane(id);
		}
	}

	public class UIDocument
	{
		public Document Document { get; set; }

		public View ActiveView { get; set; }

		public IList<UIView> GetOpenUIViews()
		{
			// Always empty in this stub, unlike Revit, which lists the document's open views.
			return new List<UIView>();
		}
	}

	public class UIView
	{
		public ElementId ViewId { get; set; }
	}

	public class UIControlledApplication
	{
		public Autodesk.Revit.ApplicationServices.ControlledApplication ControlledApplication { get; set; }

		// Revit raises this event; the stand-in never does.
#pragma warning disable CS0067
		public event EventHandler<Events.DockableFrameVisibilityChangedEventArgs> DockableFrameVisibilityChanged;
#pragma warning restore CS0067

		/// <summary>
		/// Does nothing here, unlike Revit, which adds the tab to the ribbon.
		/// </summary>
		public void CreateRibbonTab(string tabName)
		{
		}

		public RibbonPanel CreateRibbonPanel(string tabName, string panelName)
		{
			return new RibbonPanel();
		}

		public void RegisterDockablePane(DockablePaneId id, string title, IDockablePaneProvider provider)
		{
			DockablePane.Registered.Add(id.Guid);
		}

		public DockablePane GetDockablePane(DockablePaneId id)
		{
			return new DockablePane(id);
		}
	}

	public class RibbonItemData
	{
		protected RibbonItemData(string name) { Name = name; }

		public string Name { get; private set; }
	}

	public class PushButtonData : RibbonItemData
	{
		public PushButtonData(string name, string text, string assemblyName, string className) : base(name)
		{
			Text = text;
			AssemblyName = assemblyName;
			ClassName = className;
		}

		public string Text { get; set; }
		public string AssemblyName { get; set; }
		public string ClassName { get; set; }
		public System.Windows.Media.ImageSource LargeImage { get; set; }
	}

	public class RibbonItem
	{
	}

	public class PushButton : RibbonItem
	{
		public string AvailabilityClassName { get; set; }
	}

	public class RibbonPanel
	{
		public void AddSeparator()
		{
		}

		public RibbonItem AddItem(RibbonItemData itemData)
		{
			// Ignores the item data and adds nothing, unlike Revit, which adds the button to the
			// panel.
			return new PushButton();
		}
	}

	public class DockablePaneId
	{
		public DockablePaneId(Guid guid) { Guid = guid; }

		public Guid Guid { get; private set; }

		public static bool operator ==(DockablePaneId a, DockablePaneId b)
		{
			if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
				return ReferenceEquals(a, b);
			return a.Guid == b.Guid;
		}

		public static bool operator !=(DockablePaneId a, DockablePaneId b)
		{
			return !(a == b);
		}

		public override bool Equals(object obj)
		{
			return this == obj as DockablePaneId;
		}

		public override int GetHashCode()
		{
			return Guid.GetHashCode();
		}
	}

	public class DockablePane
	{
		internal static readonly HashSet<Guid> Registered = new HashSet<Guid>();

		public DockablePane(DockablePaneId id) { Id = id; }

		public DockablePaneId Id { get; private set; }

		public static bool PaneExists(DockablePaneId id)
		{
			return Registered.Contains(id.Guid);
		}

		/// <summary>
		/// Show and Hide do nothing in this stub, unlike Revit, which opens or closes the pane.
		/// </summary>
		public void Show()
		{
		}

		public void Hide()
		{
		}
	}

	public class DockablePaneState
	{
		public DockPosition DockPosition { get; set; }

		public DockablePaneId TabBehind { get; set; }

		public Rectangle FloatingRectangle { get; private set; }

		public void SetFloatingRectangle(Rectangle rect)
		{
			FloatingRectangle = rect;
		}
	}

	public class DockablePaneProviderData
	{
		public System.Windows.FrameworkElement FrameworkElement { get; set; }

		public DockablePaneState InitialState { get; set; }
	}

	public class TaskDialog
	{
		public static TaskDialogResult Show(string title, string mainInstruction)
		{
			// Shows no dialog and always returns Close, unlike Revit, which waits for the user.
			return TaskDialogResult.Close;
		}
	}
}

namespace Autodesk.Revit.UI.Events
{
	public class DockableFrameVisibilityChangedEventArgs : EventArgs
	{
		public DockableFrameVisibilityChangedEventArgs(DockablePaneId paneId, bool shown)
		{
			PaneId = paneId;
			DockableFrameShown = shown;
		}

		public DockablePaneId PaneId { get; private set; }

		public bool DockableFrameShown { get; private set; }
	}
}
