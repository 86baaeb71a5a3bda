// Stand-in for Rewired's actions, map categories, layouts, controller maps and action element maps (the Rewired
// input library, not available here), with the XML form of a controller map.
//
// XML form (AddMapFromXml, ToXmlString, the user data store); attributes in [] are optional:
//   <ControllerMap [controllerType="Keyboard"] categoryId="0" | category="UI"   layoutId="0" | layout="QWERTY"
//                  [sourceMapId="-1"] [enabled="true"]>
//     <ActionElementMap actionId="3" | actionName="Accept"
//                       elementIdentifierId="101" | keyCode="E" (keyboard: a UnityEngine.KeyCode name) | elementName="A"
//                       [elementType="Button"] [axisRange="Full"] [axisContribution="Positive"] [invert="false"] />
//   (elementType defaults to the element's; axisRange to Positive for a button, Full for an axis, as Rewired has them)
//   </ControllerMap>
// Enum values are Rewired's names (ControllerElementType Axis/Button, AxisRange Full/Positive/Negative, Pole
// Positive/Negative). controllerType is written for reading but ignored when loading: the map goes to the
// controller it is added to. An unknown action, category, layout or element makes the whole map fail.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;

namespace Rewired;

public enum InputActionType { Axis = 0, Button = 1 }

public sealed class InputAction
{
    internal InputAction(int id, string name, InputActionType type, string descriptiveName, string positiveDescriptiveName, string negativeDescriptiveName)
    {
        this.id = id; this.name = name; this.type = type;
        this.descriptiveName = descriptiveName ?? name;
        this.positiveDescriptiveName = positiveDescriptiveName ?? this.descriptiveName;
        this.negativeDescriptiveName = negativeDescriptiveName ?? this.descriptiveName;
    }
    public int id { get; }
    public string name { get; }
    public InputActionType type { get; }
    public string descriptiveName { get; }
    public string positiveDescriptiveName { get; }
    public string negativeDescriptiveName { get; }
}

public sealed class InputLayout
{
    internal InputLayout(int id, string name) { this.id = id; this.name = name; }
    public int id { get; }
    public string name { get; }
}

public sealed class InputMapCategory
{
    internal InputMapCategory(int id, string name) { this.id = id; this.name = name; }
    public int id { get; }
    public string name { get; }
}

// One binding: an action to one element of the map's controller.
public sealed class ActionElementMap
{
    internal static int s_NextId;
    internal ActionElementMap() { id = s_NextId++; }

    public int id { get; }
    public int actionId { get; internal set; }
    public int elementIdentifierId { get; internal set; }
    public ControllerElementType elementType { get; internal set; }
    public AxisRange axisRange { get; internal set; }
    public Pole axisContribution { get; internal set; }
    public bool invert { get; internal set; }
    public ControllerMap controllerMap { get; internal set; }
    public KeyCode keyCode => controllerMap?.controllerType == ControllerType.Keyboard ? (KeyCode)elementIdentifierId : KeyCode.None;

    // The element's name; for half an axis, the name of that half.
    public string elementIdentifierName
    {
        get
        {
            var e = controllerMap?.controller.GetElement(elementIdentifierId);
            if (e == null) return string.Empty;
            if (elementType != ControllerElementType.Axis) return e.name;
            return axisRange == AxisRange.Positive ? e.positiveName : axisRange == AxisRange.Negative ? e.negativeName : e.name;
        }
    }

    // The action's descriptive name; for an axis action bound to a button or half an axis, the positive or
    // negative descriptive name after axisContribution.
    public string actionDescriptiveName
    {
        get
        {
            var a = ReInput.mapping.GetAction(actionId);
            if (a == null) return string.Empty;
            if (a.type != InputActionType.Axis || (elementType == ControllerElementType.Axis && axisRange == AxisRange.Full)) return a.descriptiveName;
            return axisContribution == Pole.Negative ? a.negativeDescriptiveName : a.positiveDescriptiveName;
        }
    }

    internal ActionElementMap CopyTo(ControllerMap map) => new ActionElementMap
    {
        actionId = actionId, elementIdentifierId = elementIdentifierId, elementType = elementType, axisRange = axisRange,
        axisContribution = axisContribution, invert = invert, controllerMap = map
    };
}

// The bindings of one controller in one map category and layout.
public sealed class ControllerMap
{
    internal static int s_NextId;
    internal readonly List<ActionElementMap> items = new List<ActionElementMap>();

    internal ControllerMap(Controller controller, int categoryId, int layoutId, int sourceMapId)
    {
        id = s_NextId++;
        this.controller = controller; this.categoryId = categoryId; this.layoutId = layoutId; this.sourceMapId = sourceMapId;
    }

    public int id { get; }
    public int sourceMapId { get; }
    public int categoryId { get; }
    public int layoutId { get; }
    public bool enabled { get; set; } = true;
    public Controller controller { get; }
    public ControllerType controllerType => controller.type;
    public int controllerId => controller.id;

