/*
 * Provides static formatting and rounding helpers: large numbers as short strings with K, M, B or
 * T, or with two-letter suffixes from 1e15, and prices rounded to whole units of the same scale.
 * It also turns seconds into clock or timer strings, with an optional separator that blinks with
 * game time.
 */
using System;
using System.Globalization;
using UnityEngine;
using Dordevel.Time_Management.Core;

namespace Game
{
    public static class GameHelper
    {
        const float PiOver2 = (float)Math.PI / 2f;

        /// <summary>
        /// Base character for the two-letter suffixes.
        /// </summary>
        private static char aCode = 'a';

        public static string FormatBigNumeric(ulong value)
        {
            return FormatBigNumeric(value: (double)value);
        }

        public static string FormatBigNumeric(double value, bool willShowDouble = true)
        {
            string output = string.Empty;

            // From 1e15, orderNumber starts at 1e18 and grows a thousandfold per step until it
            // exceeds the value, and order picks the letters: order 0 gives "aa", order 1 gives
            // "ab". For example 2.5e15 stays at order 0, and 2.5e15 * 1000 / 1e18 = 2.5 gives
            // "2.5aa"; 3e18 reaches order 1 and gives "3ab".
            if (value >= 1e15)
            {
                byte order = 0;

                double orderNumber = Math.Pow(10, 15 + (order + 1) * 3);

                while (value >= orderNumber)
                {
                    order++;
                    orderNumber = Math.Pow(10, 15 + (order + 1) * 3);
                }

                char first  = (char)(aCode + order / 26);
                char second = (char)(aCode + order % 26);

                output = FormatNumberToDigits((value * 1000) / orderNumber, willShowDouble, $"{first}{second}");

            }
            else if (value < 100000)
            {
                // Below 100000 the value is shown whole and rounded, so 99999.6 gives "100000".
                // From there up to 1e6 it is shown in thousands, so 250000 gives "250K".
                output = $"{value:0}";
            }
            else if (value < 1e6)
            {
                output = FormatNumberToDigits(value / 1000, willShowDouble, "K");
            }
            else if (value < 1e9)
            {
                output = FormatNumberToDigits(value / 1e6, willShowDouble, "M");
            }
            else if (value < 1e12)
            {
                output = FormatNumberToDigits(value / 1e9, willShowDouble, "B");
            }
            else
            {
                output = FormatNumberToDigits(value / 1e12, willShowDouble, "T");
            }

            return output.Replace(",", ".");
        }

        /// <summary>
        /// With format set, the number is written with two decimals and trailing zeros are trimmed,
        /// stopping at the decimal point; "1.50" gives "1.5", "10.00" gives "10" and "1.05" stays
        /// "1.05". Without format, it is rounded to a whole number.
        /// </summary>
        private static string FormatNumberToDigits(double number, bool format, string optional = "")
        {
            if (!format)
            {
                return $"{number:0}{optional}";
            }

            string resultString = number.ToString("0.00", CultureInfo.InvariantCulture);

            int substringLength = resultString.Length;
            for (int i = 0; i < resultString.Length; i++)
            {
                int symbolPosition = resultString.Length - 1 - i;
                if (resultString[symbolPosition] == '0')
                {
                    substringLength = symbolPosition;
                }
                else if (resultString[symbolPosition] == '.')
                {
                    substringLength = symbolPosition;
                    break;
                }
                else
                {
                    break;
                }
            }
            resultString = resultString.Substring(0, substringLength);
            return $"{resultString}{optional}";
        }

