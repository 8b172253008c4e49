/*
 * Describes how one kind of operation error is shown: a heading, a footer, a shell color and a
 * function that turns each error into its text line.
 */
using FennoLio.Views.Shell;

namespace BrivaVik.Features.Reporting;

        public sealed class ErrorCodeDescriptor
        {
            public string Heading { get; }
            public string Footer { get; }
            public ShellColor Color { get; }

            /// <summary>
            /// Called once per error, so one descriptor can render many errors of the same code.
            /// </summary>
            public Func<OperationError, string> FormatLine { get; }

            public ErrorCodeDescriptor(
                string heading,
                string footer,
                ShellColor color,
                Func<OperationError, string> formatLine)
            {
                Heading = heading;
                Footer = footer;
                Color = color;
                FormatLine = formatLine;
            }
        }
