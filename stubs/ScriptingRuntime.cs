// A small replacement for the scripting runtime that the converted scripts call by name
// (Boo.Lang.Runtime and UnityScript.Lang): late-bound member access, calls and operators, done
// by reflection over public members.
using System;
using System.Reflection;

namespace Boo.Lang.Runtime
{
    /// <summary>
    /// The binary operator stub handles only addition, subtraction, division and the four order
    /// comparisons. Any other name, op_Multiply included, throws an ArgumentException here, unlike
    /// Boo's runtime, which also handles multiplication.
    /// </summary>
    public static class RuntimeServices
    {
        const BindingFlags Members = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy;

        /// <summary>A public field or property, instance or static.</summary>
        public static object GetProperty(object target, string name)
        {
            Type type = target.GetType();
            PropertyInfo p = type.GetProperty(name, Members);
            if (p != null) return p.GetValue(target, null);
            FieldInfo f = type.GetField(name, Members);
            if (f != null) return f.GetValue(target);
            throw new MissingMemberException(type.Name, name);
        }

        /// <summary>Writes the member, converting the value to its type.</summary>
        public static object SetProperty(object target, string name, object value)
        {
            Type type = target.GetType();
            PropertyInfo p = type.GetProperty(name, Members);
            FieldInfo f = p == null ? type.GetField(name, Members) : null;
            if (p == null && f == null) throw new MissingMemberException(type.Name, name);
            object converted = Coerce(value, p != null ? p.PropertyType : f.FieldType);
            if (p != null) p.SetValue(target, converted, null);
            else f.SetValue(target, converted);
            return converted;
        }

        /// <summary>The element at args[0] of the array member.</summary>
        public static object GetSlice(object target, string name, object[] args)
        {
            return ((Array)GetProperty(target, name)).GetValue(Convert.ToInt32(args[0]));
        }

        /// <summary>Calls the public method of that name whose parameters take the arguments.</summary>
        public static object Invoke(object target, string name, object[] args)
        {
            foreach (MethodInfo m in target.GetType().GetMethods(Members))
            {
                if (m.Name != name) continue;
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length != args.Length) continue;
                bool fits = true;
                for (int i = 0; i < ps.Length && fits; i++)
                    fits = args[i] == null ? !ps[i].ParameterType.IsValueType : ps[i].ParameterType.IsInstanceOfType(args[i]) || IsNumber(args[i]) && IsNumber(ps[i].ParameterType);
                if (!fits) continue;
                var call = new object[args.Length];
                for (int i = 0; i < args.Length; i++) call[i] = Coerce(args[i], ps[i].ParameterType);
                return m.Invoke(target, call);
            }
            throw new MissingMethodException(target.GetType().Name, name);
        }

        static bool IsNumber(object o) { return o is int || o is float || o is double || o is long || o is short || o is byte; }
        static bool IsNumber(Type t) { return t == typeof(int) || t == typeof(float) || t == typeof(double) || t == typeof(long); }

        /// <summary>Arithmetic and comparison on boxed numbers: two ints stay int, otherwise single.</summary>
        public static object InvokeBinaryOperator(string operatorName, object lhs, object rhs)
        {
            if (!IsNumber(lhs) || !IsNumber(rhs)) throw new ArgumentException(operatorName + " needs numbers");
            if (lhs is int && rhs is int)
            {
                int a = (int)lhs, b = (int)rhs;
                switch (operatorName)
                {
                    case "op_Addition": return a + b;
                    case "op_Subtraction": return a - b;
                    case "op_Division": return a / b;
                }
            }
            float x = Convert.ToSingle(lhs), y = Convert.ToSingle(rhs);
            switch (operatorName)
            {
                case "op_GreaterThan": return x > y;
                case "op_LessThan": return x < y;
                case "op_GreaterThanOrEqual": return x >= y;
                case "op_LessThanOrEqual": return x <= y;
                case "op_Addition": return x + y;
                case "op_Subtraction": return x - y;
                case "op_Division": return x / y;
            }
            throw new ArgumentException(operatorName);
        }

        /// <summary>Numbers compare by value across int and float; anything else by Equals.</summary>
        public static bool EqualityOperator(object lhs, object rhs)
        {
            if (IsNumber(lhs) && IsNumber(rhs)) return Convert.ToDouble(lhs) == Convert.ToDouble(rhs);
            return lhs == null ? rhs == null : lhs.Equals(rhs);
        }

        public static bool ToBool(object value)
        {
            if (value is bool) return (bool)value;
            if (IsNumber(value)) return Convert.ToDouble(value) != 0;
            return value != null;
        }

        public static object Coerce(object value, Type toType)
        {
            if (value == null || toType.IsInstanceOfType(value)) return value;
            if (toType == typeof(string)) return value.ToString();
            return Convert.ChangeType(value, toType);
        }

        public static float UnboxSingle(object value) { return Convert.ToSingle(value); }
        public static int UnboxInt32(object value) { return Convert.ToInt32(value); }
        public static bool UnboxBoolean(object value) { return (bool)value; }
    }
}

namespace UnityScript.Lang
{
    using Boo.Lang.Runtime;

    public static class UnityRuntimeServices
    {
        public static object GetProperty(object target, string name) { return RuntimeServices.GetProperty(target, name); }

        public static object Invoke(object target, string name, object[] args, Type scriptBaseType)
        {
            return RuntimeServices.Invoke(target, name, args);
        }

        public abstract class ValueTypeChange
        {
            internal abstract void Propagate();
        }

        /// <summary>A value-type member read out, changed, and to be written back to its owner.</summary>
        public class MemberValueTypeChange : ValueTypeChange
        {
            readonly object target;
            readonly string member;
            readonly object value;

            public MemberValueTypeChange(object target, string member, object value)
            {
                this.target = target;
                this.member = member;
                this.value = value;
            }

            internal override void Propagate()
            {
                if (this.value != null && this.value.GetType().IsValueType) RuntimeServices.SetProperty(this.target, this.member, this.value);
            }
        }

        public static void PropagateValueTypeChanges(ValueTypeChange[] changes)
        {
            foreach (ValueTypeChange change in changes) change.Propagate();
        }
    }
}
