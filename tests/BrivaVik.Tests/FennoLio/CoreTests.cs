/*
 * Exercises the shared core helpers without any catalogue. These are country lookups, Result
 * values, configuration validation by country, enum descriptions, string, queue and collection
 * extensions, assembly version formatting, and writing a stream to a file and checking whether it
 * is locked. Each assertion calls one helper directly, and the file created from the stream is
 * removed in a finally block.
 */
using System.Reflection;
using FennoLio.Core.Common;
using FennoLio.Core.Common.Models;
using FennoLio.Core.Common.ValueObjects;
using FennoLio.Core.Configurators.Common.Models;
using FennoLio.Core.Extensions;

namespace BrivaVik.Tests.FennoLioTests;

public class CoreTests
{
    [Fact]
    public void CountriesResultsAndConfigurationValidation()
    {
        // Lookups ignore case and accept a code or a name.
        Assert.Same(Countries.Germany, Countries.GetByNameOrCode("de"));
        Assert.Same(Countries.CzechRepublic, Countries.GetByName("czech republic"));
        Assert.Null(Countries.TryGetByCode("GB"));
        Assert.True(Countries.Equals("AT", "Austria"));
        // The configuration with the unknown country "XX" is dropped, leaving only Austria.
        Assert.Equal(new[] { Countries.Austria }, Countries.Get(new[] { new TrayConfig { Country = "AT" }, new TrayConfig { Country = "XX" } }));

        var success = Result<int>.Success(5);
        // A failure still carries a value as well as its error.
        var failure = Result<string>.Failure("partial", "broken");
        Assert.Equal((5, true, (string)null), (success.Value, success.IsSuccess, success.Error));
        Assert.Equal(("partial", false, "broken"), (failure.Value, failure.IsSuccess, failure.Error));
        Assert.Empty(success.Warnings);

        // Validation accepts a lower-case known code and rejects an unknown or null country.
        Assert.True(new ConfiguratorConfigurationBase { Country = "at" }.Validate());
        Assert.False(new ConfiguratorConfigurationBase { Country = "GB" }.Validate());
        Assert.False(new ConfiguratorConfigurationBase { Country = null }.Validate());
    }

    [Fact]
    public void SystemTypeExtensions()
    {
        Assert.Equal("_small.png", RevitImageSize.Small.GetDescription());
        Assert.StartsWith("Due to a Revit limitation", Warning.SmallSection.GetDescription());
        // The whole run of space, tab and space becomes one "_".
        Assert.Equal("a_b", "a \t b".ReplaceWhitespace("_"));
        // The digit run "2" is left-padded to ten digits.
        Assert.Equal("a0000000002", "a2".PadNumbers());
        Assert.Equal(new[] { 1, 3, 4 }, new Queue<int>([1, 2, 3]).Remove(2, (a, b) => a == b).EnqueueRange([4]));
        // An empty array, an empty ArrayList and an empty string throw ArgumentNullException, not
        // ArgumentException, and each names "items".
        Assert.All(new Action[] { () => Array.Empty<int>().ThrowIfEmpty("items"), () => new System.Collections.ArrayList().ThrowIfEmpty("items"),
                () => Array.Empty<int>().ThrowIfNullOrEmpty("items"), () => new System.Collections.ArrayList().ThrowIfNullOrEmpty("items"), () => "".ThrowIfNullOrEmpty("items") },
            guard => Assert.Equal("items", Assert.Throws<ArgumentNullException>(guard).ParamName));

        var version = typeof(CoreTests).Assembly.GetName().Version!;
        // Without the revision flag only Major.Minor.Build is returned; with it the full four-part
        // version is returned.
        Assert.Equal($"{version.Major}.{version.Minor}.{version.Build}", typeof(CoreTests).Assembly.GetVersion(false));
        Assert.Equal(version.ToString(), typeof(CoreTests).Assembly.GetVersion(true));

        var path = new MemoryStream("data"u8.ToArray()).GetFilePath("fcore-" + Guid.NewGuid() + ".txt");
        try
        {
            Assert.Equal("data", File.ReadAllText(path));
            // While this handle is open with FileShare.Read, IsFileLocked reports true. Once it
            // closes, the same check reports false.
            using (File.Open(path, FileMode.Open, FileAccess.Read, FileShare.Read))
                Assert.True(new FileInfo(path).IsFileLocked());
            Assert.False(new FileInfo(path).IsFileLocked());
        }
        finally
        {
            File.Delete(path);
        }
    }
}
