/*
 * Keeps the user's selected Country as a settable value.
 */
using FennoLio.Core.Common.Models;

namespace FennoLio.Core.Common.Abstractions;

public interface IUserSettings
{
    Country SelectedCountry { get; set; }
}
