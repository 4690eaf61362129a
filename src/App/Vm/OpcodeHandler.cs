using System;
using System.Reflection;

namespace App.Vm
{
    /// <summary>
    /// Base of every opcode handler. Tokens and type indexes are resolved against the module that
    /// defines the handlers.
    /// </summary>
    public abstract class OpcodeHandler
    {
        public abstract string GetOpcodeName();

        /// <summary>
        /// Handlers that only name themselves keep this, so running them stops the run.
        /// </summary>
        public virtual void Execute(VmContext vmContext, Instruction instruction, out ExecutionState state)
        {
            throw new NotSupportedException(GetOpcodeName());
        }

        protected MethodBase ResolveMethod(int token)
        {
            return typeof(OpcodeHandler).Module.ResolveMethod(token);
        }

        protected Type ResolveType(int token)
        {
            return typeof(OpcodeHandler).Module.ResolveType(token);
        }

        protected Type ResolveTypeByIndex(int index)
        {
            return typeof(OpcodeHandler).Module.GetTypes()[index];
        }

        /// <summary>
        /// Pops one value for each parameter; the last parameter's value is on top.
        /// </summary>
        public static ParameterMap BuildParameterMap(VmContext vmContext, ParameterInfo[] parameters)
        {
            StackValue[] values = new StackValue[parameters.Length];
            for (int i = parameters.Length - 1; i >= 0; i--)
            {
                values[i] = vmContext.Stack.Pop();
            }
            return new ParameterMap(vmContext, values);
        }
    }

    /// <summary>
    /// The values popped for a call, in parameter order.
    /// </summary>
    public class ParameterMap
    {
        private VmContext _vmContext;
        private StackValue[] _values;

        public ParameterMap(VmContext vmContext, StackValue[] values)
        {
            _vmContext = vmContext;
            _values = values;
        }

        /// <summary>
        /// Null when there are no parameters. An IndexRange gives the argument it points at, and a
        /// primitive value of another type than its parameter's is converted to that type.
        /// </summary>
        public object[] GetArguments(ParameterInfo[] parameters)
        {
            if (parameters.Length == 0)
            {
                return null;
            }
            object[] arguments = new object[parameters.Length];
            for (int i = 0; i < parameters.Length; i++)
            {
                object value = _values[i].GetValue();
                IndexRange address = value as IndexRange;
                if (address != null)
                {
                    value = _vmContext.Arguments.GetAt(address.Low);
                }
                Type type = parameters[i].ParameterType;
                if (type.IsByRef)
                {
                    type = type.GetElementType();
                }
                if (value != null && value.GetType() != type && value.GetType().IsPrimitive && type.IsPrimitive)
                {
                    value = Convert.ChangeType(value, type);
                }
                arguments[i] = value;
            }
            return arguments;
        }

        /// <summary>
        /// Stores each argument that was passed by address back into the context's arguments, so
        /// a ref or out parameter reaches them.
        /// </summary>
        public void WriteBack(VmContext vmContext, object[] arguments)
        {
            for (int i = 0; i < _values.Length; i++)
            {
                IndexRange address = _values[i].GetValue() as IndexRange;
                if (address != null)
                {
                    vmContext.Arguments[address.Low] = arguments[i];
                }
            }
        }
    }
}
