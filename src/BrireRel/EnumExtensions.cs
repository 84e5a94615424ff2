/*
 * Extension methods that step through or compare enum values. Neighbours come from the array
 * Enum.GetValues returns, which is sorted by underlying value. Max and Min use CompareTo, which
 * compares underlying values.
 */
using System;

namespace BrireRel
{
    public static class EnumExtensions
    {
        /// <summary>查找相对于 target 的下一个枚举</summary>
        public static bool TryGetNext<TEnum>(this TEnum target, out TEnum next)
            where TEnum : struct, Enum
        {
            var enums = Enum.GetValues(typeof(TEnum));

            var index = Array.IndexOf(enums, target);

            // An undefined value gives index -1, and the last member has no successor; either way
            // next stays target and the result is false. For A=0, B=1, C=2, A gives B, while C
            // gives false.
            if (index < 0 || index >= enums.Length - 1)
            {
                next = target;
                return false;
            }

            next = (TEnum)enums.GetValue(index + 1);

            return true;
        }
        /// <summary>查找相对于 target 的上一个枚举</summary>
        public static bool TryGetPrevious<TEnum>(this TEnum target, out TEnum previous)
            where TEnum : struct, Enum
        {
            var enums = Enum.GetValues(typeof(TEnum));

            var index = Array.IndexOf(enums, target);

            // Index 0 has no predecessor, so the first member and undefined values return false
            // with previous left as target.
            if (index <= 0 || index >= enums.Length)
            {
                previous = target;
                return false;
            }

            previous = (TEnum)enums.GetValue(index - 1);

            return true;
        }


        /// <summary>返回较大的枚举</summary>
        public static TEnum Max<TEnum>(this TEnum target, TEnum value)
         where TEnum : struct, Enum
        {
            var compareValue = target.CompareTo(value);

            // On a tie, target is returned; Min below does the same.
            if (compareValue >= 0)
            {
                return target;
            }
            else
            {
                return value;
            }
        }
        /// <summary>返回较小的枚举</summary>
        public static TEnum Min<TEnum>(this TEnum target, TEnum value)
            where TEnum : struct, Enum
        {
            var compareValue = target.CompareTo(value);
            if (compareValue <= 0)
            {
                return target;
            }
            else
            {
                return value;
            }
        }
    }
}
