/*
 * Checks regex match evaluators that insert a shared, settable string around each match. Also
 * checks a shared hasher's hex digest and a marshal context that releases a native string copy
 * when it is disposed.
 */
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using msclr.interop;
using Xunit;

// Mono can crash loading assemblies on several test threads at once, so the classes run one by one.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class InteropTests
{
    [Fact]
    public void MatchEvaluatorsInsertTheUnescapedTextBeforeOrAfterEachMatch()
    {
        // With the replacement string still empty, inserting before each match leaves the input
        // unchanged.
        Assert.Equal("a1b22", Regex.Replace("a1b22", @"\d+", RegexMatchEvaluator.InsertBefore));
        // The string is verbatim, so the evaluator receives a backslash and a t and must unescape
        // them into a tab.
        RegexMatchEvaluator.ReplaceString = @"\t";
        Assert.Equal("a\t1b\t22", Regex.Replace("a1b22", @"\d+", RegexMatchEvaluator.InsertBefore));
        Assert.Equal("a1\tb22\t", Regex.Replace("a1b22", @"\d+", RegexMatchEvaluator.InsertAfter));
        // ReplaceString is static, so it is reset here to keep the tab out of later tests.
        RegexMatchEvaluator.ReplaceString = "";
    }

    [Fact]
    public void HasherIsOneSharedSha1()
    {
        byte[] hash = Hasher.Instance.ComputeHash(Encoding.ASCII.GetBytes("abc"));
        Assert.Equal("a9993e364706816aba3e25717850c26c9cd0d89d", string.Concat(hash.Select(b => b.ToString("x2"))));
    }

    [Fact]
    public unsafe void MarshalContextHandsANativeCopyOfTheStringAndFreesItWithTheContext()
    {
        char* native;
        UnicodeStringMarshaler marshaler;
        using (var context = new marshal_context())
        {
            marshaler = new UnicodeStringMarshaler(&native, "Label 1");
            context._clean_up_list.AddLast(marshaler);
            Assert.Equal("Label 1", new string(native));
        }
        marshaler.Dispose(); // a second release frees nothing
        ATL.RegexMatchSet matchSet = default;
        Module1.ResizeRegexMatchSet(&matchSet, 4); // handed to the host, not to itself
    }
}
