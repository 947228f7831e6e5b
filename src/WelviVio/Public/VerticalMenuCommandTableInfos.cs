using System.Collections.Generic;
using System.Xml.Serialization;

namespace WelviVio.Public
{
	/// <summary>
	/// The menu file's root: its tables in order and the discipline.
	/// </summary>
	[XmlRoot("Menu")]
	public class VerticalMenuCommandTableInfos
	{
		[XmlAttribute]
		public int Discipline { get; set; }

		[XmlElement("Table")]
		public List<VerticalMenuTableInfos> TableInfoList { get; set; }

		public VerticalMenuCommandTableInfos()
		{
			TableInfoList = new List<VerticalMenuTableInfos>();
		}
	}

	/// <summary>
	/// One table of the menu file.
	/// </summary>
	public class VerticalMenuTableInfos
	{
		[XmlAttribute]
		public string TableName { get; set; }

		[XmlElement("Command")]
		public List<VerticalMenuCommandInfos> CommandInfoList { get; set; }

		public VerticalMenuTableInfos()
		{
			CommandInfoList = new List<VerticalMenuCommandInfos>();
		}
	}

	/// <summary>
	/// One command row of the menu file; DllName and ImageName stand relative to the add-in's folder.
	/// </summary>
	public class VerticalMenuCommandInfos
	{
		[XmlAttribute]
		public string CmdText { get; set; }

		[XmlAttribute]
		public string DllName { get; set; }

		[XmlAttribute]
		public string ClassName { get; set; }

		[XmlAttribute]
		public string ImageName { get; set; }

		[XmlAttribute]
		public string Tooltip { get; set; }

		[XmlAttribute]
		public string PanelName { get; set; }
	}
}
