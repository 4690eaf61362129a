using System;

using App.Vm;

namespace App.Vm
{
    /// <summary>
    /// Pops one numeric value and pushes it as a double. The instruction operand is read but has no
    /// effect on the result.
    /// </summary>
    public class ConvertToDouble : OpcodeHandler
    {
        public override string GetOpcodeName()
        {
            return this.GetType().Name;
        }

        public override void Execute(VmContext vmContext, Instruction instruction, out ExecutionState state)
        {
            // The operand is unboxed as int, so it must hold an Int32 even though the value is
            // never used.
            int opValue = (int)instruction.Operand.GetValue();
            StackValue av = vmContext.Stack.Pop();

            // Each branch unboxes to exactly the type it tested, because unboxing a boxed value to
            // any other type throws InvalidCastException.
            if (av.IsInt16())
            {
                Int16 t = (Int16)av.GetValue();
                vmContext.Stack.Push((double)t);
                goto COMPLETED;
            }

            if (av.IsInt32())
            {
                Int32 t = (Int32)av.GetValue();
                vmContext.Stack.Push((double)t);
                goto COMPLETED;
            }

            if (av.IsInt64())
            {
                Int64 t = (Int64)av.GetValue();
                vmContext.Stack.Push((double)t);
                goto COMPLETED;
            }

            if (av.IsUInt16())
            {
                UInt16 t = (UInt16)av.GetValue();
                vmContext.Stack.Push((double)t);
                goto COMPLETED;
            }

            if (av.IsUInt32())
            {
                UInt32 t = (UInt32)av.GetValue();
                vmContext.Stack.Push((double)t);
                goto COMPLETED;
            }

            if (av.IsUInt64())
            {
                // UInt64 values above 2^53 round to the nearest double.
                UInt64 t = (UInt64)av.GetValue();
                vmContext.Stack.Push((double)t);
                goto COMPLETED;
            }

            if (av.IsDouble())
            {
                Double t = (Double)av.GetValue();
                vmContext.Stack.Push((double)t);
                goto COMPLETED;
            }

            if (av.IsByte())
            {
                Byte t = (Byte)av.GetValue();
                vmContext.Stack.Push((double)t);
                goto COMPLETED;

            }

            // Decimal to double can lose precision, e.g. 0.1m becomes the nearest double.
            if (av.IsDecimal())
            {
                Decimal t = (Decimal)av.GetValue();
                vmContext.Stack.Push((double)t);
                goto COMPLETED;
            }

            if (av.IsSByte())
            {
                SByte t = (SByte)av.GetValue();
                vmContext.Stack.Push((double)t);
                goto COMPLETED;
            }

            if (av.IsSingle())
            {
                Single t = (Single)av.GetValue();
                vmContext.Stack.Push((double)t);
                goto COMPLETED;
            }

            if (av.IsChar())
            {
                // A Char converts by its code unit, so 'A' gives 65.0.
                Char t = (Char)av.GetValue();
                vmContext.Stack.Push((double)t);
                goto COMPLETED;
            }

            // Boolean and any unlisted type raise InvalidOperationException.
            throw new InvalidOperationException("unsupport operation!");

            COMPLETED:
            state = ExecutionState.Continue;
            vmContext.Pc++;
        }
    }
}
