using System;

namespace LabelConnector
{
    /// <summary>
    /// desc.  : string extension
    /// </summary>
    public static class clsStringExtension
    {
        /// <summary>
        /// 어떠한 문자열의 "특정 문자열" 이후 뒷 부분의 문자열만 반환한다. (문자열 포함 X, 해당 문자열이 없을 시 공백 반환) 
        /// </summary>
        /// <param name="source"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string SubstringAfter(this string source, string value)
        {
            if (String.IsNullOrEmpty(value))
            {
                // With no marker, the whole source comes back unchanged.
                return source;
            }

            // Ordinal matching compares exact characters with no culture or case rules. A null
            // source throws ArgumentNullException here.
            var lastPos = System.Globalization.CultureInfo.InvariantCulture.CompareInfo.IndexOf(source, value, System.Globalization.CompareOptions.Ordinal); // 문자열의 최초 index 추출.

            if (lastPos < 0)
            {
                return string.Empty;
            }
            else
            {
                // The marker itself is skipped, so "ab:cd" with ":" gives "cd". A marker at the
                // very end also gives an empty text, the same result as when it is absent.
                return source.Substring(lastPos + value.Length);
            }
        }

        /// <summary>
        /// 어떠한 문자열의 "특정 문자열" 이전 부분의 문자열만 반환한다. (문자열 포함 X, 해당 문자열이 없으면 공백 반환)
        /// </summary>
        /// <param name="source"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string SubstringBefore(this string source, string value)
        {
            if (String.IsNullOrEmpty(value))
            {
                return value;
            }

            var lastPos = System.Globalization.CultureInfo.InvariantCulture.CompareInfo.IndexOf(source, value, System.Globalization.CompareOptions.Ordinal); // 문자열의 최초 index 추출.

            if (lastPos < 0)
            {
                return string.Empty;
            }
            else
            {
                // Only the first occurrence counts, so "a:b:c" with ":" gives "a".
                return source.Substring(0, lastPos);
            }
        }
    }

}
