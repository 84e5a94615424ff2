/*
 * Converts an object's public instance fields to a big-endian byte layout and back, walking the
 * fields by reflection in the order GetFields returns them. Int32 and Single fields take 4 bytes
 * and DateTime takes 8. Strings, nested types implementing an interface named Serializable, and
 * IList<T> fields are each written as a 4-byte length and then their bytes, with length 0 for
 * null. Fields of other types are neither written nor read, so writer and reader stay aligned only
 * when they see the same field list. BytesToObject copies each nested span, while
 * BytesToObjectFastNew stores the buffer statically for BytesToObjectFast and BytesToString to
 * read by offset.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

using UnityEngine;

public static class Serializer
{
    
    /// <summary>
    /// Buffer shared by BytesToObjectFast and BytesToString; only BytesToObjectFastNew sets it, so
    /// those two read whatever buffer was stored last.
    /// </summary>
    static Byte[] importBytes;
   
  
    /// <summary>
    /// Four-byte scratch array reused for every Single that BytesToObjectFast decodes, so each
    /// decode overwrites the previous one's bytes.
    /// </summary>
    static byte[] dataByteFast = new byte[4];

    /// <summary>
    /// Builds one byte array per field, leaving the slot null for unsupported field types, then
    /// joins the slots with Combine, which skips the nulls. Nested Serializable fields and list
    /// children recurse into this method.
    /// </summary>
    public static byte[] ObjectToBytes(object obj)
    {
        var datas = obj.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance);
        var bytes = new byte[datas.Length][];

        for (int i = 0; i < datas.Length; ++i)
        {
            var data = datas[i].GetValue(obj);
            if (datas[i].FieldType == typeof(Int32))
            {
                // BitConverter yields host byte order; reversing on little-endian machines makes
                // the output big-endian, e.g. 258 becomes 00 00 01 02, which GetIntFromByte reads
                // back in that order.
                bytes[i] = BitConverter.GetBytes((Int32)data);
                if (BitConverter.IsLittleEndian)
                    Array.Reverse(bytes[i]);
            }
            else if (datas[i].FieldType == typeof(Single))
            {
                bytes[i] = BitConverter.GetBytes((Single)data);
                if (BitConverter.IsLittleEndian)
                    Array.Reverse(bytes[i]);
            }
            else if (datas[i].FieldType == typeof(DateTime))
            {
                var time = (DateTime)data;
                TimeSpan ts = default(TimeSpan);
                ts = time.Subtract(new DateTime(1970, 1, 1));
                // Milliseconds since 1970-01-01 minus a fixed 28,800,000, which
                // GetDateTimeFromBytes adds back. Example: 1970-01-01 08:00 is 28,800,000 ms after
                // that date, so it is stored as 0. Integer division drops any sub-millisecond
                // ticks.
                var t = (ts.Ticks / 10000) - 28800000;

                // t is a long, so this field takes 8 bytes, matching the index += 8 on read.
                bytes[i] = BitConverter.GetBytes(t);
                if (BitConverter.IsLittleEndian)
                    Array.Reverse(bytes[i]);
            }
            else if (datas[i].FieldType == typeof(string))
            {
                // Null and the empty string both write length 0, and both readers leave the field
                // unset for length 0, so either comes back as null.
                if (data == null)
                {
                    var stringDataIsEmptyBytes = BitConverter.GetBytes(0);
                    if (BitConverter.IsLittleEndian)
                        Array.Reverse(stringDataIsEmptyBytes);

                    bytes[i] = stringDataIsEmptyBytes;
                }
                else
                {
                    // The prefix counts UTF-8 bytes, not characters, so a character that encodes
                    // to two bytes adds 2 to the length.
                    var stringDataBytes = Encoding.UTF8.GetBytes(data.ToString());
                    var stringLengthBytes = BitConverter.GetBytes(stringDataBytes.Length);

                    if (BitConverter.IsLittleEndian)
                        Array.Reverse(stringLengthBytes);

                    bytes[i] = CombineBecomeOne(stringLengthBytes, stringDataBytes);
                }
            }
            else if (datas[i].FieldType.GetInterface("Serializable") != null)
            {
                if (data == null)
                {
                    var serializableDataIsEmptyBytes = BitConverter.GetBytes(0);
                    if (BitConverter.IsLittleEndian)
                        Array.Reverse(serializableDataIsEmptyBytes);

                    bytes[i] = serializableDataIsEmptyBytes;
                }
                else
                {
                    // The nested object's fields are laid out with these same rules, then prefixed
                    // with their total byte count so a reader can slice or skip exactly that span.
                    var serializableDataBytes = ObjectToBytes(data);
                    var serializableLengthBytes = BitConverter.GetBytes(serializableDataBytes.Length);

                    if (BitConverter.IsLittleEndian)
                        Array.Reverse(serializableLengthBytes);

                    bytes[i] = CombineBecomeOne(serializableLengthBytes, serializableDataBytes);
                }
            }
            else if (datas[i].FieldType.IsGenericType && datas[i].FieldType.GetGenericTypeDefinition() == typeof(IList<>))
            {
                // A null list writes total length 0, the same as an empty list; the readers build
                // an empty list in both cases, so null is not restored.
                if (data == null)
                {
                    var listDataIsEmptyBytes = BitConverter.GetBytes(0);
                    if (BitConverter.IsLittleEndian)
                        Array.Reverse(listDataIsEmptyBytes);

                    bytes[i] = listDataIsEmptyBytes;
                }
                else
                {
                    var list = (IList)data;

                    var childBytesArray = new byte[list.Count][];
                    int j = 0;
                    int listTotalLength = 0;

                    // Children that fail the Serializable check are logged and skipped without
                    // advancing j, leaving null slots at the end of childBytesArray that Combine
                    // ignores.
                    foreach (var child in list)
                    {
                        if (child.GetType().GetInterface("Serializable") == null)
                        {
                            UnityEngine.Debug.LogError("list child is not Serializable!!!");
                            continue;
                        }

                        var childBytes = ObjectToBytes(child);
                        var childLengthBytes = BitConverter.GetBytes(childBytes.Length);
                        if (BitConverter.IsLittleEndian)
                            Array.Reverse(childLengthBytes);

                        childBytesArray[j] = CombineBecomeOne(childLengthBytes, childBytes);

                        // The total counts each child's 4-byte prefix plus its body. Example:
                        // children of 8 and 12 bytes give (4+8)+(4+12) = 28.
                        listTotalLength += childBytes.Length + 4;
                        j++;
                    }

                    var listLengthBytes = BitConverter.GetBytes(listTotalLength);
                    if (BitConverter.IsLittleEndian)
                        Array.Reverse(listLengthBytes);

                    var childBytesArrayCombined = Combine(childBytesArray);
                    bytes[i] = CombineBecomeOne(listLengthBytes, childBytesArrayCombined);
                }
            }
        }

        return Combine(bytes);
    }


    /// <summary>
    /// Stores the buffer in the static importBytes and decodes from startedIndex; this must run
    /// before BytesToObjectFast or BytesToString, which read the stored buffer.
    /// </summary>
    public static object BytesToObjectFastNew( byte[] importBytesNeedSwitch, Type importType, int startedIndex , int lengthTotal)
    {
        importBytes = importBytesNeedSwitch;
        return BytesToObjectFast(importType, startedIndex, lengthTotal);
    }
    /// <summary>
    /// Decodes in place from the shared buffer, moving index forward instead of copying sub-arrays;
    /// nested objects and list children recurse with their start offset. Returns null when the
    /// stored buffer is empty, and a field skipped because of a zero length keeps its default.
    /// </summary>
    public static object BytesToObjectFast( Type importType , int startedIndex, int lengthTotal)
    {
        if (importBytes.Length == 0)
        {
            return null;
        }
        var datas = importType.GetFields(BindingFlags.Public | BindingFlags.Instance);
        // Activator.CreateInstance needs a public parameterless constructor or a value type. Each
        // value is set through objDatas[i], relying on objDatas naming the same field as datas at
        // every position.
        var obj = Activator.CreateInstance(importType);
        var objDatas = obj.GetType().GetFields();

        int index = startedIndex;

        for (int i = 0; i < datas.Length; ++i)
        {
            if (datas[i].FieldType == typeof(Int32))
            {
                Int32 res;
                     // Reads the four bytes at index most-significant first, the order
                     // ObjectToBytes writes them.
                     res = GetIntFromByte(importBytes[index], importBytes[index+1], importBytes[index+2], importBytes[index+3]);
                objDatas[i].SetValue(obj, res);
                index += 4;
            }
            else if (datas[i].FieldType == typeof(DateTime))
            {
                objDatas[i].SetValue(obj, GetDateTimeFromBytes(importBytes, index));
                index += 8;
            }
            else if (datas[i].FieldType == typeof(Single))
            {
                 // Copying into the scratch array lets the bytes be reversed without altering
                 // importBytes.
                 Array.Copy(importBytes, index, dataByteFast, 0, 4);
    
                if (BitConverter.IsLittleEndian)
                    Array.Reverse(dataByteFast);

                objDatas[i].SetValue(obj, BitConverter.ToSingle(dataByteFast, 0));

                index += 4;
            }
           
            else if (datas[i].FieldType == typeof(string))
            {
                var stringDataLength = GetLengthFromBytes(importBytes, index);
                index += 4;

                
                if (stringDataLength != 0)
                {
                    var stringDataBytes = new byte[stringDataLength];
                    Array.Copy(importBytes, index, stringDataBytes, 0, stringDataLength);
                    objDatas[i].SetValue(obj, Encoding.UTF8.GetString(stringDataBytes));
                }
                // Advancing by the length even when it is 0 keeps index on the next field's
                // prefix.
                index += stringDataLength;
            }
            else if (datas[i].FieldType.GetInterface("Serializable") != null)
            {
                var serializableDataLength = GetLengthFromBytes(importBytes, index);
                index += 4;

                if (serializableDataLength != 0)
                {
   
                    // Recurses on the same shared buffer from the nested body's start; index then
                    // moves past that body by its prefix length.
                    objDatas[i].SetValue(obj, BytesToObjectFast(datas[i].FieldType ,index , serializableDataLength));
                }
                index += serializableDataLength;
            }
            else if (datas[i].FieldType.IsGenericType && datas[i].FieldType.GetGenericTypeDefinition() == typeof(IList<>))
            {
                var listChildType = datas[i].FieldType.GetGenericArguments()[0];

                // A concrete List<T> is always built, which can be assigned to the IList<T> field.
                var list = (IList)typeof(List<>).MakeGenericType(listChildType).GetConstructor(Type.EmptyTypes).Invoke(null);
                var listTotalLength = GetLengthFromBytes(importBytes, index);

                index += 4;

                if (listTotalLength > 0)
                {
                    // Each pass consumes one child's 4-byte prefix and body; with a total of 28
                    // and children of 8 and 12 bytes, 28 - 12 = 16, then 16 - 16 = 0 ends the
                    // loop.
                    while(listTotalLength > 0)
                    { 
                        var childDataLength = GetLengthFromBytes(importBytes, index);
                        index += 4;
                        var childObj = BytesToObjectFast(listChildType, index, childDataLength); 
                        listTotalLength -= 4 + childDataLength;
                        index += childDataLength;
                        list.Add(childObj);
                    }
                }

                objDatas[i].SetValue(obj, list);
            }
        }
        return obj;
    }

    /// <summary>
    /// Formats the given range of the stored buffer as uppercase hex, two characters per byte, so
    /// bytes 0x0A, 0xFF give 0AFF. BytesToObjectFastNew must have stored a buffer first.
    /// </summary>
    public static string BytesToString(int startedIndex, int lengthTotal)
    {

        StringBuilder sb = new StringBuilder();
        for (int i = startedIndex; i < startedIndex + lengthTotal; i++)
        {
            sb.AppendFormat("{0:X2}", importBytes[i]);

        }
        return sb.ToString();

    

    }  

    /// <summary>
    /// Same layout as BytesToObjectFast, but the parameter shadows the static buffer and each
    /// nested object or list child is copied into its own array and decoded from index 0, so no
    /// static field is read or written.
    /// </summary>
    public static object BytesToObject(byte[] importBytes , Type importType)
    {
        if (importBytes.Length == 0)
        {
            return null;
        }
        var datas = importType.GetFields(BindingFlags.Public | BindingFlags.Instance);
        var obj = Activator.CreateInstance(importType);
        var objDatas = obj.GetType().GetFields();

        int index = 0;
        for (int i = 0; i < datas.Length; ++i)
        {
            if (datas[i].FieldType == typeof(Int32))
            {
                var res = new byte[4];
                Array.Copy(importBytes, index, res, 0, 4);

                if (BitConverter.IsLittleEndian)
                    Array.Reverse(res);

                objDatas[i].SetValue(obj, BitConverter.ToInt32(res, 0));
                index += 4;
            }
            else if (datas[i].FieldType == typeof(Single))
            {
                var res = new byte[4];
                Array.Copy(importBytes, index, res, 0, 4);
                if (BitConverter.IsLittleEndian)
                    Array.Reverse(res);

                objDatas[i].SetValue(obj, BitConverter.ToSingle(res, 0));

                index += 4;
            }
            else if (datas[i].FieldType == typeof(DateTime))
            {
                objDatas[i].SetValue(obj, GetDateTimeFromBytes(importBytes, index));
                index += 8;
            }
            else if (datas[i].FieldType == typeof(string))
            {
                var stringDataLength = GetLengthFromBytes(importBytes, index);
                index += 4;

                if (stringDataLength != 0)
                {
                    var stringDataBytes = new byte[stringDataLength];
                    Array.Copy(importBytes, index, stringDataBytes, 0, stringDataLength);

                    objDatas[i].SetValue(obj, Encoding.UTF8.GetString(stringDataBytes));
                }
                index += stringDataLength;
            }
            else if (datas[i].FieldType.GetInterface("Serializable") != null)
            {
                var serializableDataLength = GetLengthFromBytes(importBytes, index);
                index += 4;

                if (serializableDataLength != 0)
                {
                    var serializableDataBytes = new byte[serializableDataLength];
                    // Copying the nested span lets the recursive call start at index 0 with a
                    // buffer holding only that object.
                    Array.Copy(importBytes, index, serializableDataBytes, 0, serializableDataLength);

                    objDatas[i].SetValue(obj, BytesToObject(serializableDataBytes, datas[i].FieldType));
                }
                index += serializableDataLength;
            }
            else if (datas[i].FieldType.IsGenericType && datas[i].FieldType.GetGenericTypeDefinition() == typeof(IList<>))
            {
                var listChildType = datas[i].FieldType.GetGenericArguments()[0];
                var list = (IList)typeof(List<>).MakeGenericType(listChildType).GetConstructor(Type.EmptyTypes).Invoke(null);

                var listTotalLength = GetLengthFromBytes(importBytes, index);
                index += 4;

                if (listTotalLength > 0)
                {

                    while(listTotalLength > 0)
                    { 
                        var childDataLength = GetLengthFromBytes(importBytes, index);
                        index += 4; 
                        var childDataBytes = new byte[childDataLength];
                        Array.Copy(importBytes, index, childDataBytes, 0, childDataLength);
                        index += childDataLength;
                        var childObj = BytesToObject(childDataBytes, listChildType);

                        // Subtracting the prefix and body keeps the remaining total in step with
                        // index, as in the 28 to 16 to 0 example above.
                        listTotalLength -= 4 + childDataLength;
                        list.Add(childObj);
                    }
                  
                }

                objDatas[i].SetValue(obj, list);
            }
        }
        return obj;
    }

    /// <summary>
    /// Reverses the 8-byte big-endian value, adds back the 28,800,000 subtracted on write and
    /// converts milliseconds to ticks by multiplying by 10,000. A stored 0 gives 28,800,000 ms,
    /// i.e. 1970-01-01 08:00 again. The result has DateTimeKind.Unspecified.
    /// </summary>
    static DateTime GetDateTimeFromBytes(byte[] importBytes, int index)
    {
        var timeLength = new byte[8];
        Array.Copy(importBytes, index, timeLength, 0, 8);

        if (BitConverter.IsLittleEndian)
            Array.Reverse(timeLength);
        var BytesValue = ((BitConverter.ToInt64(timeLength, 0) + 28800000) * 10000);

        TimeSpan spanTime = new TimeSpan(BytesValue);
        DateTime startTime = new DateTime(1970, 1, 1);
        return startTime.Add(spanTime);
    }

    /// <summary>
    /// Length prefixes use the same 4-byte big-endian encoding as Int32 fields.
    /// </summary>
    static int GetLengthFromBytes(byte[] importBytes, int index)
    {
        return GetIntFromByte(importBytes[index], importBytes[index + 1], importBytes[index + 2], importBytes[index + 3]);
    }
    /// <summary>
    /// Assembles the bytes most-significant first. A first byte of 0x80 or more sets the sign bit,
    /// so FF FF FF FF gives -1, matching how BitConverter encodes negative values.
    /// </summary>
    static int GetIntFromByte(byte firstPostion, byte secondPostion, byte thirdPostion, byte forthPostion)
    {
        return ((firstPostion & 0xff) << 24) | ((secondPostion & 0xff) << 16) | ((thirdPostion & 0xff) << 8) | (forthPostion & 0xff);

      
    }
  

    /// <summary>
    /// Sums only the non-null arrays, then copies them in order; null entries come from unsupported
    /// field types or skipped list children and add no bytes.
    /// </summary>
    static byte[] Combine(params byte[][] arrays)
    {
        int totalLength = 0;
        foreach (byte[] array in arrays)
        {
            if (array == null)
                continue;
            totalLength += array.Length;
        }

        byte[] combinedArray = new byte[totalLength];
        int startIndex = 0;

        foreach (byte[] array in arrays)
        {
            if (array == null)
                continue;
            Buffer.BlockCopy(array, 0, combinedArray, startIndex, array.Length);
            startIndex += array.Length;
        }

        return combinedArray;
    }

    /// <summary>
    /// Concatenates first then second into a new array, which is how every 4-byte length prefix is
    /// put in front of its body. Neither argument may be null, since Length is read on both.
    /// </summary>
    public static byte[] CombineBecomeOne(byte[] first, byte[] second)
    {
        var bytes = new byte[first.Length + second.Length];
        Buffer.BlockCopy(first, 0, bytes, 0, first.Length);
        Buffer.BlockCopy(second, 0, bytes, first.Length, second.Length);

        return bytes;
    }
    
}
