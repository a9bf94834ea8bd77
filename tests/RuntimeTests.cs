using System;
using System.Collections.Generic;
using Xunit;

public unsafe class RuntimeTests
{
    [Fact]
    public void UnicodeToAnsiHoldsTheStringsBytes()
    {
        using (UnicodeToAnsi ansi = new UnicodeToAnsi("/hd28/savedata.bin"))
        {
            Assert.Equal("/hd28/savedata.bin", new string(ansi.op_Implicit()));
            // The using disposes again, so this checks that a second Dispose is tolerated.
            ansi.Dispose();
        }
    }

    /// <summary>Collects, across domains, the order the unload handlers ran in.</summary>
    public class Log : MarshalByRefObject
    {
        public readonly List<string> Entries = new List<string>();
        public void Add(string entry) => Entries.Add(entry);
    }

    static void RegisterHandlers()
    {
        Log log = (Log)AppDomain.CurrentDomain.GetData("log");
        CrtImplementationDetails.ModuleUninitializer._ModuleUninitializer.AddHandler((s, e) => log.Add("first"));
        CrtImplementationDetails.ModuleUninitializer._ModuleUninitializer.AddHandler((s, e) => log.Add("second"));
    }

    [Fact]
    public void ModuleUninitializerRunsItsHandlersLatestFirstAtUnload()
    {
        Log log = new Log();
        AppDomain domain = AppDomain.CreateDomain("module", null, AppDomain.CurrentDomain.SetupInformation);
        domain.SetData("log", log);
        domain.DoCallBack(RegisterHandlers);
        // Registering runs nothing; the handlers run only when the domain unloads.
        Assert.Empty(log.Entries);
        AppDomain.Unload(domain);
        Assert.Equal(new[] { "second", "first" }, log.Entries);
    }

    [Fact]
    public void ExceptionPtrIsCopiedAndReleased()
    {
        // Two longs give the holder's 16 bytes.
        long* source = stackalloc long[2];
        long* target = stackalloc long[2];
        source[0] = 0x1122334455667788;
        source[1] = 42;
        std.exception_ptr.CopyFrom((std.exception_ptr*)target, (std.exception_ptr*)source);
        Assert.Equal(0x1122334455667788, target[0]);
        Assert.Equal(42, target[1]);
        std.exception_ptr.Release((std.exception_ptr*)target);
        // Zero only when both halves were cleared.
        Assert.Equal(0, target[0] | target[1]);
    }
}
