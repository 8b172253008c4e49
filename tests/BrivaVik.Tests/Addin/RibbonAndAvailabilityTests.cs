/*
 * Checks the ribbon the add-in builds at startup and the availability classes its buttons name.
 * CreateRibbon writes tabs and panels into the process-wide ComponentManager.Ribbon, and the test
 * reads them back from there. The theory creates each availability class by name and asks it about
 * three sessions. The first has no document, the second a project document and the third a family
 * document.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Windows;
using RevitSession = Autodesk.Revit.ApplicationServices.Application;

namespace BrivaVik.Tests.Addin;

[Collection(HostCollection.Name)]
public class RibbonAndAvailabilityTests
{
    [Fact]
    public void StartupRibbonHasAButtonForEveryCommandWithItsAvailabilityClass()
    {
        var buttons = Application.CreateRibbon(new UIApplication(new RevitSession()));

        // Single fails if the tab is missing or appears more than once.
        var tab = ComponentManager.Ribbon.Tabs.Single(t => t.Name == Application.Title);
        // Panels are listed in the order they were created.
        Assert.Equal(new[] { "Configurator", "General", "Debug" }, tab.Panels.Select(p => p.Source.Name));

        var assembly = typeof(Application).Assembly;
        // Each button points at the add-in assembly's file, which Revit loads its command from.
        Assert.All(buttons, b => Assert.Equal(assembly.Location, b.AssemblyName));

        // Every command but the empty FakeLabelCommand and FunctionCommand has a button.
        const string availability = "BrivaVik.Commands.Availability.";
        // The tuples are compared in button order, so a reordered ribbon also fails this check.
        Assert.Equal(
            new[]
            {
                ("BrivaVik.Commands.Plates.ShowHidePlatesConfiguratorCommand", availability + "AvailableOnAnyDocument"),
                ("BrivaVik.Commands.SettingsCommand", availability + "AvailableAlways"),
                ("BrivaVik.Commands.HelpCommand", availability + "AvailableAlways"),
                ("BrivaVik.Commands.Debug.GetElementSchemaData", availability + "AvailableOnProject"),
                ("BrivaVik.Commands.Debug.OvewriteTestCommand", availability + "AvailableOnProject"),
                ("BrivaVik.Commands.Debug.DebugCommand", availability + "AvailableOnProject")
            },
            buttons.Select(b => (b.ClassName, b.AvailabilityClassName)));
        // Revit creates the command and the availability class from these names.
        Assert.All(buttons, b => Assert.NotNull(assembly.GetType(b.ClassName)));
        Assert.All(buttons, b => Assert.NotNull(assembly.GetType(b.AvailabilityClassName)));
    }

    /// <summary>
    /// Each row gives the expected answer for no document, a project and a family. For example,
    /// AvailableOnProject gives false, true and false.
    /// </summary>
    [Theory]
    [InlineData("AvailableAlways", true, true, true)]
    [InlineData("AvailableOnAnyDocument", false, true, true)]
    [InlineData("AvailableOnProject", false, true, false)]
    [InlineData("AvailableOnFamily", false, false, true)]
    public void AvailabilityFollowsTheActiveDocument(string className, bool noDocument, bool project, bool family)
    {
        // Created by name, as Revit does from the button's AvailabilityClassName.
        var type = typeof(Application).Assembly.GetType("BrivaVik.Commands.Availability." + className)!;
        // Activator needs a public parameterless constructor, just as Revit does when it creates
        // the class.
        var availability = (IExternalCommandAvailability)Activator.CreateInstance(type)!;

        Assert.Equal(noDocument, availability.IsCommandAvailable(new UIApplication(new RevitSession()), new CategorySet()));
        Assert.Equal(project, availability.IsCommandAvailable(new UIApplication(new Document()), new CategorySet()));
        Assert.Equal(family, availability.IsCommandAvailable(new UIApplication(new Document(isFamilyDocument: true)), new CategorySet()));
    }
}
