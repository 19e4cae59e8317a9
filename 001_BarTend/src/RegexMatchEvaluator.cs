using System;
using System.Text.RegularExpressions;

/// <summary>
/// This class is a {@link MatchEvaluator}, which means that input
/// can be provided through a regular expression match. 
/// </summary>
class RegexMatchEvaluator
{
    /// <summary>
    /// Prepends the unescaped replacement text to each match, so "\t" becomes a real tab before the
    /// match.
    /// </summary>
    public static string InsertBefore(Match pMatchResult)
    {
        string sEvaluatedString = "";
        try
        {
            // Unescape throws on a malformed escape sequence; in that case nothing is inserted and
            // the match is returned unchanged.
            sEvaluatedString = Regex.Unescape(m_sReplaceString);
        }
        catch (ArgumentNullException)
        {
            sEvaluatedString = "";
        }
        catch (ArgumentException)
        {
            sEvaluatedString = "";
        }
        return sEvaluatedString + pMatchResult.Value;
    }

    /// <summary>
    /// Same as InsertBefore, but appends the unescaped text after the match.
    /// </summary>
    public static string InsertAfter(Match pMatchResult)
    {
        string sReplacedString = "";
        try
        {
            sReplacedString = Regex.Unescape(m_sReplaceString);
        }
        catch (ArgumentNullException)
        {
            sReplacedString = "";
        }
        catch (ArgumentException)
        {
            sReplacedString = "";
        }
        return pMatchResult.Value + sReplacedString;
    }

    /// <summary>
    /// The text that InsertBefore and InsertAfter insert, with escapes such as "\t".
    /// </summary>
    public static string ReplaceString
    {
        get { return m_sReplaceString; }
        set { m_sReplaceString = value; }
    }

    private static string m_sReplaceString = "";
}
