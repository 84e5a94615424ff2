/*
 * Clears value-change listeners from every bindable data member held in the fields of a singleton
 * subclass. Both public entry points scan the concrete type's instance fields by reflection and
 * route each field by its declared type: an array whose element type implements IBindDataBase, a
 * dictionary whose value type does, or a single IBindDataBase field. The private helpers then read
 * the field's current value and either call RemoveEvent(target) to drop one listener's callbacks
 * or call RemoveALLEvent to drop every callback. Fields of any other type are left untouched.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using System.Reflection;

///<summary>
///数据观察者基类
///规定数据类型和功能
///继承这个类的所有字段都是数据观察者，直接从字段获取数据
/// </summary>
public abstract class AbstractDataNotify<T>:BrireRel.SingleTon<T> where T : BrireRel.SingleTon<T>, new()
{
    public void RemoveAllListeningByObject(object target)
    {
        // Fields are looked up on the runtime subclass, and both visibility flags are passed so
        // that private data fields are found as well as public ones.
        var temps = this.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        foreach (var temp in temps)
        {
            ///获取该类型的数据
            Type tempType = temp.FieldType;
            //数组
            if (typeof(IList).IsAssignableFrom(tempType))
            {
                //首先判断是不是需要添加数据的集合
                if (typeof(IBindDataBase).IsAssignableFrom(tempType.GetElementType()))
                {
                    RemoveArrayAllListeningByObject(target, temp);
                }
            }
            //字典
            else if (typeof(IDictionary).IsAssignableFrom(tempType))
            {
                // Index 1 is the value type of a generic dictionary such as Dictionary<string,
                // BaseData<int>>; only the values hold listeners, so the keys are ignored.
                Type[] types = tempType.GetGenericArguments();
                if (typeof(IBindDataBase).IsAssignableFrom(types[1]))
                {
                    RemoveDictionaryAllListeningByObject(target, temp);
                }
            }
            else if (typeof(IBindDataBase).IsAssignableFrom(tempType))
            {
                RemoveAllListeningByObject(target, temp);
            }
        }
    }

    private void RemoveArrayAllListeningByObject(object target, FieldInfo temp)
    {
        var array = temp.GetValue(this) as IList;
        for (int i = 0; i < array.Count; i++)
        {
            // Each element is cast to IBindDataBase and told to forget every callback registered
            // under target.
            var data = array[i] as IBindDataBase;
            data.RemoveEvent(target);
        }
    }

    private void RemoveDictionaryAllListeningByObject(object target, FieldInfo temp)
    {
        var dictionary = temp.GetValue(this) as IDictionary;
        // Iterating Values leaves the dictionary itself unchanged and only clears entries inside
        // each value's own callback map.
        foreach (var value in dictionary.Values)
        {
            var data = value as IBindDataBase;
            data.RemoveEvent(target);
        }
    }

    /// <summary>
    /// Uses the same routing as RemoveAllListeningByObject, but every callback on every data member
    /// is removed, whoever registered it.
    /// </summary>
    public void RemoveAllListening()
    {
        var temps = this.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        foreach (var temp in temps)
        {
            ///获取该类型的数据
            Type tempType = temp.FieldType;
            //数组
            if (typeof(IList).IsAssignableFrom(tempType))
            {
                //首先判断是不是需要添加数据的集合
                if (typeof(IBindDataBase).IsAssignableFrom(tempType.GetElementType()))
                {
                    RemoveArrayAllListening(temp);
                }
            }
            //字典
            else if (typeof(IDictionary).IsAssignableFrom(tempType))
            {
                Type[] types = tempType.GetGenericArguments();
                if (typeof(IBindDataBase).IsAssignableFrom(types[1]))
                {
                    RemoveDictionaryAllListening(temp);
                }
            }
            else if (typeof(IBindDataBase).IsAssignableFrom(tempType))
            {
                RemoveAllListening(temp);
            }
        }
    }

    private void RemoveArrayAllListening(FieldInfo temp)
    {
        var array = temp.GetValue(this) as IList;
        for (int i = 0; i < array.Count; i++)
        {
            var data = array[i] as IBindDataBase;
            data.RemoveALLEvent();
        }
    }

    private void RemoveDictionaryAllListening(FieldInfo temp)
    {
        var dictionary = temp.GetValue(this) as IDictionary;
        foreach (var value in dictionary.Values)
        {
            var data = value as IBindDataBase;
            data.RemoveALLEvent();
        }
    }

    private void RemoveAllListeningByObject(object target, FieldInfo temp)
    {
        // Handles a single data field by removing the target key from that member's callback map.
        var data = temp.GetValue(this) as IBindDataBase;
        data.RemoveEvent(target);
    }

    private void RemoveAllListening(FieldInfo temp)
    {
        var data = temp.GetValue(this) as IBindDataBase;
        data.RemoveALLEvent();
    }
}
