/*
 * Extension methods for lists, dictionaries, arrays, strings and hashtables: reordering, swapping
 * and replacing list items, filtering and projecting sequences, building dictionaries and
 * DataTables, sorting and merging dictionaries, set-based iteration, random picks and integer
 * sums. No state is shared between calls; the Move, Swap, Replace, Merge and TryAdd helpers change
 * the receiver in place, while the rest return new collections. The yield-based filters and
 * projections are lazy, so their delegates run only when the result is enumerated, whereas helpers
 * returning a List, array, Dictionary or DataTable read the source at once. FuzzyQuery builds its
 * filter through IEnumQuery, and the random helpers draw indexes from UnityEngine.Random or
 * RandomEx.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace BrireRel
{
    public static class CollectionExpansion
    {
        /// <summary>移动元素位置，将一个元素插入到指定位置，并会向前或向后移动位置</summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="TList"></param>
        /// <param name="target">要移动的对象</param>
        /// <param name="targetIndex">移动到的位置索引，若超过总长度，则插入到最后一位</param>
        public static void MoveElementIndex<T>(this List<T> TList, T target, int targetIndex)
        {
            // Looks the item up by Equals and does nothing when it is absent; otherwise the index
            // of its first occurrence goes to the index overload, so with duplicates only the
            // first copy moves.
            if (!TList.Contains(target))
            {
                return;
            }
            MoveElementIndex(TList, TList.IndexOf(target), targetIndex);
        }
        /// <summary>
        /// Removes the item and reinserts it, so the items between the two positions shift by one.
        /// Example: in [A,B,C,D], moving from 0 to 2 removes A to give [B,C,D], then inserts it at
        /// 2 to give [B,C,A,D]. An index at or past Count, or two equal indexes, leave the list
        /// unchanged.
        /// </summary>
        public static void MoveElementIndex<T>(this List<T> TList, int fromIndex, int targetIndex)
        {
            if (fromIndex >= TList.Count || targetIndex >= TList.Count || fromIndex == targetIndex)
            {
                return;
            }
            var target = TList[fromIndex];
            TList.RemoveAt(fromIndex);
            TList.Insert(targetIndex, target);
        }

        /// <summary>交换List中的两个对象的下标</summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="index_a"></param>
        /// <param name="index_b"></param>
        public static void Swap2Element<T>(this List<T> TList, int index_a, int index_b)
        {
            // An index at or past Count, or two equal indexes, leave the list unchanged; otherwise
            // the tuple assignment exchanges the two slots.
            if (index_a >= TList.Count || index_b >= TList.Count || index_a == index_b)
            {
                return;
            }
            (TList[index_b], TList[index_a]) = ((TList[index_a], TList[index_b]));
        }
        public static void Swap2Element<T>(this List<T> TList, T t1, T t2)
        {
            // Both items are located by their first occurrence. If either is missing nothing is
            // swapped; otherwise the index overload does the exchange.
            var index_a = TList.IndexOf(t1);
            var index_b = TList.IndexOf(t2);
            if (index_a < 0 || index_b < 0)
            {
                return;
            }
            TList.Swap2Element(index_a, index_b);
        }

        /// <summary>交换Dictionary中的两个键值对，交换value值</summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="index_a"></param>
        /// <param name="index_b"></param>
        public static void Swap2Element<TKey, TValue>(this Dictionary<TKey, TValue> Dic, TKey key1, TKey key2)
        {
            // Only the values trade places and both keys stay where they are. A missing key, or
            // two keys equal by Equals, leave the dictionary untouched.
            if (!Dic.ContainsKey(key1) || !Dic.ContainsKey(key2) || key1.Equals(key2))
            {
                return;
            }
            (Dic[key2], Dic[key1]) = ((Dic[key1], Dic[key2]));
        }

        /// <summary>替换一个列表中的原对象</summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="TList"></param>
        /// <param name="oldT">被替换的对象</param>
        /// <param name="newT">要替换成的对象</param>
        public static void Replace<T>(this List<T> TList, T oldT, T newT)
        {
            // Only the first element equal to oldT is overwritten; when there is none, the list is
            // unchanged.
            var index = TList.IndexOf(oldT);
            if (index < 0)
            {
                return;
            }
            TList[index] = newT;
        }

        /// <summary>根据Key模糊查询返回一个匹配的字典[使用委托方式]，①如果key是空的，则设置key字符串“.”②如果使用默认值进行查询，将返回对应的字典的value值重复的键值对③如果不确定value值类型，则使用默认 字符 进行比较问题不大</summary>
        /// <param name="dic"></param>
        /// <param name="key"></param>
        /// <param name="elementCount"></param>
        /// <param name="isFuzzy"></param>
        /// <returns></returns>
        public static Dictionary<string, TValue> FuzzyQuery<TValue>(this IDictionary<string, TValue> dic, string key,
            int elementCount = 0, bool isFuzzy = true)
        {
            // With isFuzzy the key is tested with Contains, a case-sensitive ordinal substring
            // check, so an empty key matches every entry; otherwise an exact ordinal Equals is
            // used. An elementCount above zero caps how many matches are kept, in the dictionary's
            // enumeration order.
            try
            {
                var selector = dic.IEnumQuery(item =>
                {
                    if (!isFuzzy)
                        //完全匹配
                        return item.Key.Equals(key);
                    else
                        //模糊匹配
                        return item.Key.Contains(key);
                }, elementCount);

                // IEnumQuery returns a deferred query, so the key tests actually run here inside
                // ToDictionary. An exception they raise, such as Contains receiving a null key, is
                // therefore caught by this try.
                return selector.ToDictionary(k => k.Key, v => v.Value);
            }
            catch (Exception e)
            {
                // Any failure is logged and reported to the caller as a null result instead of an
                // exception.
                Debug.LogError(e.Message);
                return null;
            }
        }


        /// <summary>使用委托执行linq查询【where】</summary>
        /// <typeparam name="TSource"></typeparam>
        /// <param name="target"></param>
        /// <param name="selector"></param>
        /// <param name="elementCount">指定查找个数</param>
        /// <returns></returns>
        public static IEnumerable<TSource> IEnumQuery<TSource>(this IEnumerable<TSource> target,
            Func<TSource, bool> selector, int elementCount = 0)
        {
            // Where and Take only build a deferred query. The selector runs when the caller
            // enumerates the result, so exceptions from it arise at that point and not inside this
            // try. An elementCount of zero or less means no limit.
            try
            {
                var value = target.Where(selector);
                if (elementCount > 0)
                    value = value.Take(elementCount);
                return value;
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
                return null;
            }
        }

        /// <summary>
        /// Null counts as empty. Otherwise only one MoveNext is attempted, so at most one element
        /// is read, even from very long or endless sequences.
        /// </summary>
        public static bool IsNullOrEmpty(this IEnumerable source)
        {
            if (source == null)
            {
                return true;
            }
            IEnumerator enumerator = source.GetEnumerator();
            try
            {
                if (enumerator.MoveNext())
                {
                    return false;
                }
            }
            finally
            {
                // Generic enumerators implement IDisposable, while the non-generic interface does
                // not. Disposing them lets yield-based sources run their finally blocks.
                if (enumerator is IDisposable disposable)
                    disposable.Dispose();
            }

            return true;
        }

        #region 循环遍历操作

        /// <summary>
        /// 从一个集合中拷贝指定元素的数组辅助方法（ex:数组拷贝）
        /// </summary>
        /// <param name="data"></param>
        /// <param name="startIndex"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        public static IEnumerable<T> Copy<T>(this IEnumerable<T> source, int startIndex = 0, int length = -1)
        {
            // Materializes the whole source first. A negative length means "up to the end": with 5
            // elements and startIndex 2, length becomes 3 and elements 2 to 4 are copied.
            // Array.Copy throws if startIndex plus length runs past the end.
            var temp = source.ToArray();
            if (length < 0)
                length = temp.Length - startIndex;
            var target = new T[length];
            Array.Copy(temp, startIndex, target, 0, length);
            return target;
        }

        ///<summary>使用指定条件将源拷贝到目标【while】</summary>
        public static IEnumerable<TSource> Copy<TSource>(this IEnumerable<TSource> source, Func<TSource, bool> selector)
        {
            // Lazy filter: the selector runs on each element only as the result is enumerated, and
            // every match is yielded in source order.
            foreach (var t in source)
            {
                if (selector(t))
                    yield return t;
            }
        }
        ///<summary>使用指定条件将源拷贝到目标【while】</summary>
        public static List<TSource> CopyToList<TSource>(this IEnumerable<TSource> source, Func<TSource, bool> selector)
        {
            // ToList forces the lazy Copy, so the selector runs once per element during this call.
            return source.Copy(selector).ToList();
        }
        ///<summary>使用指定条件将源拷贝到目标【while】——指定了拷贝数量</summary>
        public static IEnumerable<TSource> Copy<TSource>(this IEnumerable<TSource> source, Func<TSource, bool> selector, int length)
        {
            // Stops after length matches. The check comes after the yield, so a length of zero or
            // less still yields the first match. Example: with length 2 over matches A, B, C, it
            // yields A and B and reads no further than B.
            int count = 0;
            foreach (var t in source)
            {
                if (selector(t))
                {
                    count++;
                    yield return t;
                    if (count >= length)
                        break;
                }
            }
        }

        /// <summary>遍历【上下文】[标准性能][while]</summary>
        public static void ForEach<T>(this IEnumerable<T> source, Func<T, bool> selector, Action<T> action)
        {
            // Null delegates make the call a no-op that never enumerates source. The action runs
            // only on elements that pass the selector, in source order.
            if (selector == null || action == null) return;
            foreach (var t in source)
            {
                if (selector(t))
                {
                    if (action != null)
                        action(t);
                }
            }
        }

        /// <summary>遍历筛选另一个类型【中上下文】[标准性能][while]</summary>
        public static IEnumerable<T> ForEach<T, TSource>(this IEnumerable<TSource> source, Func<TSource, T> changer)
        {
            // Lazy projection with no filter: each input produces exactly one output, computed by
            // changer during enumeration.
            foreach (var t in source)
            {
                yield return changer(t);
            }
        }

        /// <summary>For循环遍历【丢失执行上下文】[高性能][for]</summary>
        public static void ForEach<T>(this IEnumerable<T> source, Func<T, bool> selector, Action<int, T> action)
        {
            // The index passed to action is the element's position in the whole source, not among
            // the matches: for [5,6,7] with selector x > 5, action receives (1,6) and (2,7).
            if (selector == null || action == null) return;
            //优化点-1（原泛型IEnumerable -> ToArray）
            var temp = source.ToArray();
            for (var i = 0; i < temp.Count(); i++)
            {
                if (selector(temp[i]))
                {
                    if (action != null)
                        action(i, temp[i]);
                }
            }
        }
        #endregion

        #region 数据表操作

        /// <summary>将指定的任意类型集合转成DataTable</summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="varlist"></param>
        /// <returns></returns>
        public static DataTable ToDataTable<T>(this IEnumerable<T> varlist)
        {
            // Columns are the public properties of the first element's runtime type, named after
            // those properties. A null or empty input yields a table with no columns and no rows.
            DataTable dtReturn = new DataTable();

            PropertyInfo[] oProps = null;

            if (varlist == null) return dtReturn;

            foreach (T rec in varlist)
            {
                // The property list is built once, from the first element, and reused to read
                // every later element.
                if (oProps == null)
                {
                    oProps = rec.GetType().GetProperties();
                    foreach (var pi in oProps)
                    {
                        Type colType = pi.PropertyType;

                        // DataColumn does not accept Nullable<T>, so the column uses the
                        // underlying type (int? becomes int); null values are stored as DBNull
                        // below.
                        if ((colType.IsGenericType) && (colType.GetGenericTypeDefinition()
                                == typeof(Nullable<>)))
                        {
                            colType = colType.GetGenericArguments()[0];
                        }
                        dtReturn.Columns.Add(new DataColumn(pi.Name, colType));
                    }
                }

                DataRow dr = dtReturn.NewRow();

                foreach (var pi in oProps)
                {
                    // Null property values are stored as DBNull.Value, which DataRow uses for
                    // missing data.
                    dr[pi.Name] = pi.GetValue(rec, null) == null ? DBNull.Value : pi.GetValue(rec, null);
                }
                dtReturn.Rows.Add(dr);
            }
            return dtReturn;
        }

        #endregion

        #region 添加删除条件查询操作重写


        /// <summary>添加元素【List中不存在返回true】，存在剔除返回false</summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="TList"></param>
        /// <param name="item"></param>
        /// <returns></returns>
        public static bool TryAdd(this List<string> source, string item)
        {
            // List.Contains uses ordinal string equality. A string already present leaves the list
            // unchanged and returns false, so values added only through this method stay unique.
            if (source.Contains(item))
                return false;
            source.Add(item);
            return true;
        }

        /// <summary>筛选并排除后更改元素，最后转换成List，【where】《带参数更改》</summary>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="TSource"></typeparam>
        /// <param name="source"></param>
        /// <param name="selector"></param>
        /// <param name="predicate"></param>
        /// <returns></returns>
        public static List<T> ChangeElement<T, TSource>(this IEnumerable<TSource> source, Func<TSource, T> predicate)
        {
            // An always-true selector is passed, so every element is projected; ToList runs the
            // projection immediately.
            return source.ChangeElement(item => true, predicate).ToList();
        }

        /// <summary>筛选并排除后更改元素，最后转换成List，【where】《带参数更改》</summary>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="TSource"></typeparam>
        /// <param name="source"></param>
        /// <param name="selector"></param>
        /// <param name="predicate"></param>
        /// <returns></returns>
        public static IEnumerable<T> ChangeElement<T, TSource>(this IEnumerable<TSource> source,
            Func<TSource, bool> selector, Func<TSource, T> predicate)
        {
            // Lazy: the selector filters first and predicate maps each kept element. Neither
            // delegate runs until the result is enumerated.
            foreach (var t in source)
            {
                if (selector(t))
                {
                    yield return predicate(t);
                }
            }
        }

        /// <summary>筛选并转换为List，可以排除，规定了类型，【where】【select】《精简参数》</summary>
        /// <typeparam name="TSource"></typeparam>
        /// <param name="source"></param>
        /// <param name="selector"></param>
        /// <returns></returns>
        public static List<T> ToList<TSource, T>(this IEnumerable<TSource> source, Func<TSource, T> predicate, Func<TSource, bool> selector = null)
        {
            // A null selector keeps every element. Each kept element is mapped by predicate, and
            // the list is filled eagerly in source order.
            List<T> result = new List<T>();

            foreach (var t in source)
            {
                if (selector == null || selector(t))
                {
                    result.Add(predicate(t));
                }
            }

            return result;
        }

        /// <summary>筛选并转换为List，可以排除，【where】《精简参数》</summary>
        /// <typeparam name="TSource"></typeparam>
        /// <param name="source"></param>
        /// <param name="selector"></param>
        /// <returns></returns>
        public static List<T> ToListEx<T>(this IEnumerable<T> source, Func<T, bool> selector = null)
        {
            // Same eager filtering as the projecting ToList, but elements are kept as they are; a
            // null selector copies the whole source.
            List<T> result = new List<T>();

            foreach (var t in source)
            {
                if (selector == null || selector(t))
                {
                    result.Add(t);
                }
            }
            return result;
        }
        /// <summary>
        /// 以List<list>的方式返回存储 
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="source"></param>
        public static List<T> ToList<T>(this List<List<T>> source)
        {
            // Flattens the inner lists in order: [[1,2],[3]] becomes [1,2,3].
            List<T> result = new List<T>();
            foreach (var ListTemp in source)
            {
                foreach (var item in ListTemp)
                    result.Add(item);
            }
            return result;
        }

        #endregion





        /// <summary>转换成字典，可以自定义key和value</summary>
        /// <typeparam name="TSource"></typeparam>
        /// <typeparam name="TKey"></typeparam>
        /// <typeparam name="TValue"></typeparam>
        /// <param name="selectKey"></param>
        /// <param name="selectValue"></param>
        /// <returns></returns>
        public static Dictionary<TKey, TValue> ToDictionaryEx<TKey, TValue, TSource>(this IEnumerable<TSource> source,
            Func<TSource, TKey> selectKey, Func<TSource, TValue> selectValue)
        {

            // Dictionary.Add throws ArgumentException when two elements map to the same key, so
            // selectKey must produce distinct, non-null keys.
            Dictionary<TKey, TValue> dict = new Dictionary<TKey, TValue>();

            foreach (var t in source)
            {
                dict.Add(selectKey(t), selectValue(t));
            }

            return dict;

        }

        /// <summary>将字典的Value转换成其它类型的【默认：循环装箱】</summary>
        /// <typeparam name="TKey">原本Key类型</typeparam>
        /// <typeparam name="TValue">原本Value类型  </typeparam>
        /// <typeparam name="TNewValue">装箱Value值类型</typeparam>
        /// <param name="source"></param>
        /// <param name="selectValue"></param>
        /// <returns></returns>
        public static Dictionary<TKey, TNewValue> ToDictionaryEx<TKey, TValue, TNewValue>(this Dictionary<TKey, TValue> source,
            Func<TValue, TNewValue> selectValue)
        {
            // Keys are copied unchanged and each value is passed through selectValue into a new
            // dictionary; the source is not modified.
            Dictionary<TKey, TNewValue> dict = new Dictionary<TKey, TNewValue>();

            foreach (KeyValuePair<TKey, TValue> t in source)
            {
                dict.Add(t.Key, selectValue(t.Value));
            }

            return dict;
        }

        ///<summary>字典按键排序，Dic的key值要具有可比较性：IComparable》升序</summary>
        public static Dictionary<TKey, TValue> SortByKey<TKey, TValue>(this Dictionary<TKey, TValue> source,
            Comparison<TKey> comparison)
        {
            // The key list is sorted with the given comparison, and a new dictionary is filled in
            // that order; the source stays unchanged. List.Sort is unstable, so keys the
            // comparison treats as equal may come out in any relative order.
            var keyCollection = source.Select(x => x.Key).ToList();
            keyCollection.Sort(comparison);
            Dictionary<TKey, TValue> sortedDict = new Dictionary<TKey, TValue>();
            foreach (var keys in keyCollection)
            {
                sortedDict.Add(keys, source[keys]);
            }
            return sortedDict;
        }

        ///<summary>自定义字典按键值排序基类1,</summary>
        public static Dictionary<TKey, TValue> Sort<TKey, TValue>(this Dictionary<TKey, TValue> source,
            Comparison<KeyValuePair<TKey, TValue>> comparison)
        {
            // Pairs are sorted rather than keys alone, so the comparison can look at values too;
            // the result is a new dictionary filled in sorted order.
            var list = source.ToList();
            list.Sort(comparison);
            Dictionary<TKey, TValue> sortedDict = new Dictionary<TKey, TValue>();
            foreach (var keyvalue in list)
            {
                sortedDict.Add(keyvalue.Key, keyvalue.Value);
            }
            return sortedDict;
        }

        ///<summary>自定义字典按键值排序基类2,实现IComparer排序接口的自定义比较构造函数</summary>
        public static Dictionary<TKey, TValue> Sort<TKey, TValue>(this Dictionary<TKey, TValue> source,
            IComparer<KeyValuePair<TKey, TValue>> comparison)
        {
            // Same as the Comparison overload, but the ordering comes from an IComparer of
            // key-value pairs.
            var list = source.ToList();
            list.Sort(comparison);
            Dictionary<TKey, TValue> sortedDict = new Dictionary<TKey, TValue>();
            foreach (var keyvalue in list)
            {
                sortedDict.Add(keyvalue.Key, keyvalue.Value);
            }
            return sortedDict;
        }



        /// <summary>合并两个字典，存在相同Key则合并value</summary>
        /// <typeparam name="TKey"></typeparam>
        /// <typeparam name="TValue"></typeparam>
        /// <param name="source"></param>
        /// <param name="target"></param>
        /// <param name="merge"></param>
        public static void Merge<TKey, TValue>(this Dictionary<TKey, TValue> source, Dictionary<TKey, TValue> target,
            Func<TValue, TValue, TValue> merge)
        {
            // Only source changes. Keys new to source are added, and shared keys are combined.
            // Example: source {a:1}, target {a:2, b:3} and merge (x,y) => x+y leave source as
            // {a:3, b:3}.
            foreach (var item in target)
            {
                if (source.ContainsKey(item.Key))
                {
                    // merge receives target's value first and the existing source value second;
                    // its result overwrites the source entry.
                    var newValue = merge(item.Value, source[item.Key]);
                    source[item.Key] = newValue;
                }
                else
                {
                    source.Add(item.Key, item.Value);
                }
            }
        }





        /// <summary>两个集合中相同的元素执行Action</summary>
        /// <typeparam name="TSource"></typeparam>
        /// <param name="list"></param>
        /// <param name="target"></param>
        /// <param name="action"></param>
        public static void IntersectForEach<TSource>(this IEnumerable<TSource> list, IEnumerable<TSource> target,
            Action<TSource> action)
        {
            // Intersect yields, once each and in list's order, the elements of list that also
            // occur in target, using default equality. A null action just enumerates.
            foreach (var t in list.Intersect(target))
            {
                if (action != null)
                    action(t);
            }
        }

        public static void ExceptForEach<TSource>(this IEnumerable<TSource> list, IEnumerable<TSource> target, Action<TSource> action)
        {
            // Except yields the distinct elements of list that do not occur in target, in list's
            // order.
            foreach (var t in list.Except(target))
            {
                if (action != null)
                    action(t);
            }
        }

        /// <summary>
        /// 对两个序列使用默认的相等比较器对元素进行比较以生成两个序列的并集。
        /// </summary>
        /// <typeparam name="TSource"></typeparam>
        public static void UnionForEach<TSource>(this IEnumerable<TSource> list, IEnumerable<TSource> target, Action<TSource> action)
        {
            // Union yields the distinct elements of list, followed by those of target that were
            // not already seen.
            foreach (var t in list.Union(target))
            {
                if (action != null)
                    action(t);
            }
        }


        /// <summary>返回一个指定长度的数组</summary>
        /// <typeparam name="TSource"></typeparam>
        /// <typeparam name="T"></typeparam>
        /// <param name="source"></param>
        /// <param name="func"></param>
        /// <returns></returns>
        public static T[] ToArrayEx<TSource, T>(this IEnumerable<TSource> source, Func<TSource, T> func)
        {
            // Count() reads the source once to size the array, and the foreach reads it again. The
            // index guard stops filling if the second pass yields more items; if it yields fewer,
            // the leftover slots keep default(T).
            T[] result = new T[source.Count()];

            int index = 0;

            foreach (var item in source)
            {
                if (index >= result.Length)
                    break;
                result[index++] = func(item);
            }

            return result;
        }
        /// <summary>返回一个满足条件的指定长度的数组</summary>
        public static T[] ToArrayEx<T>(this IEnumerable<T> source, Func<T, bool> selector)
        {
            // Matches are gathered in a list first because their number is unknown, then copied to
            // an array of exact size.
            List<T> temp = new List<T>();

            foreach (var item in source)
            {
                if (selector(item))
                {
                    temp.Add(item);
                }
            }
            return temp.ToArray();
        }

        /// <summary>返回一个随机数组中的成员</summary>
        public static T GetRandomElement<T>(this List<T> source)
        {
            // UnityEngine.Random.Range with int arguments excludes the upper bound, so the index
            // runs from 0 to Count-1. On an empty list the index is 0 and the indexer throws.
            return source[UnityEngine.Random.Range(0, source.Count)];
        }
        /// <summary>排除数组中的情诗返回一个随机数组中的成员</summary>
        public static T GetRandomElementEx<T>(this List<T> source, params T[] exclude)
        {
            // With no exclusions the call simply defers to GetRandomElement.
            if (exclude.Length < 1)
            {
                return source.GetRandomElement();
            }
            var temp = new List<T>();
            foreach (var item in source)
            {
                // Array.IndexOf uses default equality, so every copy of an excluded value is
                // dropped. If nothing remains, temp is empty and the indexer below throws.
                if (Array.IndexOf(exclude, item) < 0)
                {
                    temp.Add(item);
                }
            }
            return temp[UnityEngine.Random.Range(0, temp.Count)];
        }


        /// <summary>
        /// Filters rather than projects: returns a new array of the elements for which selector is
        /// true, in their original order.
        /// </summary>
        public static T[] Select<T>(this T[] source, Func<T, bool> selector)
        {
            List<T> temp = new List<T>();

            foreach (var item in source)
            {
                if (selector(item))
                {
                    temp.Add(item);
                }
            }
            return temp.ToArray();
        }

        /// <summary>以随机方式进行集合排序，【用作随机抽取池】</summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="source"></param>
        /// <returns></returns>
        public static List<T> RandomSort<T>(this List<T> source)
        {
            // Builds a new list by inserting each element at a position from RandomEx.ForLoopNext,
            // bounded by the list's current length. The source list is left unchanged.
            List<T> temp = new List<T>();

            foreach (var elemen in source)
            {
                temp.Insert(RandomEx.ForLoopNext(0, temp.Count), elemen);
            }

            return temp;
        }

        /// <summary>基于字符的本质，使用带参数进行查找子字符串</summary>
        /// <param name="source"></param>
        /// <param name="target"></param>
        /// <returns></returns>
        public static int IndexOfEx(this string source, string target)
        {
            // OrdinalIgnoreCase ignores letter case without applying culture rules; the result is
            // -1 when target is not found.
            return source.IndexOf(target, StringComparison.OrdinalIgnoreCase);
        }
        public static int IndexOfEx(this string source, string target, int startIndex)
        {
            return source.IndexOf(target, startIndex, StringComparison.OrdinalIgnoreCase);
        }
        /// <summary>
        /// count limits the search to count characters, beginning at startIndex.
        /// </summary>
        public static int IndexOfEx(this string source, string target, int startIndex, int count)
        {
            return source.IndexOf(target, startIndex, count, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Searches from the end and returns the start index of the last case-insensitive match, or
        /// -1 if there is none.
        /// </summary>
        public static int LastIndexOfEx(this string source, string target)
        {
            return source.LastIndexOf(target, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>执行求和运算</summary>
        public static int SumEx(this IEnumerable<int> source)
        {
            // Uses plain int addition, which in the default unchecked context wraps on overflow
            // instead of throwing as Enumerable.Sum does.
            int result = 0;

            foreach (var value in source)
            {
                result += value;
            }

            return result;
        }
        /// <summary>
        /// Only the values of the pairs are summed; keys are ignored.
        /// </summary>
        public static int SumEx<T>(this IEnumerable<KeyValuePair<T, int>> source)
        {
            int result = 0;

            foreach (var keyValue in source)
            {
                result += keyValue.Value;
            }

            return result;
        }
        public static int SumEx<K, V>(this IEnumerable<KeyValuePair<K, V>> source, Func<K, V, int> sum)
        {
            // A null delegate is rejected before any element is read.
            if (sum == null) throw new Exception("Func can not is null");
            int result = 0;
            foreach (var keyValue in source)
            {
                // sum turns each key and value into an int. Example: for pairs (a,2) and (b,3)
                // with (k,v) => v * 10, the result is 50.
                result += sum(keyValue.Key, keyValue.Value);
            }
            return result;
        }

        ///<summary>根据key获得值，类型不匹配返回默认</summary>
        public static bool TryGetValueEx<T>(this Hashtable hashtable, string key, out T value)
        {
            // The stored object must pass the is T check: boxed values must match their exact
            // type, and null never passes. Both cases fall through to return false with
            // default(T).
            if (hashtable.ContainsKey(key))
            {
                object oj = hashtable[key];
                if (oj is T)
                {
                    value = (T)oj;
                    return true;
                }
            }
            value = default;
            return false;
        }

    }
}
