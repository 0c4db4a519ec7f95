/*
 * Accepts a typed character only if it is an ASCII digit and then moves the caret on by one; for
 * anything else it returns '\0' and leaves pos unchanged.
 */
using UnityEngine;

namespace TMPro
{
    [System.Serializable]
    public class TMP_DigitValidator : TMP_InputValidator
    {
        // Only digits are accepted
        public override char Validate(ref string text, ref int pos, char ch)
        {
            if (ch >= '0' && ch <= '9')
            {
                pos = pos + 1;
                return ch;
            }

            return '\0';
        }
    }
}
