// Stand-in for uLua's CodeGeneration: delegates and objects made from Lua functions and tables.
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;

namespace LuaInterface
{
    public class CodeGeneration
    {
        public static readonly CodeGeneration Instance = new CodeGeneration();

        // A delegate of type delegateType whose body calls the Lua function with its arguments
        // and converts the first result to the return type.
        public Delegate GetDelegate(Type delegateType, LuaFunction func)
        {
            if (func == null) return null;
            MethodInfo invoke = delegateType.GetMethod("Invoke");
            ParameterExpression[] ps = Array.ConvertAll(invoke.GetParameters(), p => Expression.Parameter(p.ParameterType, p.Name));
            Expression args = Expression.NewArrayInit(typeof(object), Array.ConvertAll(ps, p => (Expression)Expression.Convert(p, typeof(object))));
            Expression call = Expression.Call(Expression.Constant(func), typeof(LuaFunction).GetMethod("Call"), args);
            Expression body = invoke.ReturnType == typeof(void) ? call
                : Expression.Convert(Expression.Call(typeof(CodeGeneration).GetMethod("FirstResult", BindingFlags.NonPublic | BindingFlags.Static),
                    call, Expression.Constant(invoke.ReturnType, typeof(Type))), invoke.ReturnType);
            return Expression.Lambda(delegateType, body, ps).Compile();
        }

        static object FirstResult(object[] r, Type t)
        {
            object o = r != null && r.Length > 0 ? r[0] : null;
            if (o == null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t.IsInstanceOfType(o)) return o;
            if (t.IsEnum) return Enum.ToObject(t, Convert.ToInt64(o));
            return Convert.ChangeType(o, t, System.Globalization.CultureInfo.InvariantCulture);
        }

        // An instance of klass (public parameterless constructor) whose public fields and properties
        // are set from the table's entries of the same name.
        public object GetClassInstance(Type klass, LuaTable table)
        {
            object o = Activator.CreateInstance(klass);
            if (table == null) return o;
            foreach (KeyValuePair<object, object> kv in table.ToDictionary())
            {
                string name = kv.Key as string;
                if (name == null) continue;
                FieldInfo f = klass.GetField(name);
                PropertyInfo p = f == null ? klass.GetProperty(name) : null;
                Type t = f != null ? f.FieldType : p != null && p.CanWrite ? p.PropertyType : null;
                if (t == null) continue;
                object v = kv.Value;
                if (v != null && !t.IsInstanceOfType(v))
                {
                    if (typeof(Delegate).IsAssignableFrom(t) && v is LuaFunction) v = GetDelegate(t, (LuaFunction)v);
                    else v = FirstResult(new[] { v }, t);
                }
                if (f != null) f.SetValue(o, v); else p.SetValue(o, v, null);
            }
            return o;
        }
    }
}
