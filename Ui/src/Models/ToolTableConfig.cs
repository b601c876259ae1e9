/*
 * Describes a tool table for XML serialization: an array of tools, a flag for whether one general
 * tool change position is used, and that position.
 */
using System;
using System.Xml.Serialization;

namespace Ui.Models
{
  [Serializable]
  [XmlType("tool_table_config")]
  public class ToolTableConfig
  {
    private bool useGenToolChangePos;
    private GeneralToolChangePosition genToolChangePos;

    [XmlArray("tools")]
    public Tool[] Tools;

    [XmlElement(ElementName = "use_general_toolchange_pos")]
    public bool UseGenToolChangePos
    {
      get => this.useGenToolChangePos;
      set => this.useGenToolChangePos = value;
    }

    [XmlElement(ElementName = "general_toolchange_pos")]
    public GeneralToolChangePosition GenToolChangePos
    {
      get => this.genToolChangePos;
      set => this.genToolChangePos = value;
    }

    public ToolTableConfig()
    {
      // Both values start as non-null, so a document without these elements still deserializes to
      // an empty tool list and a default position.
      this.Tools = new Tool[0];
      this.GenToolChangePos = new GeneralToolChangePosition();
    }
  }
}
