// Stand-in for the Windows firewall, used by CysabexTools.FireWallSetException. There is no Windows
// firewall here: an application exception is only recorded in memory (name -> program path), and no
// port or rule of the machine is changed.
using System;
using System.Collections.Generic;

namespace Stubs
{
    internal static class WindowsFirewall
    {
        private static readonly Dictionary<string, string> _Exceptions = new Dictionary<string, string>();

        internal static void AddApplicationException(string exePath, string name)
        {
            lock (_Exceptions)
            {
                _Exceptions[name] = exePath;
            }
        }
    }
}
