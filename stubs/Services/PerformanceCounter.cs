// Stand-in for System.Diagnostics.PerformanceCounter (Windows-only on net10): the CPU and free-memory counters, read from /proc.
using System.Globalization;
using System.IO;

namespace System.Diagnostics;

public sealed class PerformanceCounter
{
    readonly string category;
    readonly string counter;
    readonly string instance;
    long lastTotal = -1;
    long lastIdle;

    public PerformanceCounter(string categoryName, string counterName) : this(categoryName, counterName, "")
    {
    }

    public PerformanceCounter(string categoryName, string counterName, string instanceName)
    {
        category = categoryName;
        counter = counterName;
        instance = instanceName ?? "";
    }

    /// <summary>
    /// Only the _Total processor-time counter and the Available MBytes counter work in this stub,
    /// and any other counter throws here. The real class reads any counter installed on Windows.
    /// </summary>
    public float NextValue()
    {
        if (category == "Processor" && counter == "% Processor Time" && instance == "_Total")
        {
            return CpuPercent();
        }
        if (category == "Memory" && counter == "Available MBytes")
        {
            return AvailableMegabytes();
        }
        throw new InvalidOperationException("Counter '" + category + "\\" + counter + "' (" + instance + ") is not available.");
    }

    // Percent of non-idle CPU time since the previous call; the first call returns 0.
    float CpuPercent()
    {
        string[] f = ReadProc("/proc/stat")[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
        long total = 0;
        for (int i = 1; i < f.Length && i <= 8; i++)
        {
            total += long.Parse(f[i], CultureInfo.InvariantCulture);
        }
        long idle = long.Parse(f[4], CultureInfo.InvariantCulture) + (f.Length > 5 ? long.Parse(f[5], CultureInfo.InvariantCulture) : 0);
        float result = 0f;
        if (lastTotal >= 0 && total > lastTotal)
        {
            result = 100f * (1f - (float)(idle - lastIdle) / (total - lastTotal));
        }
        lastTotal = total;
        lastIdle = idle;
        return result;
    }

    static float AvailableMegabytes()
    {
        foreach (string line in ReadProc("/proc/meminfo"))
        {
            if (line.StartsWith("MemAvailable:", StringComparison.Ordinal))
            {
                string[] f = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                return long.Parse(f[1], CultureInfo.InvariantCulture) / 1024f;
            }
        }
        throw new InvalidOperationException("MemAvailable not found in /proc/meminfo.");
    }

    static string[] ReadProc(string path)
    {
        if (!File.Exists(path))
        {
            throw new InvalidOperationException(path + " is not available on this system.");
        }
        return File.ReadAllLines(path);
    }
}
