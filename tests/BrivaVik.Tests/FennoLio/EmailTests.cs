/*
 * Checks that EmailService.Post builds an escaped mailto URI and hands it to the system's mail
 * handler, and shows a help message when no handler exists. On Linux the test puts a fake xdg-open
 * at the front of PATH that writes the URI it receives to a file. It then removes the fake handler
 * and leaves PATH pointing at an empty folder. PATH is restored and the folder deleted in finally,
 * before the input checks run.
 */
using FennoLio.Core.Email;

namespace BrivaVik.Tests.FennoLioTests;

/// <summary>Changes the process-wide PATH, so it runs apart from other tests that start processes.</summary>
[Collection(HostCollection.Name)]
public class EmailTests
{
    [Fact]
    public void PostHandsTheMailtoUriToTheSystemsMailHandlerOrShowsHelp()
    {
        var messages = new RecordingMessages();
        var email = new EmailService(messages, new EmailServiceConfiguration("App", "help@example.com"))
        {
            Recipients = ["a@example.com", "b@example.com"],
            CcRecipients = ["c@example.com"],
            Subject = "Hi there & more",
            Body = "Line?"
        };
        var bin = Path.Combine(Path.GetTempPath(), "fcore-opener-" + Guid.NewGuid().ToString("N"));
        var received = Path.Combine(bin, "received.txt");
        Directory.CreateDirectory(bin);
        // On Linux, shell execute hands the URI to xdg-open found on PATH; this one records it.
        File.WriteAllText(Path.Combine(bin, "xdg-open"), $"#!/bin/sh\necho \"$1\" > \"{received}\"\nsleep 2\n");
        // Without the execute bit the shell could not run the script.
        File.SetUnixFileMode(Path.Combine(bin, "xdg-open"), UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
        var path = Environment.GetEnvironmentVariable("PATH");
        try
        {
            Environment.SetEnvironmentVariable("PATH", bin + Path.PathSeparator + path);
            email.Post();
            // The handler runs as a separate process, so the test polls for up to 50 × 100 ms = 5
            // s for its output.
            for (var i = 0; i < 50 && !File.Exists(received); i++) Thread.Sleep(100);
            Assert.Empty(messages.Log);
            // Recipients are joined with commas, and the subject and body are percent-encoded
            // (space → %20, & → %26, ? → %3F).
            Assert.Equal("mailto:a@example.com,b@example.com?cc=c@example.com&subject=Hi%20there%20%26%20more&body=Line%3F",
                File.ReadAllText(received).Trim());

            // With no mail handler to be found, the help message is shown.
            File.Delete(Path.Combine(bin, "xdg-open"));
            // PATH now holds only the emptied folder, so no handler can be found.
            Environment.SetEnvironmentVariable("PATH", bin);
            email.Subject = "Again";
            email.Post();
            Assert.Contains("help@example.com", Assert.Single(messages.Log));
        }
        finally
        {
            Environment.SetEnvironmentVariable("PATH", path);
            Directory.Delete(bin, true);
        }

        // With no recipients, and again with a blank subject, Post throws ArgumentException.
        email.Recipients.Clear();
        Assert.Throws<ArgumentException>(() => email.Post());
        email.Recipients.Add("a@example.com");
        email.Subject = " ";
        Assert.Throws<ArgumentException>(() => email.Post());
    }
}