    public IEnumerable<ActionElementMap> ElementMapsWithAction(int actionId) => items.Where(e => e.actionId == actionId).ToArray();
    public IEnumerable<ActionElementMap> ElementMapsWithAction(string actionName)
    {
        var a = ReInput.mapping.GetAction(actionName);
        return a == null ? Array.Empty<ActionElementMap>() : ElementMapsWithAction(a.id);
    }
    public ActionElementMap GetElementMap(int elementMapId) => items.FirstOrDefault(e => e.id == elementMapId);
    public bool DeleteElementMap(int elementMapId) => items.RemoveAll(e => e.id == elementMapId) > 0;

    internal ControllerMap CopyFor(Controller target)
    {
        var copy = new ControllerMap(target, categoryId, layoutId, sourceMapId) { enabled = enabled };
        copy.items.AddRange(items.Select(e => e.CopyTo(copy)));
        return copy;
    }

    public string ToXmlString() => ToXml().ToString();

    internal XElement ToXml() => new XElement("ControllerMap",
        new XAttribute("controllerType", controllerType), new XAttribute("categoryId", categoryId), new XAttribute("layoutId", layoutId),
        new XAttribute("sourceMapId", sourceMapId), new XAttribute("enabled", enabled),
        items.Select(e =>
        {
            var x = new XElement("ActionElementMap", new XAttribute("actionId", e.actionId));
            var a = ReInput.mapping.GetAction(e.actionId);
            if (a != null) x.Add(new XAttribute("actionName", a.name));
            x.Add(new XAttribute("elementIdentifierId", e.elementIdentifierId));
            var el = controller.GetElement(e.elementIdentifierId);
            if (el != null) x.Add(new XAttribute("elementName", el.name));
            if (controllerType == ControllerType.Keyboard) x.Add(new XAttribute("keyCode", e.keyCode));
            x.Add(new XAttribute("elementType", e.elementType), new XAttribute("axisRange", e.axisRange),
                new XAttribute("axisContribution", e.axisContribution), new XAttribute("invert", e.invert));
            return x;
        }));

    // Reads one <ControllerMap> for the given controller; throws FormatException with the reason if it can't.
    internal static ControllerMap FromXml(XElement x, Controller controller)
    {
        if (x.Name.LocalName != "ControllerMap") throw new FormatException("Expected <ControllerMap>, found <" + x.Name.LocalName + ">.");
        int categoryId = x.Attribute("categoryId") != null ? (int)x.Attribute("categoryId")
            : x.Attribute("category") != null ? (ReInput.mapping.GetMapCategory((string)x.Attribute("category")) ?? throw new FormatException("Unknown map category " + (string)x.Attribute("category"))).id : 0;
        int layoutId = x.Attribute("layoutId") != null ? (int)x.Attribute("layoutId")
            : x.Attribute("layout") != null ? (ReInput.mapping.GetLayout(controller.type, (string)x.Attribute("layout")) ?? throw new FormatException("Unknown layout " + (string)x.Attribute("layout"))).id : 0;
        var map = new ControllerMap(controller, categoryId, layoutId, (int?)x.Attribute("sourceMapId") ?? -1) { enabled = (bool?)x.Attribute("enabled") ?? true };
        foreach (var e in x.Elements("ActionElementMap"))
        {
            var action = e.Attribute("actionId") != null ? ReInput.mapping.GetAction((int)e.Attribute("actionId")) : ReInput.mapping.GetAction((string)e.Attribute("actionName"));
            if (action == null) throw new FormatException("Unknown action in " + e);
            var element = e.Attribute("elementIdentifierId") != null ? controller.GetElement((int)e.Attribute("elementIdentifierId"))
                : e.Attribute("keyCode") != null && controller.type == ControllerType.Keyboard ? controller.GetElement((int)Parse<KeyCode>(e, "keyCode", KeyCode.None))
                : controller.GetElement((string)e.Attribute("elementName"));
            if (element == null) throw new FormatException("Unknown element of " + controller.name + " in " + e);
            var type = Parse(e, "elementType", element.elementType);
            if (type != element.elementType) throw new FormatException("Element " + element.name + " is not a " + type + " in " + e);
            map.items.Add(new ActionElementMap
            {
                actionId = action.id, elementIdentifierId = element.id, elementType = type, controllerMap = map,
                axisRange = Parse(e, "axisRange", type == ControllerElementType.Button ? AxisRange.Positive : AxisRange.Full), axisContribution = Parse(e, "axisContribution", Pole.Positive),
                invert = (bool?)e.Attribute("invert") ?? false
            });
        }
        return map;
    }

    static T Parse<T>(XElement e, string attribute, T fallback) where T : struct
    {
        var a = e.Attribute(attribute);
        if (a == null) return fallback;
        if (Enum.TryParse(a.Value, true, out T v)) return v;
        throw new FormatException("Bad " + attribute + " in " + e);
    }
}
