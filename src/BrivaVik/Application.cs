using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using Autodesk.Revit.UI;
using BrivaVik.Commands;
using BrivaVik.Commands.Availability;
using BrivaVik.Commands.Debug;
using BrivaVik.Commands.Plates;
using BrivaVik.Common.Models;
using BrivaVik.Infrastructure;
using BrivaVik.Views;
using FennoLio.Core.Common.Abstractions;
using FennoLio.Core.User;
using FennoLio.Extensions;
using FennoLio.UI.Styles;
using FennoLio.UI.Utils;
using FennoLio.Updates;
using FennoLio.Utils;
using Nice3point.Revit.Toolkit;

/// <summary>
/// The add-in's start class, created by Revit from BrivaVik.addin. It also holds the add-in's
/// names and fixed identifiers.
/// </summary>
public class Application : IExternalApplication
{
    /// <summary>
    /// File-name safe: it names the AppData and temp folders.
    /// </summary>
    public const string Name = "BrivaVik";
    public const string Title = "BrivaVik";
    public const string HelpEmail = "brivavik.support@braroren.example";
    /// <summary>
    /// The user guide, shipped in Resources/Help beside the add-in assembly.
    /// </summary>
    public const string HelpPdfName = "BrivaVik User Guide.pdf";

    /// <summary>
    /// These GUIDs must stay fixed: the pane is found again by its id, data stored on elements is
    /// read back by the schema GUID, and the families carry the shared parameters' GUIDs.
    /// </summary>
    public const string BrivaVikDockablePanelGuid = "a588348c-3b45-4d61-a468-9b8f578413ed";
    public const string BrivaVikItemSchemaGuid = "c1378c9b-cb46-4170-be49-9fdd1fa237d2";
    public const string ShortCodeParamGuid = "d93f99c3-eea9-410b-9d11-99a2c311c717";
    public const string CountryParamGuid = "14edc54e-9f6c-4834-9fdc-bad46f7a0c67";

    /// <summary>
    /// The running add-in's version as Major.Minor.Patch, from the assembly's informational
    /// version ("0.0.0" when it has none).
    /// </summary>
    public static string Version { get; } = Host.GetSemVerCore(Assembly.GetExecutingAssembly()
        .GetCustomAttribute<AssemblyInformationalVersionAttribute>()?.InformationalVersion);

    private const string ConfiguratorPanelName = "Configurator";
    private const string GeneralPanelName = "General";
    private const string DebugPanelName = "Debug";

    public Result OnStartup(UIControlledApplication application)
    {
        Host.Start();
        // A failing command shows its exception in the error window.
        SafeExternalCommand.ErrorHandler = ShowError;
        ThemeResources.Current = Enum.Parse<Theme>(Host.GetService<IUserService<UserPreferences>>()
            .TryGetPreference<string>(nameof(UserPreferences.Theme)) ?? nameof(Theme.Light));

        foreach (var button in CreateRibbon(Context.UiApplication))
        {
            button.SetMockImages();
        }

        // Revit accepts dockable panes only during startup.
        application.RegisterDockablePane(new DockablePaneId(new Guid(BrivaVikDockablePanelGuid)), Title,
            Host.GetService<BrivaVikDockablePanel>());

        var updateService = Host.GetService<IUpdateService>();
        updateService.CheckForUpdate(Version);
        updateService.CheckIsFirstRunAfterUpdate(Version);

        return Result.Succeeded;
    }

    public Result OnShutdown(UIControlledApplication application)
    {
        Host.Stop();
        return Result.Succeeded;
    }

    /// <summary>
    /// Builds the BrivaVik tab with its panels and a button for every command, each enabled by its
    /// availability class. Returns the buttons, which still need their images.
    /// </summary>
    public static IList<PushButton> CreateRibbon(UIApplication uiApplication)
    {
        var (configuratorPanel, _) = uiApplication.CreateRibbonPanelIfNotExists(Title, ConfiguratorPanelName);
        var (generalPanel, _) = uiApplication.CreateRibbonPanelIfNotExists(Title, GeneralPanelName);
        var (debugPanel, _) = uiApplication.CreateRibbonPanelIfNotExists(Title, DebugPanelName);

        return new List<PushButton>
        {
            configuratorPanel.AddRibbonButton<ShowHidePlatesConfiguratorCommand, AvailableOnAnyDocument>("Configurator", tabName: Title),
            generalPanel.AddRibbonButton<SettingsCommand, AvailableAlways>("Settings", tabName: Title),
            generalPanel.AddRibbonButton<HelpCommand, AvailableAlways>("Help", tabName: Title),
            debugPanel.AddRibbonButton<GetElementSchemaData, AvailableOnProject>("Element Schema", tabName: Title),
            debugPanel.AddRibbonButton<OvewriteTestCommand, AvailableOnProject>("Overwrite", tabName: Title),
            debugPanel.AddRibbonButton<DebugCommand, AvailableOnProject>("Debug", tabName: Title)
        };
    }

    /// <summary>
    /// Shows the exception in the error window that Host registers, modal over Revit.
    /// </summary>
    private static void ShowError(Exception exception)
    {
        var errorView = Host.GetService<IErrorView>();
        errorView.Exception = exception;
        WindowController.ShowDialog((Window)errorView, Context.UiApplication.MainWindowHandle);
    }
}
