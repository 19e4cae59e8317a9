using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using msclr.interop;

static partial class Program
{
    // regexevaluator <input> <pattern> [text]: the input with the text inserted before, then after, each match.
    static void RegexEvaluator(string[] args)
    {
        RegexMatchEvaluator.ReplaceString = args.Length > 2 ? args[2] : "";
        Console.WriteLine("insert before: " + Regex.Replace(args[0], args[1], RegexMatchEvaluator.InsertBefore));
        Console.WriteLine("insert after: " + Regex.Replace(args[0], args[1], RegexMatchEvaluator.InsertAfter));
    }

    // hash <text>: the shared SHA1 of the text's UTF-16 bytes.
    static void Hash(string[] args)
    {
        Console.WriteLine(string.Concat(Hasher.Instance.ComputeHash(Encoding.Unicode.GetBytes(args[0])).Select(b => b.ToString("x2"))));
    }

    // marshalstrings <text>...: each text marshalled to a native UTF-16 string that lives as long as the marshal context.
    static unsafe void MarshalStrings(string[] args)
    {
        using (marshal_context context = new marshal_context())
        {
            foreach (string text in args)
            {
                char* native;
                context._clean_up_list.AddLast(new UnicodeStringMarshaler(&native, text));
                Console.WriteLine($"native '{new string(native)}' ({text.Length} chars)");
            }
        }
        Console.WriteLine("context disposed: native strings freed");
    }
}
