/*
 * Turns strings, integers and object arrays into values of one enum type, substituting fallbacks
 * when the input does not name a member; it also lists the enum's members and reads attributes
 * placed on them. Parsing goes through Enum.TryParse, membership checks through Enum.IsDefined,
 * and def_Index fallbacks are converted as numeric values, not as positions. Every member is
 * static and generic over TEnum, and no state is stored.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace BrireRel
{
    public static class EnumGetter<TEnum> where TEnum : struct, Enum
    {
        /// <summary>通过字符串获得对应 Enum 类型的枚举 GetByEnum<>("arg")</summary>
        ///<param name="ignoreCase">忽略大小写</param>
        ///<param name="def_Index">当传入字符串为空时，返回 索引def 对应的枚举值，默认为0</param>
        public static TEnum GetEnum(string e_String, int def_Index = 0)
        {
            return GetEnum(e_String, true, def_Index);
        }

        ///<summary>获取枚举【需遵循连续性原则（数组越界可能）】</summary>
        public static TEnum GetEnum(int e_Int, int def_Index = 0)
        {
            Type type = typeof(TEnum);
            object result = null;

            // Enum.IsDefined requires the boxed int to match the enum's underlying type, so this
            // overload fits int-based enums. An undefined number falls back to def_Index,
            // converted as a raw value.
            if (IsDefined(e_Int))
            {
                result = Enum.ToObject(type, e_Int);
            }
            else
            {
                result = Enum.ToObject(type, def_Index);
            }
            return (TEnum)result;
        }

        ///<summary>尽量转换为指定的枚举类型，如果转换失败则返回false  </summary>
        public static bool TryGetEnum(string e_String, out TEnum @enum)
        {
            return TryGetEnum(e_String, true, out @enum);
        }
        public static bool TryGetEnum(string e_String, bool ignoreCase, out TEnum @enum)
        {
            if (!Enum.TryParse(e_String, ignoreCase, out @enum))
            {
                @enum = default;
                return false;
            }
            return true;
        }

        public static TEnum GetEnum(string e_String, bool ignoreCase, int def_Index = 0)
        {
            // Enum.TryParse also accepts numeric text and comma-separated names, so "7" parses to
            // the value 7 even if no member has that value.
            if (!Enum.TryParse(e_String, ignoreCase, out TEnum result))
            {
                // On failure def_Index is converted as a value, not a position: for members A=1
                // and B=2, a def_Index of 0 gives the value 0.
                result = (TEnum)Enum.ToObject(typeof(TEnum), def_Index);
            }
            return result;
        }

        public static TEnum GetEnum(string e_String, TEnum def_value)
        {
            return GetEnum(e_String, true, def_value);
        }
        public static TEnum GetEnum(string e_String, bool ignoreCase, TEnum def_value)
        {
            if (!Enum.TryParse(e_String, ignoreCase, out TEnum result))
            {
                // Unparsable input returns the caller's fallback value unchanged.
                result = def_value;
            }
            return result;
        }

        /// <summary>返回任意枚举项 【遵循数组长度】 </summary>
        public static TEnum GetRandomEnum()
        {
            Array values = Enum.GetValues(typeof(TEnum));

            // The index into the GetValues array comes from RandomEx.ForLoopNext, bounded by the
            // number of values.
            int index = RandomEx.ForLoopNext(values.Length);

            return (TEnum)values.GetValue(index);
        }

        /// <summary>排除字符串中非法的返回正确的枚举集合，</summary>
        public static List<TEnum> GetEnumsByPars(object[] pars, int def_Index = 0)
        {
            Type type = typeof(TEnum);
            List<TEnum> result = new List<TEnum>();
            for (int i = 0, count = pars.Length; i < count; i++)
            {
                // Each input produces exactly one output, so the result has the same length as
                // pars. IsDefined compares strings case-sensitively by name; defined strings are
                // parsed by name and numbers are converted by value.
                if (IsDefined(pars[i]))
                {
                    result.Add(pars[i] is string s ? (TEnum)Enum.Parse(type, s) : (TEnum)Enum.ToObject(type, pars[i]));
                }
                else
                {
                    result.Add((TEnum)Enum.ToObject(type, def_Index));
                }

            }
            return result;
        }


        /// <summary>验证指定字符是否属于此枚举</summary>
        public static bool IsDefined(object par)
        {
            return Enum.IsDefined(typeof(TEnum), par);
        }


        /// <summary>返回此枚举内包含的所有枚举</summary>
        public static List<TEnum> GetAllEnums()
        {
            List<TEnum> allEnums = new List<TEnum>();
            // GetValues returns the values sorted by their unsigned magnitude, not in declaration
            // order.
            foreach (TEnum Modular in Enum.GetValues(typeof(TEnum)))
            {
                allEnums.Add(Modular);
            }
            return allEnums;
        }

        /// <summary>枚举执行任务遍历</summary>
        public static void EnumForEach(Action<TEnum> action)
        {
            var Modulars = GetAllEnums();
            for (int i = 0, count = Modulars.Count; i < count; i++)
            {
                action(Modulars[i]);
            }
        }


        /// <summary>返回此枚举的特性 </summary>
        /// <param name="attributeType">枚举的特性类型 如[Conditional("xxxx")]，则为ConditionalAttribute</param>
        public static Attribute GetAttribute(TEnum value, Type attributeType)
        {
            // The ToString name is looked up as a public field, so the value must be a single
            // named member. GetCustomAttribute returns null when that member lacks the attribute.
            return Inner_GetAttribute(value.ToString(), attributeType);
        }
        /// <summary>返回指定字符的特性，该字符必须属于此枚举 </summary>
        /// <param name="attributeType">枚举的特性类型 如[Conditional("xxxx")]，则为ConditionalAttribute</param>
        public static Attribute GetAttribute(string e_String, Type attributeType)
        {
            // The name is checked first, so an unknown string returns null instead of reaching
            // GetField.
            if (!IsDefined(e_String)) return null;
            return Inner_GetAttribute(e_String, attributeType);
        }
        private static Attribute Inner_GetAttribute(string e_String, Type attributeType)
        {
            return typeof(TEnum).GetField(e_String).GetCustomAttribute(attributeType);
        }


    }
}
