using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace AMF
{
    /// <summary>
    /// Turns the values that the AMF3 reader gives (int, double, string, bool, DateTime, byte[],
    /// object[], AMFObject) into the types of the fields that take them.
    /// </summary>
    public static class AMFConvert
    {
        /// <summary>
        /// The value as the target type: numbers and strings convert, enums take their number or
        /// name, arrays fill arrays and lists, an AMFObject fills a dictionary or the fields of a
        /// new object of the target class.
        /// </summary>
        public static object ChangeType(object value, Type target)
        {
            if (target == null || target == typeof(object))
                return value;

            if (value == null)
                return target.IsValueType && Nullable.GetUnderlyingType(target) == null ? Activator.CreateInstance(target) : null;

            Type underlying = Nullable.GetUnderlyingType(target);
            if (underlying != null)
                target = underlying;

            if (target.IsInstanceOfType(value))
                return value;

            if (target.IsEnum)
            {
                string text = value as string;
                if (text != null)
                    return Enum.Parse(target, text, true);
                return Enum.ToObject(target, Convert.ToInt64(value, CultureInfo.InvariantCulture));
            }

            if (target == typeof(string))
                return Convert.ToString(value, CultureInfo.InvariantCulture);

            if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(target))
                return Convert.ChangeType(value, target, CultureInfo.InvariantCulture);

            IList list = value as IList;
            if (list != null)
                return ToList(list, target);

            IDictionary members = value as IDictionary;
            if (members != null)
            {
                if (IsDictionaryType(target))
                    return ToDictionary(members, target);
                return Fill(members, CreateInstance(target));
            }

            throw new InvalidCastException("AMF: cannot convert " + value.GetType().Name + " to " + target.Name);
        }

        /// <summary>
        /// Sets each member whose name is a field of the target to its value, converted to the
        /// field's type; other members are left out. Returns the target.
        /// </summary>
        public static object Fill(IDictionary members, object target)
        {
            AMFClassInfo info = AMFClassInfo.Get(target.GetType());
            foreach (DictionaryEntry entry in members)
            {
                FieldInfo field = info.Find(entry.Key.ToString());
                if (field != null)
                    field.SetValue(target, ChangeType(entry.Value, field.FieldType));
            }
            return target;
        }

        /// <summary>
        /// A new object of the class: by its parameterless constructor where it has one, else
        /// with its fields at their defaults.
        /// </summary>
        public static object CreateInstance(Type type)
        {
            if (type.IsValueType || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                return Activator.CreateInstance(type, true);
            return RuntimeHelpers.GetUninitializedObject(type);
        }

        private static object ToList(IList items, Type target)
        {
            if (target.IsArray)
            {
                Type element = target.GetElementType();
                Array array = Array.CreateInstance(element, items.Count);
                for (int i = 0; i < items.Count; i++)
                    array.SetValue(ChangeType(items[i], element), i);
                return array;
            }

            Type elementType = typeof(object);
            Type listType = target;
            if (target.IsGenericType)
            {
                Type[] args = target.GetGenericArguments();
                if (args.Length == 1)
                {
                    elementType = args[0];
                    if (target.IsInterface)
                        listType = typeof(List<>).MakeGenericType(elementType);
                }
            }
            else if (target.IsInterface)
            {
                listType = typeof(ArrayList);
            }

            IList result = (IList)Activator.CreateInstance(listType);
            foreach (object item in items)
                result.Add(ChangeType(item, elementType));
            return result;
        }

        private static bool IsDictionaryType(Type target)
        {
            if (typeof(IDictionary).IsAssignableFrom(target))
                return true;
            return target.IsGenericType && target.GetGenericTypeDefinition() == typeof(IDictionary<,>);
        }

        private static object ToDictionary(IDictionary members, Type target)
        {
            Type keyType = typeof(object);
            Type valueType = typeof(object);
            Type dictType = target;
            if (target.IsGenericType)
            {
                Type[] args = target.GetGenericArguments();
                keyType = args[0];
                valueType = args[1];
                if (target.IsInterface)
                    dictType = typeof(Dictionary<,>).MakeGenericType(keyType, valueType);
            }
            else if (target.IsInterface)
            {
                dictType = typeof(Hashtable);
            }

            IDictionary result = (IDictionary)Activator.CreateInstance(dictType);
            foreach (DictionaryEntry entry in members)
                result[ChangeType(entry.Key, keyType)] = ChangeType(entry.Value, valueType);
            return result;
        }
    }
}
