/*
 * Runs three commands through Execute with an ExternalCommandData built around a UIApplication, so
 * a thrown exception ends up in SafeExternalCommand.ErrorHandler and user messages end up in a
 * recording service. The constructor points the handler at the _error field and registers that
 * recording service in the test host. The handler is static, so Dispose sets it back to null after
 * each test. The help test checks two things: that the shipped guide is found, and that a missing
 * guide is reported. The pane test checks the toggle. The debug test checks that type duplication
 * happens once.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using BrivaVik.Commands;
using BrivaVik.Commands.Debug;
using BrivaVik.Commands.Plates;
using BrivaVik.Tests.FennoLioTests;
using FennoLio.Core.Common.Abstractions;
using FennoLio.Utils;
using Microsoft.Extensions.DependencyInjection;
using Nice3point.Revit.Toolkit;
using RevitSession = Autodesk.Revit.ApplicationServices.Application;

namespace BrivaVik.Tests.Addin;

/// <summary>
/// Runs the commands as Revit does: Execute with the running application, which hands SafeExecute's
/// exceptions to SafeExternalCommand.ErrorHandler.
/// </summary>
[Collection(HostCollection.Name)]
public class CommandTests : IDisposable
{
    private readonly RecordingMessages _messages = new();
    /// <summary>
    /// The last exception the error handler received; it stays null when no command has failed.
    /// </summary>
    private Exception? _error;

    public CommandTests()
    {
        TestHost.Use(s => s.AddSingleton<ITaskMessageService>(_messages));
        SafeExternalCommand.ErrorHandler = e => _error = e;
    }

    public void Dispose()
    {
        SafeExternalCommand.ErrorHandler = null;
    }

    private static Result Run(IExternalCommand command, UIApplication uiApplication)
    {
        // Execute requires this ref argument; no test reads it afterwards.
        var message = string.Empty;
        return command.Execute(new ExternalCommandData(uiApplication), ref message, new ElementSet());
    }

    [Fact]
    public void HelpOpensTheShippedGuideAndReportsAMissingOne()
    {
        // A session with no open document, so ActiveUIDocument is null.
        var uiApplication = new UIApplication(new RevitSession());
        var pdfPath = Path.Combine(Path.GetDirectoryName(typeof(Application).Assembly.Location)!, "Resources", "Help", Application.HelpPdfName);
        Assert.True(File.Exists(pdfPath));

        var result = Run(new HelpCommand(), uiApplication);
        // Only the viewer's start can fail here, as no PDF viewer is installed; the guide was found.
        Assert.True(result == Result.Succeeded || _error is System.ComponentModel.Win32Exception, _error?.ToString());
        Assert.Empty(_messages.Log);

        // Moving the guide aside makes the command take its not-found path. The finally block puts
        // the file back even when an assertion fails, so later runs still find it.
        File.Move(pdfPath, pdfPath + ".moved");
        try
        {
            // A missing guide is only reported to the user; the command still returns Succeeded.
            Assert.Equal(Result.Succeeded, Run(new HelpCommand(), uiApplication));
        }
        finally
        {
            File.Move(pdfPath + ".moved", pdfPath);
        }

        // Only the second run logged anything, because the log was asserted empty after the first
        // run.
        Assert.Equal(new[] { "Title:BrivaVik - Help File Not Found", $"Error:User guide not found at:\n{pdfPath}" }, _messages.Log);
    }

    [Fact]
    public void ShowHideTogglesThePaneRegisteredUnderThePanelGuid()
    {
        // A fresh UIControlledApplication is needed because registering the same pane id twice
        // throws ArgumentException.
        var application = new UIControlledApplication();
        var paneId = new DockablePaneId(new Guid(Application.BrivaVikDockablePanelGuid));
        application.RegisterDockablePane(paneId, Application.Title, new Provider());
        Context.UiControlledApplication = application;
        var pane = application.GetDockablePane(paneId);

        // A pane starts out shown, so the first run hides it and the second run shows it again.
        Assert.Equal(Result.Succeeded, Run(new ShowHidePlatesConfiguratorCommand(), new UIApplication(new RevitSession())));
        Assert.False(pane.IsShown());
        Assert.Equal(Result.Succeeded, Run(new ShowHidePlatesConfiguratorCommand(), new UIApplication(new RevitSession())));
        Assert.True(pane.IsShown());
    }

    [Fact]
    public void DebugCommandDuplicatesTheSelectedTypeUnderALowerCaseNameOnce()
    {
        var document = new Document();
        var symbol = new FamilySymbol(new Family(document, "BV_SocketOutlet"), "Socket Outlet");
        // The document holds one instance of the "Socket Outlet" type, and the selection is set to
        // that instance.
        var instance = document.Create.NewFamilyInstance(XYZ.Zero, symbol, Level.Create(document, 0), Autodesk.Revit.DB.Structure.StructuralType.NonStructural);
        var uiApplication = new UIApplication(document);
        uiApplication.ActiveUIDocument.Selection.SetElementIds([instance.Id]);

        Assert.Equal(Result.Succeeded, Run(new DebugCommand(), uiApplication));
        // The name is taken the second time; the failure is swallowed and the command still succeeds.
        Assert.Equal(Result.Succeeded, Run(new DebugCommand(), uiApplication));

        var names = new FilteredElementCollector(document).OfClass(typeof(FamilySymbol)).Cast<FamilySymbol>().Select(s => s.Name);
        // Ordinal sorting puts "Socket Outlet" ('S' is 83) before "socket outlet" ('s' is 115), so
        // exactly two types exist.
        Assert.Equal(new[] { "Socket Outlet", "socket outlet" }, names.OrderBy(n => n, StringComparer.Ordinal));
    }

    /// <summary>
    /// This provider sets nothing up; registration only needs some provider to call.
    /// </summary>
    private sealed class Provider : IDockablePaneProvider
    {
        public void SetupDockablePane(DockablePaneProviderData data)
        {
        }
    }
}
