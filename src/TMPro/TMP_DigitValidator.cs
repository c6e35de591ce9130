/*
 * Accepts only ASCII digits, appending each to the end of text and moving pos one on; refuses any
 * other character.
 */
using System;

namespace TMPro
{
    [Serializable]
    public class TMP_DigitValidator : TMP_InputValidator
    {
        public override char Validate(ref string text, ref int pos, char ch)
        {
            if (ch >= '0' && ch <= '9')
            {
                text += ch;
                pos += 1;
                return ch;
            }

            // Returning character 0 refuses the keystroke, leaving text and pos unchanged.
            return (char)0;
        }
    }
}
