using System;
using System.Windows;
using FennoLio.Core.Common.Abstractions;
using FennoLio.UI.Styles;

namespace FennoLio.Views;

/// <summary>
/// Shows an exception: its message on top, and its type, message and stack trace (with inner
/// exceptions) below, which the user can copy.
/// </summary>
public partial class ErrorView : Window, IErrorView
{
    private Exception _exception;

    public ErrorView()
    {
        InitializeComponent();
        ThemeResources.Apply(Resources);
    }

    public Exception Exception
    {
        get => _exception;
        set
        {
            _exception = value;
            MessageText.Text = value?.Message ?? string.Empty;
            DetailsText.Text = value?.ToString() ?? string.Empty;
        }
    }

    private void CloseButton_Click(object sender, RoutedEventArgs e)
    {
        Close();
    }
}
