using System;

namespace eRecovery.Tests
{
    static class Helpers
    {
        public static string BinDir => AppDomain.CurrentDomain.BaseDirectory;
    }
}
