/*
 * Opens the user-guide PDF, found under Resources\Help next to the running assembly, with the
 * shell's default handler. When the file is missing it shows an error giving the expected path.
 */
using Autodesk.Revit.Attributes;
using FennoLio.Core.Common.Abstractions;
using FennoLio.Utils;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using BrivaVik.Infrastructure;

namespace BrivaVik.Commands;

[Transaction(TransactionMode.Manual)]
public class HelpCommand : SafeExternalCommand
{
    public override void SafeExecute()
    {
        // The path is built from the assembly's own folder, not the working directory, so it is
        // the same wherever Revit was started.
        var pdfPath = Path.Combine(
            Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)!, "Resources", "Help",
            Application.HelpPdfName);

        if (!File.Exists(pdfPath))
        {
            var taskMessageService = Host.GetService<ITaskMessageService>();
            taskMessageService.SetTitle(Application.Title + " - Help File Not Found");
            taskMessageService.Error($"User guide not found at:\n{pdfPath}");
            return;
        }

        // UseShellExecute = true lets the OS open the PDF with its associated program; without it
        // Process.Start would try to run the file as an executable.
        Process.Start(new ProcessStartInfo
        {
            FileName = pdfPath,
            UseShellExecute = true
        });
    }
}
