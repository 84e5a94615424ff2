using System;
using System.IO;
using System.Runtime.CompilerServices;
using Xunit;

// The engine stand-in keeps its state in statics: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class TestSetup
{
    // The game's saves go to a fresh folder of this run, not to the user's own.
    [ModuleInitializer]
    internal static void UseTemporaryDataFolder()
    {
        string dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "jinx-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", dir);
    }
}
