/*
 * The kitchen's tools by id, so that saves and temporary slots can find them again.
 */
using System.Collections.Generic;

public class Tools
{
    private readonly Dictionary<int, Tool> tools = new Dictionary<int, Tool>();

    /// <summary>Lists the tool under its id; tools without an id (0) are not listed.</summary>
    public void RegisterNonZeroTool(Tool tool)
    {
        if (tool.id != 0)
        {
            tools[tool.id] = tool;
        }
    }
}
