/*
 * The caller sets UpdateFile, TempDirPath, AppName and InstallOverrideAction before the window
 * loads, because Window_Loaded reads them at once. The download handler stores the installer path
 * in _installerPath, and the install handler reads it later. The dialog moves from Download to
 * Install only after a download succeeds.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Windows;
using FennoLio.UI.Styles;

namespace FennoLio.Updates.Views;

/// <summary>
/// Offers an update: shows its localised title and message, downloads the installer from the
/// update's Link into TempDirPath, raises InstallerDownloaded with its path, and installs it on
/// request, through InstallOverrideAction when that is set. Later closes the dialog.
/// </summary>
public partial class UpdateDialog : Window
{
    /// <summary>
    /// Set only after a successful download, and InstallButton becomes visible only then, so
    /// InstallButton_Click always finds a path here.
    /// </summary>
    private string? _installerPath;

    public UpdateDialog()
    {
        InitializeComponent();
        // The brushes come from ThemeResources.Current at construction, so changing Current later
        // does not recolour a dialog that is already open.
        ThemeResources.Apply(Resources);
    }

    public event Action<string>? InstallerDownloaded;

    public UpdateFileContent UpdateFile { get; set; }

    public string TempDirPath { get; set; }

    public string AppName { get; set; }

    public Action<string>? InstallOverrideAction { get; set; }

    private void Window_Loaded(object sender, RoutedEventArgs e)
    {
        Title = AppName;
        TitleText.Text = UpdateInstaller.GetText(UpdateFile.UpdateTitlesMultiLanguage, UpdateFile.Title);
        VersionText.Text = UpdateFile.Version;
        MessageText.Text = UpdateInstaller.GetText(UpdateFile.MessagesUpdateInitMultiLanguage, UpdateFile.MessageInit);
        // An empty or blank Link or TempDirPath leaves the download unavailable, so the user can
        // only choose Later.
        DownloadButton.IsEnabled = !string.IsNullOrWhiteSpace(UpdateFile.Link) && !string.IsNullOrWhiteSpace(TempDirPath);
    }

    private async void DownloadButton_Click(object sender, RoutedEventArgs e)
    {
        // Both buttons stay disabled while the download is awaited, so a second click cannot start
        // another download or close the dialog midway.
        DownloadButton.IsEnabled = false;
        LaterButton.IsEnabled = false;
        StatusText.Visibility = Visibility.Collapsed;
        try
        {
            _installerPath = await UpdateInstaller.DownloadAsync(UpdateFile.Link!, TempDirPath);
            InstallerDownloaded?.Invoke(_installerPath);

            MessageText.Text = UpdateInstaller.GetText(UpdateFile.MessagesUpdateDownloadMultiLanguage, UpdateFile.MessageDownloaded);
            DownloadButton.Visibility = Visibility.Collapsed;
            InstallButton.Visibility = Visibility.Visible;
            InstallButton.IsDefault = true;
        }
        catch (Exception ex) when (ex is HttpRequestException or IOException or UnauthorizedAccessException)
        {
            // Only HTTP, IO and access failures are reported here, and Download is re-enabled so
            // the user can retry.
            StatusText.Text = "The download failed: " + ex.Message;
            StatusText.Visibility = Visibility.Visible;
            DownloadButton.IsEnabled = true;
        }
        finally
        {
            // This runs after both success and failure, so Later is always usable again.
            LaterButton.IsEnabled = true;
        }
    }

    private void InstallButton_Click(object sender, RoutedEventArgs e)
    {
        UpdateInstaller.Install(_installerPath!, InstallOverrideAction);
        Close();
    }

    private void LaterButton_Click(object sender, RoutedEventArgs e)
    {
        Close();
    }
}
