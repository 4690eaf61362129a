/*
 * Resolves a method or constructor from the Int32 operand token, collects its arguments through a
 * ParameterMap, invokes it by reflection and pushes any non-null result. A void method and a null
 * return both push nothing, so the stack depth after the call depends on the returned value.
 */
using System;
using System.Reflection;

namespace App.Vm
{
    public class InvokeMethod : OpcodeHandler
    {
        public override string GetOpcodeName()
        {
            return this.GetType().Name;
        }

        public override void Execute(VmContext vmContext, Instruction instruction, out ExecutionState state)
        {
            int token = (int)instruction.Operand.GetValue();
            MethodBase method = this.ResolveMethod(token);
            ParameterMap parameterMap = OpcodeHandler.BuildParameterMap(vmContext, method.GetParameters());
            object[] arguments = parameterMap.GetArguments(method.GetParameters());
            object result = null;

            ConstructorInfo constructor = method as ConstructorInfo;
            if (constructor != null)
            {
                // For a static constructor, the MethodBase overload is used with no target object.
                if (method.IsStatic)
                {
                    result = constructor.Invoke(null, arguments);
                }
                else if (arguments != null)
                {
                    result = constructor.Invoke(arguments);
                }
                else if (constructor.DeclaringType.GetMethod(".cctor") != null)
                {
                    result = Activator.CreateInstance(constructor.DeclaringType, (object[])null);
                }
                else
                {
                    result = constructor.Invoke(arguments);
                }
            }
            else
            {
                // An instance method's target is the value beneath its arguments.
                result = method.Invoke(method.IsStatic ? null : vmContext.Stack.Pop().GetValue(), arguments);
            }

            // Runs after the call, when reflection has left updated ref and out values in the same
            // arguments array, and before the result is pushed.
            parameterMap.WriteBack(vmContext, arguments);

            if (result != null)
            {
                vmContext.Stack.Push(result);
            }

            state = ExecutionState.Continue;
            vmContext.Pc++;
        }
    }
}
