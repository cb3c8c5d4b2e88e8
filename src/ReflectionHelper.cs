/*
 * Reaches non-public instance members through reflection: it invokes a parameterless generic
 * method closed over a given type, and reads or writes a non-public field found on the runtime
 * type or any of its base classes.
 */
using System;
using System.Linq;
using System.Reflection;

namespace EdmGen.Lib
{
    class ReflectionHelper
    {
        public static object InvokeGenericNonPublicNoParams(object o, string methodName, Type genericArgument)
        {
            // Single throws unless exactly one non-public instance method with this name takes no
            // parameters, so overloads with parameters are filtered out first.
            var methodInfo = o.GetType().GetMethods(BindingFlags.NonPublic | BindingFlags.Instance)
                .Where(mi => mi.Name == methodName && mi.GetParameters().Count() == 0)
                .Single()
                .MakeGenericMethod(genericArgument);

            return methodInfo.Invoke(o, null);
        }

        private static FieldInfo GetFieldWithInheritance(Type type, string fieldName, BindingFlags bindingFlags)
        {
            FieldInfo fi = type.GetField(fieldName, bindingFlags);
            // GetField on a derived type does not return private fields declared in base classes,
            // so the search walks up and stops before System.Object; if the field is found
            // nowhere, the result is null and the callers' GetValue or SetValue throws.
            if (fi == null && type.BaseType != typeof(object))
            {
                fi =  GetFieldWithInheritance(type.BaseType, fieldName, bindingFlags);
            }
            return fi;
        }

        public static object GetFieldNonPublic(object o, string fieldName)
        {
            var fi = GetFieldWithInheritance(o.GetType(), fieldName, BindingFlags.NonPublic | BindingFlags.Instance);
            return fi.GetValue(o);
        }

        public static void SetFieldNonPublic(object o, string fieldName, object value)
        {
            var fi = GetFieldWithInheritance(o.GetType(), fieldName, BindingFlags.NonPublic | BindingFlags.Instance);
            fi.SetValue(o, value);
        }

    }
}
