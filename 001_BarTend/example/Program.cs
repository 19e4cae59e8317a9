// The native host's part for 001: it creates BarTend's classes the way the host does and calls them on the input
// it is given. Each job is one method of this partial class (one file a job), picked by the first word:
//   mono BarTendExample.exe <job> [arguments...]
using System;
using System.Linq;
using System.Reflection;

static partial class Program
{
    static int Main(string[] args)
    {
        const BindingFlags jobs = BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.IgnoreCase;
        MethodInfo job = args.Length == 0 ? null : typeof(Program).GetMethod(args[0], jobs, null, new[] { typeof(string[]) }, null);
        if (job == null || job.Name == nameof(Main))
        {
            Console.Error.WriteLine("usage: BarTendExample <job> [arguments...]; jobs: " + string.Join(", ", typeof(Program).GetMethods(jobs)
                .Where(method => method.Name != nameof(Main) && method.GetParameters().Select(p => p.ParameterType).SequenceEqual(new[] { typeof(string[]) }))
                .Select(method => method.Name.ToLowerInvariant())));
            return 2;
        }
        job.Invoke(null, new object[] { args.Skip(1).ToArray() });
        return 0;
    }
}

/// <summary>Native strings as the host hands them in: each holds its own copy of the text; free it with <c>Free</c>.</summary>
public static unsafe class NativeText
{
    public static NativeStringRef From(string text)
    {
        NativeStringRef native = default;
        fixed (char* chars = text)
        {
            Module1.AssignNativeString(&native, chars);
        }
        return native;
    }

    public static void Free(ref NativeStringRef native)
    {
        fixed (NativeStringRef* pointer = &native)
        {
            Module1.aedh(pointer);
        }
    }
}
