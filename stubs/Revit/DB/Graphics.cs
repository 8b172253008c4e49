// Stand-in for the Revit API (RevitAPI.dll): colours and graphic overrides.
namespace Autodesk.Revit.DB;

/// <summary>An RGB colour; only its red part is read, so only that is kept.</summary>
public class Color
{
    public Color(byte red, byte green, byte blue)
    {
        Red = red;
    }

    public byte Red { get; }
}

/// <summary>Graphic overrides of an element in a view. Each setter returns these settings.</summary>
public class OverrideGraphicSettings
{
    public Color ProjectionLineColor { get; private set; }
    public int ProjectionLineWeight { get; private set; } = -1;

    public OverrideGraphicSettings SetSurfaceForegroundPatternId(ElementId fillPatternId) => this;

    public OverrideGraphicSettings SetSurfaceForegroundPatternVisible(bool fillPatternVisible) => this;

    public OverrideGraphicSettings SetSurfaceForegroundPatternColor(Color color) => this;

    public OverrideGraphicSettings SetSurfaceBackgroundPatternId(ElementId fillPatternId) => this;

    public OverrideGraphicSettings SetSurfaceBackgroundPatternColor(Color color) => this;

    public OverrideGraphicSettings SetProjectionLineColor(Color color) => With(() => ProjectionLineColor = color);

    public OverrideGraphicSettings SetProjectionLineWeight(int weight) => With(() => ProjectionLineWeight = weight);

    private OverrideGraphicSettings With(Action set)
    {
        set();
        return this;
    }
}
