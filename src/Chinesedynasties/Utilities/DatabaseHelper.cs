/*
 * Reads private fields of the game's unit database by name through reflection. 组 fetches the live
 * database, looks up the named field with GetField and casts the value to List<T>. It returns null
 * when the field is missing or holds a different type.
 */
using System.Collections.Generic;
using System.Reflection;
using Landfall.TABS;
using UnityEngine;
namespace Chinesedynasties.Utilities
{
    public class DatabaseHelper
    {
            public static List<T> 组<T>(string key)=> ReflectionExtensions.GetField<LandfallUnitDatabase>(LandfallUnitDatabase.GetDatabase(), key) as List<T>;
            public static UnitBlueprint ReturnBlueprint(UnitBlueprint blueprint, int index)
            {
                index += 1;
                return blueprint;
            }
    }
    public static class ReflectionExtensions
    {
        public static object GetField<T>(this T self, string name) where T : class
        {
            // Only fields declared on T itself are searched, of any visibility, instance or
            // static, with the name matched ignoring case. T is the compile-time type argument,
            // not the object's runtime type.
            FieldInfo fieldInfo = typeof(T).GetField(name, BindingFlags.IgnoreCase | BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy);
            if (fieldInfo != null)
            {
                return fieldInfo.GetValue(self);
            }
            return null;
        }
    }
}
