/*
 * Treats a process as running when GetProcessById finds its Id; a null process or a failed lookup
 * gives false.
 */
using System;
using System.Diagnostics;

namespace FennoLio.Core.Extensions
{
    public static class ProcessExtensions
    {
        public static bool IsRunning(this Process process)
        {
            if (process is null)
                return false;

            try
            {
                Process.GetProcessById(process.Id);
            }
            catch (ArgumentException)
            {
                return false;
            }

            return true;
        }
    }
}
