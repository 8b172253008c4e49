/*
 * Lets a view carry an Exception through a settable property.
 */
using System;

namespace FennoLio.Core.Common.Abstractions;

public interface IErrorView
{
    Exception Exception { get; set; }
}
