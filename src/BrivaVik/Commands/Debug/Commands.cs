/*
 * Two debugging commands built on SafeExternalCommand, with their services resolved from
 * Infrastructure.Host. The first lets the user pick a BrivaVikItem in the current document, reads
 * its stored schema, and shows the fields in an information message, or an error if the schema
 * cannot be read. The second brings up the overwrite view.
 */
using System.Linq;
using Autodesk.Revit.Attributes;
using FennoLio.Core.Common.Abstractions;
using FennoLio.Extensions;
using FennoLio.Utils;
using FennoLio.Utils.Selection;
using BrivaVik.Common.Abstractions;
using BrivaVik.Views.Overwrite;
using Nice3point.Revit.Extensions;
using Nice3point.Revit.Toolkit;

namespace BrivaVik.Commands.Debug;
[Transaction(TransactionMode.Manual)]
public class GetElementSchemaData: SafeExternalCommand
{
    public override void SafeExecute()
    {
        var messageService = Infrastructure.Host.GetService<ITaskMessageService>();
        var validationService = Infrastructure.Host.GetService<IValidationService>();
        // Only elements that pass IsBrivaVikItem can be picked. A null result ends the command
        // without any message.
        var element = UiDocument.PickElement(validationService.IsBrivaVikItem, PickElementsOptionFactory.CreateCurrentDocumentOption());
        if (element == null) return;
        var schemaData = validationService.TryGetBrivaVikItemSchema(element);
        // An element can pass the IsBrivaVikItem check during picking and still yield no schema
        // here; that case is reported as an error.
        if (schemaData == null)
        {
            messageService.Error("Failed to get BrivaVikItem schema from the selected element.");
            return;
        }

        // Fields are separated by blank lines, and each filter appears as "PropertyName : Value".
        // An empty Filters list leaves the "Filters: " label with nothing after it.
        var message = $"Item Code: {schemaData.ItemCode}\n\n" +
                      $"Category: {schemaData.Category}\n\n" +
                      $"Revit Family Name: {schemaData.RevitFamilyName}\n\n" +
                      $"App Version: {schemaData.AppVersion}\n\n" +
                      $"Filters: {string.Join("\n\n", schemaData.Filters.Select(f => $"{f.PropertyName} : {f.Value}"))}";
        
        messageService.Information(message);
    }
}

[Transaction(TransactionMode.Manual)]
public class OvewriteTestCommand : SafeExternalCommand
{
    public override void SafeExecute()
    {
        var overwriteView = Infrastructure.Host.GetService<OverwriteView>(); 
        // If Focus returns true, the open window is reused. Only on false is it shown, given
        // Revit's main window handle.
        if (!overwriteView.Focus()) overwriteView.Show(Context.UiApplication.MainWindowHandle);
    }
}
