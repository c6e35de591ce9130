/*
 * A TextMeshPro input validator that accepts only digits and inserts the punctuation of a "(123)
 * 456-7890" style number as digits are typed. For a digit, Validate loops over every index up to
 * the current text length. The case equal to that length appends the digit along with any
 * parenthesis, space or hyphen that belongs beside it, and each case reached overwrites the caret
 * position.
 */
using System;
using UnityEngine;

namespace TMPro
{
    [Serializable]
    public class TMP_PhoneNumberValidator : TMP_InputValidator
    {
        public override char Validate(ref string text, ref int pos, char ch)
        {
            // Logs on every keystroke, including rejected ones.
            Debug.Log("Trying to validate...");

            // Any non-digit returns the null character and leaves text and pos unchanged.
            if (ch < '0' || ch > '9')
                return (char)0;

            // Only the last iteration, where c equals the text length, changes the text; earlier
            // iterations just overwrite pos, so pos ends at the value for the current length.
            for (int i = text.Length, c = 0; c < i + 1; c++)
            {
                switch (c) {
                    case 0:
                        // Empty text becomes "(" plus the digit, with the caret at 2.
                        if (c == i)
                            text = "(" + ch;

                        pos = 2;
                        break;
                    case 1:
                        if (c == i)
                            text += ch;

                        pos = 2;
                        break;
                    case 2:
                        if (c == i)
                            text += ch;

                        pos = 3;
                        break;
                    case 3:
                        // Text "(12" plus 3 becomes "(123) " with the caret at 6.
                        if (c == i)
                            text = text + ch + ") ";
                        
                        pos = 6;
                        break;
                    case 4:
                        if (c == i)
                            text += ") " + ch;

                        pos = 7;
                        break;
                    case 5:
                        if (c == i)
                            text += " " + ch;

                        pos = 7;
                        break;
                    case 6:
                        if (c == i)
                            text += ch;

                        pos = 7;
                        break;
                    case 7:
                        if (c == i)
                            text += ch;

                        pos = 8;
                        break;
                    case 8:
                        // Text "(123) 45" plus 6 becomes "(123) 456-" with pos 10.
                        if (c == i)
                            text = text + ch + "-";

                        pos = 10;
                        break;
                    case 9:
                        // Text "(123) 456" plus 7 becomes "(123) 456-7" with the caret at 11.
                        if (c == i)
                            text += "-" + ch;

                        pos = 11;
                        break;
                    case 10:
                        if (c == i)
                            text += ch;

                        pos = 11;
                        break;
                    case 11:
                        if (c == i)
                            text += ch;

                        pos = 12;
                        break;
                    case 12:
                        if (c == i)
                            text += ch;

                        pos = 13;
                        break;
                    case 13:
                        // Text "(123) 456-789" plus 0 becomes "(123) 456-7890". At length 14 or
                        // more no case appends, so the text stays as it is.
                        if (c == i)
                            text += ch;

                        pos = 14;
                        break;
                }
            }

            return ch;
        }
    }
}
