// Stand-in for the Revit API (RevitAPI.dll): colours and graphic overrides.
namespace Autodesk.Revit.DB;

/// <summary>An RGB colour.</summary>
public class Color
{
    public Color(byte red, byte green, byte blue)
    {
        Red = red;
        Green = green;
        Blue = blue;
    }

    public byte Red { get; }
    public byte Green { get; }
    public byte Blue { get; }
}

/// <summary>Graphic overrides of an element in a view. Each setter returns these settings.</summary>
public class OverrideGraphicSettings
{
    public ElementId SurfaceForegroundPatternId { get; private set; } = ElementId.InvalidElementId;
    public bool IsSurfaceForegroundPatternVisible { get; private set; } = true;
    public Color SurfaceForegroundPatternColor { get; private set; }
    public ElementId SurfaceBackgroundPatternId { get; private set; } = ElementId.InvalidElementId;
    public Color SurfaceBackgroundPatternColor { get; private set; }
    public Color ProjectionLineColor { get; private set; }
    public int ProjectionLineWeight { get; private set; } = -1;

    public OverrideGraphicSettings SetSurfaceForegroundPatternId(ElementId fillPatternId) => With(() => SurfaceForegroundPatternId = fillPatternId);

    public OverrideGraphicSettings SetSurfaceForegroundPatternVisible(bool fillPatternVisible) => With(() => IsSurfaceForegroundPatternVisible = fillPatternVisible);

    public OverrideGraphicSettings SetSurfaceForegroundPatternColor(Color color) => With(() => SurfaceForegroundPatternColor = color);

    public OverrideGraphicSettings SetSurfaceBackgroundPatternId(ElementId fillPatternId) => With(() => SurfaceBackgroundPatternId = fillPatternId);

    public OverrideGraphicSettings SetSurfaceBackgroundPatternColor(Color color) => With(() => SurfaceBackgroundPatternColor = color);

    public OverrideGraphicSettings SetProjectionLineColor(Color color) => With(() => ProjectionLineColor = color);

    public OverrideGraphicSettings SetProjectionLineWeight(int weight) => With(() => ProjectionLineWeight = weight);

    private OverrideGraphicSettings With(Action set)
    {
        set();
        return this;
    }
}
