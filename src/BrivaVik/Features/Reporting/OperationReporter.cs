/*
 * Collects operation errors during a run and, on Flush, shows them all in one error window owned
 * by the Revit main window. The list lives until Reset is called.
 */
using System.Windows;
using FennoLio.UI.Utils;
using BrivaVik.Views;
using Nice3point.Revit.Toolkit;

namespace BrivaVik.Features.Reporting;

    public sealed class OperationReporter : IOperationReporter
    {
        private readonly List<OperationError> _errors = new();

        public OperationReporter()
        {
        }

        public bool HasErrors => _errors.Count > 0;

        public void Add(OperationError error)
        {
            _errors.Add(error);
        }

        public void Reset()
        {
            _errors.Clear();
        }

        public void Flush()
        {
            if (!HasErrors)
                return;
            // Flush does not clear the list, so a later Flush without Reset shows the same errors
            // again.
            var errorView = new OperationErrorView(_errors.AsReadOnly(), OperationMessages.All);
            WindowController.Show(errorView, Context.UiApplication.MainWindowHandle);
            errorView.Activate();
        }
    }
