using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace FennoLio.Views;

/// <summary>
/// Remembers the messages the user chose not to see again, one hash of the message text per
/// line of a file. A changed text is a new message and shows again.
/// </summary>
public class HiddenMessageStore
{
    private readonly string _filePath;

    public HiddenMessageStore(string filePath)
    {
        _filePath = filePath;
    }

    /// <summary>
    /// %AppData%\FennoLio\HiddenMessages.txt.
    /// </summary>
    public static HiddenMessageStore Default { get; } = new(Path.Combine(
        Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "FennoLio", "HiddenMessages.txt"));

    public bool IsHidden(string message)
    {
        return File.Exists(_filePath) && File.ReadLines(_filePath).Contains(GetKey(message));
    }

    public void Hide(string message)
    {
        if (IsHidden(message))
        {
            return;
        }

        Directory.CreateDirectory(Path.GetDirectoryName(_filePath)!);
        File.AppendAllLines(_filePath, [GetKey(message)]);
    }

    private static string GetKey(string message)
    {
        return Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(message ?? string.Empty)));
    }
}
