using System;

/// <summary>
/// The managed helpers of the mixed assembly's start-up module that the other files call; the
/// rest of Module1.cs (native start-up code) stays out of the build.
/// </summary>
internal partial class Module1
{
    /// <summary>
    /// An empty appended text leaves the existing text unchanged and adds no separator. The
    /// separator goes in only between two non-empty parts, so "" plus "x" gives "x".
    /// </summary>
    internal static string AppendWithSeparator(string strExistingText, string strAppendedText, string strSeparator)
    {
        if (strAppendedText.Length < 1)
        {
            return strExistingText;
        }
        if (strExistingText.Length > 0)
        {
            strExistingText = string.Concat(strExistingText, strSeparator);
        }
        strExistingText = string.Concat(strExistingText, strAppendedText);
        return strExistingText;
    }

    /// <summary>
    /// Equal when both names have the same components, compared without case and without the
    /// blanks around separators.
    /// </summary>
    internal static unsafe bool IsDistinguishedNameEqual(AD.CADDistingushedName* left, AD.CADDistingushedName* right)
    {
        return string.Equals(AD.CADDistingushedName.Normalize(left), AD.CADDistingushedName.Normalize(right), StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// True when left lies under right: right's components are the tail of left's.
    /// </summary>
    internal static unsafe bool IsDistinguishedNameLess(AD.CADDistingushedName* left, AD.CADDistingushedName* right)
    {
        string strLeft = AD.CADDistingushedName.Normalize(left);
        string strRight = AD.CADDistingushedName.Normalize(right);
        if (strRight.Length == 0 || strLeft.Length <= strRight.Length)
        {
            return false;
        }
        return strLeft.EndsWith("," + strRight, StringComparison.OrdinalIgnoreCase);
    }
}