        /// <summary>
        /// Rounds to whole units of the scale FormatBigNumeric would use; values under 1000 are
        /// truncated, so 999.9 gives 999 and 1234 gives 1000.
        /// </summary>
        public static double GetNumberAsFormatPrice(double value)
        {
            double output = 0;

            if (value >= 1e15)
            {
                byte order = 0;

                double orderNumber = Math.Pow(10, 15 + (order + 1) * 3);

                while (value >= orderNumber)
                {
                    order++;
                    orderNumber = Math.Pow(10, 15 + (order + 1) * 3);
                }

                // The scaled value is rounded to a whole suffix unit and scaled back; for example
                // 2.6e15 gives 3, and 3 / 1000 * 1e18 = 3e15.
                output = Mathf.RoundToInt((float)((value * 1000) / orderNumber));
                output = (output / 1000) * orderNumber;

            }
            else if (value < 1000)
            {
                output = (int)value;
            }
            else if (value < 1e6)
            {
                output = Round(value, 1000);
            }
            else if (value < 1e9)
            {
                output = Round(value, 1e6);
            }
            else if (value < 1e12)
            {
                output = Round(value, 1e9);
            }
            else
            {
                output = Round(value, 1e12);
            }

            return output;
        }

        /// <summary>
        /// Returns the nearest whole multiple of accuracy, computed through a float; for example
        /// 2,600,000 with accuracy 1e6 gives 3,000,000.
        /// </summary>
        private static double Round(double value, double accuracy)
        {
            float valueInAccuracy = (float)(value / accuracy);

            double roundedValue = Mathf.RoundToInt(valueInAccuracy);

            return roundedValue * accuracy;
        }

        public static string GetTimeStringLikeTimer(TimeLeft time, bool withSecond, bool withAnimDivide = true)
        {
            string output;

            string animDivider = withAnimDivide ? GetAnimDivider : ":";

            if (withSecond)
            {
                output = $"{time.Hours:00}{animDivider}{time.Minutes:00}{animDivider}{time.Seconds:00}";
            }
            else
            {
                output = $"{time.Hours:00}{animDivider}{time.Minutes:00}";
            }

            return output;
        }

        /// <summary>
        /// Shows the colon while the absolute value of sin(3t) exceeds 0.5, which is two thirds of
        /// each cycle of about 1.05 seconds, and two spaces otherwise.
        /// </summary>
        private static string GetAnimDivider => Mathf.Abs((float)Math.Sin(Time.time * 3)) > 0.5f ? ":" : "  ";

        public static string GetTimeStringLikeTimer(double time, bool withSecond, bool withAnimDivide = true)
        {
            time = Math.Max(time, 0);

            // The int cast drops fractions before dividing; for example 3725.9 becomes 3725 and
            // gives 01:02:05. Hours are not wrapped at 24, so 90000 gives 25:00:00.
            int hours = (int)time / 60 / 60;
            int minutes = (((int)time / 60) % 60);
            int seconds = (int)time % 60;

            string output;

            string animDivider = withAnimDivide ? GetAnimDivider : ":";

            if (withSecond)
            {
                output = $"{hours:00}{animDivider}{minutes:00}{animDivider}{seconds:00}";
            }
            else
            {
                output = $"{hours:00}{animDivider}{minutes:00}";
            }

            return output;            
        }

        public static string GetTimeStringMinutesSeconds(double time, bool withAnimDivide = true)
        {
            time = Math.Max(time, 0);

            int hours = (int)time / 60 / 60;
            int minutes = (((int)time / 60) % 60);
            int seconds = (int)time % 60;

            string animDivider = withAnimDivide ? GetAnimDivider : ":";

            // Hours are folded into the minutes, so 3725 seconds gives "62:05".
            return $"{hours * 60 + minutes:00}{animDivider}{seconds:00}";
        }

        public static string GetTimeStringLikeClock(TimeLeft time, bool withSecond) 
        {
            return withSecond ? $"{time.Hours:00}:{time.Minutes:00}:{time.Seconds:00}" : $"{time.Hours:00}:{time.Minutes:00}";
        }

        public static string GetTimeStringLikeClock(double time, bool withSecond)
        {
            time = Math.Max(time, 0);

            int hours = (int)time / 60 / 60;
            int minutes = (((int)time / 60) % 60);
            int seconds = (int)time % 60;

            return withSecond ? $"{hours:00}:{minutes:00}:{seconds:00}" : $"{hours:00}:{minutes:00}";
        }

        public static int GetShuttleClass(int shuttleId)
        {
            // Integer division groups ids in fives: ids 0 to 4 are class 0 and ids 5 to 9 are
            // class 1.
            return shuttleId / 5;
        }
    }
}
