/*
 * Tests the FennoLio extension methods on Revit elements, connectors, cable trays, curves,
 * documents, UI documents, ribbon panels and external commands. Each test class instance owns a
 * new Document with one Level at elevation 0. The Tray and Instance helpers build the elements the
 * tests need, and the tests then assert on what the helpers return or change. Two tests replace
 * static host state: Context.UiApplication and SafeExternalCommand.ErrorHandler. Each saves the
 * old value first and restores it in a finally block, so a failing assert does not leak the change
 * into later tests.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.UI;
using FennoLio.Core.Common.Abstractions;
using FennoLio.Core.Common.ValueObjects;
using FennoLio.Extensions;
using FennoLio.Utils.Selection;

namespace BrivaVik.Tests.FennoLioTests;

/// <summary>
/// The HostCollection collection keeps xUnit from running these classes in parallel with the others
/// in that collection, which matters because some tests change static host state.
/// </summary>
[Collection(HostCollection.Name)]
public class RevitHelperTests
{
    /// <summary>
    /// Width and height are whole millimetres; the update helpers convert them into the feet-based
    /// values that the parameters hold.
    /// </summary>
    private sealed class Size : ICableTrayOrFittingConfiguration
    {
        public int Height { get; set; }
        public int Width { get; set; }
    }

    /// <summary>
    /// One millimetre in feet, since a foot is 304.8 mm; for example 200 * Mm is about 0.656 ft,
    /// the width the sizing test expects.
    /// </summary>
    private const double Mm = 1 / 304.8;
    /// <summary>
    /// xUnit creates a new class instance for each test, so every test starts from an empty
    /// document.
    /// </summary>
    private readonly Document _doc = new();
    private readonly Level _level;

    public RevitHelperTests() => _level = Level.Create(_doc, 0);

    /// <summary>
    /// A Guid in the type name gives each tray its own CableTrayType, so tests never share a type.
    /// The width and height parameters are added explicitly so that the sizing helpers find the
    /// built-in parameters they set.
    /// </summary>
    private CableTray Tray(XYZ start, XYZ end)
    {
        var type = new CableTrayType(_doc, "Tray " + Guid.NewGuid(), true);
        var tray = CableTray.Create(_doc, type.Id, start, end, _level.Id);
        _ = new Parameter(tray, "Width", StorageType.Double, BuiltInParameter.RBS_CABLETRAY_WIDTH_PARAM);
        _ = new Parameter(tray, "Height", StorageType.Double, BuiltInParameter.RBS_CABLETRAY_HEIGHT_PARAM);
        return tray;
    }

    /// <summary>
    /// Each tuple adds one connector with the given id. Its coordinate system is moved to the
    /// placement point, with BasisZ as the facing direction, so the connector sits exactly where
    /// the instance is placed.
    /// </summary>
    private FamilyInstance Instance(string family, XYZ at, params (int Id, XYZ BasisZ)[] connectors)
    {
        var symbol = new FamilySymbol(new Family(_doc, family, Category.GetCategory(_doc, BuiltInCategory.OST_GenericModel)), "Type A");
        var instance = symbol.CreateInstance(_level, at);
        foreach (var (id, basisZ) in connectors)
        {
            var system = Transform.CreateTranslation(at);
            system.BasisZ = basisZ;
            _ = new Connector(instance, id, system);
        }
        return instance;
    }

    [Fact]
    public void ElementTypeFamilyAndLocation()
    {
        var instance = Instance("Socket", new XYZ(1, 2, 3));
        var tray = Tray(XYZ.Zero, new XYZ(10, 0, 0));

        // The family and type names are joined with " : ".
        Assert.Equal("Socket : Type A", instance.GetFamilyAndTypeName());
        Assert.Same(instance.Symbol, instance.GetSymbol());
        Assert.Null(_level.TryGetSymbol());
        // A level has no symbol, so both name parts are empty and only the separator remains.
        Assert.Equal(" : ", _level.TryGetFamilyAndTypeName());
        Assert.True(instance.GetLocationPoint().IsAlmostEqualTo(new XYZ(1, 2, 3)));
        // For a straight tray from 0 to 10, the point location is the midpoint (5, 0, 0), whether
        // taken from the curve or from the two connectors.
        Assert.True(tray.TryGetLocationAsPoint()!.IsAlmostEqualTo(new XYZ(5, 0, 0)));
        Assert.True(tray.TryGetLocationAsPoint(useConnectors: true)!.IsAlmostEqualTo(new XYZ(5, 0, 0)));
        Assert.True(tray.GetLocation().IsAlmostEqualTo(new XYZ(5, 0, 0)));
        // The level is left out of the sorted result and only the instance is returned.
        Assert.Same(instance, Assert.Single(new Element[] { _level, instance }.SortByClosest(tray)));
        // The length is compared to 9 decimal places to absorb floating-point error.
        Assert.Equal(10, tray.GetLength(), 9);
    }

    [Fact]
    public void ConnectorsAreCollectedConnectedAndDisconnected()
    {
        var tray = Tray(XYZ.Zero, new XYZ(10, 0, 0));
        // The box sits on the tray's end point and its connector faces -X, back along the tray;
        // the far instance is 10 ft beyond the tray's end.
        var box = Instance("Box", new XYZ(10, 0, 0), (5, XYZ.BasisX.Negate()));
        var far = Instance("Far", new XYZ(20, 0, 0), (5, XYZ.BasisX.Negate()));

        var connectors = tray.CollectConnectors();
        Assert.Equal(2, connectors.Count());
        // Connector 0 comes first; id 1 is the connector at (10, 0, 0) that the box can meet.
        Assert.Equal(0, connectors.First().Id);

        // The far instance has no connector on a tray end, so reconnecting fails; the box's
        // connector coincides with the end, so it succeeds.
        Assert.False(tray.TryReconnecting(far));
        Assert.True(tray.TryReconnecting(box));
        var end = connectors.TryGetById(1)!;
        Assert.Same(box.CollectConnectors().First(), end.TryGetConnected());
        Assert.Equal([box.Id], tray.GetConnectedElements());
        // After the box is joined, only the start connector is still open.
        Assert.Single(tray.CollectConnectors(ConnectorFilter.Open));

        // The out values are the partners at the start and at the end: none at the start, and the
        // box's connector at the end.
        tray.TryDisconnect(out var start, out var endPartner);
        Assert.Null(start);
        Assert.Same(box.CollectConnectors().FirstOrDefault(), endPartner);
        Assert.Null(end.TryGetConnected());
        // A second disconnect on an already free connector returns null.
        Assert.Null(end.TryDisconnect());
    }

    [Fact]
    public void CableTraysAreSizedExtendedRotatedAndOriented()
    {
        var tray = Tray(XYZ.Zero, new XYZ(10, 0, 0));
        // Both values are reported as changed, but the stored height is 25 mm rather than the
        // requested 10 mm.
        Assert.Equal((true, true), tray.UpdateTrayOrFittingDimensions(new Size { Width = 200, Height = 10 }));
        Assert.Equal(200 * Mm, tray.get_Parameter(BuiltInParameter.RBS_CABLETRAY_WIDTH_PARAM).AsDouble(), 9);
        Assert.Equal(25 * Mm, tray.get_Parameter(BuiltInParameter.RBS_CABLETRAY_HEIGHT_PARAM).AsDouble(), 9);
        Assert.Equal((true, false), tray.CableTrayUpdateDimensions(new Size { Width = 300, Height = 100 }));
        Assert.Equal((true, true), tray.CableTrayUpdateDimensions(new Size { Width = 10, Height = 300 }));
        var fitting = Instance("Elbow", XYZ.Zero);
        // The fitting gets the cable tray fitting category and the named "Cable Tray Height" and
        // "Cable Tray Width" parameters, so the same sizing call works on a fitting as well as on
        // a tray.
        fitting.Category = Category.GetCategory(_doc, BuiltInCategory.OST_CableTrayFitting);
        _ = new Parameter(fitting, "Cable Tray Height", StorageType.Double);
        _ = new Parameter(fitting, "Cable Tray Width", StorageType.Double);
        Assert.Equal((true, true), fitting.UpdateTrayOrFittingDimensions(new Size { Width = 150, Height = 10 }));
        Assert.Equal(150 * Mm, fitting.TryGetDimensions()!.Value.width, 9);

        // Extending to (12, 0, 0) moves end 1 from 10 to 12. Extending to (2, 0, 0) then moves end
        // 0 from 0 to 2, the end that is nearer to the new point.
        tray.Extend(new XYZ(12, 0, 0));
        Assert.True(tray.GetEndPoint(1).IsAlmostEqualTo(new XYZ(12, 0, 0)));
        tray.Extend(new XYZ(2, 0, 0));
        Assert.True(tray.GetEndPoint(0).IsAlmostEqualTo(new XYZ(2, 0, 0)));
        Assert.Equal(Orientation.Horizontal, tray.GetStraightOrientation());
        // A tray that runs along Z counts as Vertical.
        Assert.Equal(Orientation.Vertical, Tray(XYZ.Zero, new XYZ(0, 0, 3)).GetStraightOrientation());

        // Rotating towards the normalized (0, 1, 1) gives 45 degrees (π/4). Connector 0's BasisX
        // then points along that direction.
        var angle = tray.UpdateVerticalRotation(new XYZ(0, 1, 1).Normalize());
        Assert.Equal(Math.PI / 4, angle, 9);
        Assert.True(tray.CollectConnectors().TryGetById(0)!.CoordinateSystem.BasisX.IsAlmostEqualTo(new XYZ(0, 1, 1).Normalize()));
        // Passing 1 as the second argument throws ArgumentException.
        Assert.Throws<ArgumentException>(() => tray.UpdateVerticalRotation(XYZ.BasisY, 1));
    }

    [Fact]
    public void CurvesPlanesAndSolids()
    {
        var line = Line.CreateBound(XYZ.Zero, new XYZ(10, 0, 0));
        // 0.25 is a normalized parameter, so on a 10 ft line it lands 2.5 ft from the start.
        Assert.True(line.GetPointOnCurve(0.25).IsAlmostEqualTo(new XYZ(2.5, 0, 0)));
        Assert.True(line.IsPointOnCurve(new XYZ(4, 0, 0)));
        Assert.True(line.CanExtend(new XYZ(12, 0, 0)));
        // Only a point on the line's own direction can extend it; (12, 1, 0) lies off the line.
        Assert.False(line.CanExtend(new XYZ(12, 1, 0)));
        // The point moves -2 ft along the line's +X direction: (0, 1, 0) becomes (-2, 1, 0).
        Assert.True(line.TranslatePoint(new XYZ(0, 1, 0), -2).IsAlmostEqualTo(new XYZ(-2, 1, 0)));
        // Three cut parameters give three points.
        Assert.Equal(3, line.GetCutPointsOnCurve([2, 5, 9]).Count);

        // The result starts at the receiver and ends at receiver plus argument: (0, 0, 2) + (1, 0,
        // 0) = (1, 0, 2).
        var axis = new XYZ(0, 0, 2).ToCurve(new XYZ(1, 0, 0));
        Assert.True(axis.GetEndPoint(1).IsAlmostEqualTo(new XYZ(1, 0, 2)));

        Assert.NotNull(Plane.CreateByOriginAndBasis(XYZ.Zero, XYZ.BasisX, XYZ.BasisY).ToSolid(_doc, 1));
        // A null plane gives null instead of throwing.
        Assert.Null(((Plane)null!).ToSolid(_doc));
    }

    [Fact]
    public void VisualisationDrawsDirectShapesWithColourOverrides()
    {
        FillPatternElement.Create(_doc, new FillPattern("Solid", true));
        var view = _doc.ActiveView;
        // Counts every DirectShape in the document, so each visualisation can be measured by the
        // shapes it adds.
        int Shapes() => new FilteredElementCollector(_doc).OfClass(typeof(DirectShape)).Count();

        // The curve is drawn as a DirectShape, and OverrideColor returns that shape so the
        // override can be checked and reset.
        var axis = XYZ.BasisZ.ToCurve(XYZ.Zero).Visualize(_doc).OverrideColor(view, new Color(255, 0, 0), true);
        Assert.Equal(255, view.GetElementOverrides(axis.Id).ProjectionLineColor.Red);
        axis.ResetGraphicOverrides(view);
        // After a reset the element has no projection line colour override.
        Assert.Null(view.GetElementOverrides(axis.Id).ProjectionLineColor);

        // The transform adds three more shapes, for a total of four. Those three carry projection
        // line weight 4.
        Transform.Identity.Visualize(_doc);
        Assert.Equal(4, Shapes());
        Assert.Equal(3, new FilteredElementCollector(_doc).OfClass(typeof(DirectShape)).Count(e => view.GetElementOverrides(e.Id).ProjectionLineWeight == 4));
    }

    [Fact]
    public void DocumentsBindingsSharedParametersShapesNamesLevelsAndPatterns()
    {
        Level.Create(_doc, -0.5);
        Level.Create(_doc, 4);
        // With levels at -0.5, 0 and 4, the level at elevation 0 is nearest to zero.
        Assert.Same(_level, _doc.GetLevelClosestToZero());

        // BindingKind.Type yields a TypeBinding that holds just the one category passed in.
        var binding = _doc.CreateBinding([BuiltInCategory.OST_CableTray], BindingKind.Type);
        Assert.IsType<TypeBinding>(binding);
        Assert.Single(binding.Categories.Cast<Category>());

        var shape = _doc.CreateDirectShape([Line.CreateBound(XYZ.Zero, XYZ.BasisX)]);
        // A DirectShape created without a category ends up as Generic Model.
        Assert.Equal(BuiltInCategory.OST_GenericModel, shape.Category.BuiltInCategory);

        Instance("Door", XYZ.Zero);
        Instance("Door 1", XYZ.Zero);
        // With "Door" and "Door 1" taken, the existing "Door" family is renamed to the first free
        // suffix, "Door 2", and the old and new names are returned. A name that no family uses
        // returns null.
        Assert.Equal(("Door", "Door 2"), _doc.HandleDuplicateFamilyNames("Door"));
        Assert.Single(new FilteredElementCollector(_doc).OfClass(typeof(Family)), f => f.Name == "Door 2");
        Assert.Null(_doc.HandleDuplicateFamilyNames("Window"));

        FillPatternElement.Create(_doc, new FillPattern("Hatch", false));
        var solid = FillPatternElement.Create(_doc, new FillPattern("Solid", true));
        // The solid pattern is found even though a non-solid one was created first.
        Assert.Same(solid, _doc.GetSolidFillPattern());

        // A unique temp folder keeps runs apart; the finally block deletes it even when an assert
        // fails.
        var folder = Path.Combine(Path.GetTempPath(), "fcore-spf-" + Guid.NewGuid().ToString("N"));
        try
        {
            var file = Path.Combine(folder, "Shared.txt");
            // A known previous file name lets the test check that adding shared parameters
            // restores the application setting afterwards.
            _doc.Application.SharedParametersFilename = "previous.txt";
            var parameters = new[] { new ParameterDef("Code", Guid.NewGuid()), new ParameterDef("Country", Guid.NewGuid()) };

            _doc.TryAddSharedParameters(file, parameters);

            Assert.True(File.Exists(file));
            Assert.True(_doc.ContainsParameterDefinitions(parameters));
            Assert.Equal("previous.txt", _doc.Application.SharedParametersFilename);
            // Both definitions land in the "BrivaVik" group, the GroupName that ParameterDef
            // reports.
            Assert.Equal(2, _doc.Application.CreateOrGetSharedParametersFile(file, out _).Groups["BrivaVik"].Definitions.Count());
        }
        finally
        {
            if (Directory.Exists(folder)) Directory.Delete(folder, true);
        }
    }

    /// <summary>
    /// The class serves both as the parameter definition and as its own config, which is why
    /// ToConfig returns this. Every instance is a string parameter bound per instance to Generic
    /// Model.
    /// </summary>
    private sealed class ParameterDef(string name, Guid guid) : FennoLio.Abstractions.IParameterDefinition, FennoLio.Abstractions.IDefinitionConfig
    {
        public string Name => name;
        public string Guid => guid.ToString();
        public string GroupName => "BrivaVik";
        public BindingKind BindingKind => BindingKind.Instance;
        public ForgeTypeId ParameterType => new("autodesk.spec:spec.string-2.0.0");
        public BuiltInParameterGroup ParameterGroup => BuiltInParameterGroup.INVALID;
        public bool UserModifable { get; set; } = true;
        public bool HideWhenNoValue { get; set; }
        public bool Visible { get; set; } = true;
        public IEnumerable<BuiltInCategory> Categories => [BuiltInCategory.OST_GenericModel];
        public FennoLio.Abstractions.IDefinitionConfig ToConfig() => this;
    }

    [Fact]
    public void UiDocumentsPickPlaceAndShowElements()
    {
        var ui = new UIDocument(_doc);
        var socket = Instance("Socket", XYZ.Zero);
        var tray = Tray(XYZ.Zero, XYZ.BasisX);
        // The option picks from the current document; here the results follow the document's
        // selection.
        var option = PickElementsOptionFactory.CreateCurrentDocumentOption();

        Assert.Null(ui.PickElement(e => e is CableTray, option));
        // With nothing selected, a single pick gives null and a multiple pick gives an empty list.
        Assert.Empty(ui.PickElements(null, option));
        ui.Selection.SetElementIds([socket.Id, tray.Id]);
        Assert.Same(tray, ui.PickElement(e => e is CableTray, option));
        Assert.Equal([socket, tray], ui.PickElements(null, option));
        Assert.Equal([tray], ui.GetSelectedElements(e => e is CableTray));
        // If the filter rejects every element and the last argument is false, the pick throws
        // OperationCanceledException instead of returning null.
        Assert.Throws<Autodesk.Revit.Exceptions.OperationCanceledException>(() => option.PickElement(ui, e => false, false));

        int Placed() => new FilteredElementCollector(_doc).OfClass(typeof(FamilyInstance)).Count();
        var before = Placed();
        // Placing a family symbol adds exactly one instance.
        ui.PlaceFamilyType(socket.Symbol);
        Assert.Equal(before + 1, Placed());
        // A cable tray type is not a family symbol, so placing it throws. The Try variant swallows
        // that error and places nothing.
        Assert.Throws<InvalidOperationException>(() => ui.PlaceFamilyType(tray.GetElementType()));
        ui.TryPlaceFamilyType(tray.GetElementType());
        Assert.Equal(before + 1, Placed());

        // The target of an element link in the task dialog.
        var previous = Nice3point.Revit.Toolkit.Context.UiApplication;
        try
        {
            Nice3point.Revit.Toolkit.Context.UiApplication = new UIApplication(_doc);
            UIDocumentExtension.TryShowElementInActiveView(tray.Id.IntegerValue);
            // An id with no element leaves the selection as it was, so only the tray stays
            // selected.
            UIDocumentExtension.TryShowElementInActiveView(99999);
            Assert.Equal([tray.Id], Nice3point.Revit.Toolkit.Context.ActiveUiDocument!.Selection.GetElementIds());
        }
        finally
        {
            Nice3point.Revit.Toolkit.Context.UiApplication = previous;
        }
    }

}

[Collection(HostCollection.Name)]
public class RibbonAndCommandTests
{
    /// <summary>
    /// Body lets each test decide what SafeExecute does while reading the state that Execute set
    /// up.
    /// </summary>
    private sealed class Command : FennoLio.Utils.SafeExternalCommand
    {
        public Action<Command> Body { get; set; } = _ => { };
        public override void SafeExecute() => Body(this);
    }

    [Fact]
    public void RibbonTabsPanelsButtonsLabelsAndStacks()
    {
        // A unique tab name keeps the panels from earlier runs out of this test.
        var tab = "Tab " + Guid.NewGuid();
        var ui = new UIApplication(new Autodesk.Revit.ApplicationServices.Application());
        var (panel, adWin) = ui.CreateRibbonPanelIfNotExists(tab, "Tools", getAdWinRibbonPanel: true);
        // A second call for the same tab and panel returns the existing panel instead of adding
        // one. The AdWindows panel is returned only when getAdWinRibbonPanel is set.
        Assert.Same(panel, ui.CreateRibbonPanelIfNotExists(tab, "Tools").revitPanel);
        Assert.Equal("Tools", adWin!.Source.Name);

        // With no text given, the button shows the command class name.
        Assert.Equal("Command", panel.AddRibbonButton<Command>(tabName: tab).ItemText);

        var label = panel.AddLabel("Section", hideLabelText: true);
        // The label is a disabled item. hideLabelText empties its text, and it is bound to
        // LabelCommand with AvailableAlways.
        Assert.Equal((false, "", typeof(FennoLio.Extensions.Commads.LabelCommand).FullName, typeof(FennoLio.Extensions.Availability.AvailableAlways).FullName),
            (label.Enabled, label.ItemText, label.ClassName, label.AvailabilityClassName));

        var data = new[] { "A", "B", "C" }.Select(n => (RibbonItemData)new PushButtonData(n, n, "x.dll", "X")).ToList();
        Assert.Single(panel.AddStackedItems<PushButton>(data.Take(1), tab));
        Assert.Equal(["B", "C"], panel.AddStackedItems<PushButton>(data.Skip(1), tab).Select(b => b.Name));
        // Six items in one stack throws ArgumentException, while one item and two items are both
        // accepted.
        Assert.Throws<ArgumentException>(() => panel.AddStackedItems<PushButton>(data.Concat(data), tab));
        // Five items: the button, the label, A, and the stack of B and C; the failed stack adds
        // nothing.
        Assert.Equal(5, panel.GetItems().Count);
    }

    [Fact]
    public void CommandsRunSafelyWithTheActiveDocumentAndReportFailures()
    {
        var doc = new Document();
        var data = new ExternalCommandData(new UIApplication(doc));
        var elements = new ElementSet();
        var message = "";
        var handled = new List<Exception>();
        var previous = FennoLio.Utils.SafeExternalCommand.ErrorHandler;
        // Errors are routed into a list so the test can see them; the finally block restores the
        // previous handler.
        FennoLio.Utils.SafeExternalCommand.ErrorHandler = handled.Add;
        try
        {
            // Execute fills Document, UiDocument and ActiveView from the command data before the
            // body runs.
            var ok = new Command { Body = c => Assert.Same(doc.ActiveView, c.ActiveView) };
            Assert.Equal(Result.Succeeded, ok.Execute(data, ref message, elements));
            Assert.Same(doc, ok.Document);
            Assert.Same(data.Application.ActiveUIDocument, ok.UiDocument);

            var failing = new Command { Body = _ => throw new InvalidOperationException("broken") };
            // A thrown exception becomes Result.Failed; its message goes into the message argument
            // and the exception goes to ErrorHandler.
            Assert.Equal(Result.Failed, failing.Execute(data, ref message, elements));
            Assert.Equal("broken", message);
            Assert.Equal("broken", Assert.Single(handled).Message);
            // A modeless window's action, run through an external event, fails the same way.
            new Nice3point.Revit.Toolkit.External.Handlers.ActionEventHandler().RaiseSafe(_ => throw new InvalidOperationException("pane"));
            Assert.Equal("pane", handled[^1].Message);

            // With no handler and an application that has no document, Execute still returns
            // Failed, and UiDocument stays null.
            FennoLio.Utils.SafeExternalCommand.ErrorHandler = null;
            var noDocument = new ExternalCommandData(new UIApplication(new Autodesk.Revit.ApplicationServices.Application()));
            Assert.Equal(Result.Failed, failing.Execute(noDocument, ref message, elements));
            Assert.Null(failing.UiDocument);
        }
        finally
        {
            FennoLio.Utils.SafeExternalCommand.ErrorHandler = previous;
        }
    }
}
