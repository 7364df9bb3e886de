/*
 * Turns extracted raw text into a value of the column's DataType, returning a default value when a
 * conversion fails instead of throwing.
 */
using System;
using System.Drawing;
using SelbeTro.Common.Helpers;


namespace SelbeTro.WebDataExtract
{
    class ObjectBuilder
    {
        public static object Build(string raw, TargetDataColumn column)
        {
            // Types not listed here fall through to the raw string at the end.
            if (column.DataType == typeof(string)) return raw;
            else if (column.DataType == typeof(int))
            {
                try
                {
                    // Spaces are removed first, so "1 234" gives 1234; a null or unparsable value
                    // gives 0.
                    return Int32.Parse(raw.Replace(" ", string.Empty));
                }
                catch
                {
                    return 0;
                }
            }
            else if (column.DataType == typeof(float))
            {
                try
                {
                    // Parsed with the current culture's number format; a failure gives 0f.
                    return float.Parse(raw.Replace(" ", string.Empty));
                }
                catch
                {
                    return 0f;
                }
            }
            else if (column.DataType == typeof(DateTime))
            {
                try
                {
                    // Spaces stay: they part the date from the time and the words of a date.
                    return DateTime.Parse(raw);
                }
                catch
                {
                    // Unparsable dates become DateTime.MinValue rather than null.
                    return DateTime.MinValue;
                }
            }
            else if (column.DataType == typeof(Image))
            {
                try
                {
                    return Base64Helper.ImageFromBase64String(raw);
                }
                catch
                {
                    return null;
                }
            }
            else if (column.DataType == typeof(byte[]))//data in hex string
            {
                // This branch has no catch, so whatever HexStringToBytes does on bad input reaches
                // the caller.
                return ObjectHelper.HexStringToBytes(raw);
            }
            else return raw;
        }
    }
}
