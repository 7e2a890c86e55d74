// Stand-in for the Unity engine API (UnityEngine.Profiling): memory figures from the .NET GC.
using System;

namespace UnityEngine.Profiling;

public static class Profiler
{
    public static long GetTotalAllocatedMemoryLong() => GC.GetTotalMemory(false);

    public static long GetTotalReservedMemoryLong() => Math.Max(GC.GetGCMemoryInfo().HeapSizeBytes, GetTotalAllocatedMemoryLong());

    public static long GetTotalUnusedReservedMemoryLong() => Math.Max(0L, GetTotalReservedMemoryLong() - GetTotalAllocatedMemoryLong());
}
