/*
 * Pops one numeric value and pushes it as a double, unboxing it to its exact stored type before
 * casting. The operand is unboxed first, so a non-Int32 operand fails before the stack is touched.
 * Every branch that pushes joins at COMPLETED, which sets Continue and advances Pc by one.
 */
using System;

namespace App.Vm
{
    public class ConvertToDouble : OpcodeHandler
    {
        public override string GetOpcodeName()
        {
            return this.GetType().Name;
        }

        public override void Execute(VmContext vmContext, Instruction instruction, out ExecutionState state)
        {
            // The operand is unboxed as int, so it must hold an Int32 even though opValue is
            // never used.
            int opValue = (int)instruction.Operand.GetValue();
            // The value is removed here, so the throw for an unsupported type leaves it off the
            // stack.
            StackValue value = vmContext.Stack.Pop();

            if (value.IsInt16())
            {
                Int16 t = (Int16)value.GetValue();
                vmContext.Stack.Push((double)t);
                goto COMPLETED;
            }

            if (value.IsInt32())
            {
                Int32 t = (Int32)value.GetValue();
                vmContext.Stack.Push((double)t);
                goto COMPLETED;
            }

            if (value.IsInt64())
            {
                Int64 t = (Int64)value.GetValue();
                vmContext.Stack.Push((double)t);
                goto COMPLETED;
            }

            if (value.IsUInt16())
            {
                UInt16 t = (UInt16)value.GetValue();
                vmContext.Stack.Push((double)t);
                goto COMPLETED;
            }

            if (value.IsUInt32())
            {
                UInt32 t = (UInt32)value.GetValue();
                vmContext.Stack.Push((double)t);
                goto COMPLETED;
            }

            if (value.IsUInt64())
            {
                UInt64 t = (UInt64)value.GetValue();
                // Large values round to the nearest double: UInt64.MaxValue, 18446744073709551615,
                // becomes 18446744073709551616.
                vmContext.Stack.Push((double)t);
                goto COMPLETED;
            }

            if (value.IsDouble())
            {
                // A Double is pushed back unchanged, yet Pc still advances.
                Double t = (Double)value.GetValue();
                vmContext.Stack.Push((double)t);
                goto COMPLETED;
            }

            if (value.IsByte())
            {
                Byte t = (Byte)value.GetValue();
                vmContext.Stack.Push((double)t);
                goto COMPLETED;

            }

            if (value.IsDecimal())
            {
                // Decimal to double is an explicit conversion that can lose precision; 0.1m
                // becomes the nearest double to 0.1.
                Decimal t = (Decimal)value.GetValue();
                vmContext.Stack.Push((double)t);
                goto COMPLETED;
            }

            if (value.IsSByte())
            {
                SByte t = (SByte)value.GetValue();
                vmContext.Stack.Push((double)t);
                goto COMPLETED;
            }

            if (value.IsSingle())
            {
                // Single widens exactly, so 0.1f becomes 0.10000000149011612, not 0.1.
                Single t = (Single)value.GetValue();
                vmContext.Stack.Push((double)t);
                goto COMPLETED;
            }

            if (value.IsChar())
            {
                // A Char converts to its UTF-16 code unit, so 'A' becomes 65.0.
                Char t = (Char)value.GetValue();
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
