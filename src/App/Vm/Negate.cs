/*
 * Pops one value and pushes its arithmetic negation, choosing the branch by the boxed type. Unary
 * minus promotes small types, so the Int16, SByte and Char branches push an int. The other
 * branches cast back to the source type. UInt64, Boolean and any unlisted type throw with the
 * value already popped.
 */
using System;

namespace App.Vm
{
    public class Negate : OpcodeHandler
    {
        public override string GetOpcodeName()
        {
            return this.GetType().Name;
        }

        public override void Execute(VmContext vmContext, Instruction instruction, out ExecutionState state)
        {
            StackValue value = vmContext.Stack.Pop();

            if (value.IsInt16())
            {
                vmContext.Stack.Push(-(Int16)value.GetValue());
                goto COMPLETED;
            }
            if (value.IsInt32())
            {
                // In an unchecked context Int32.MinValue negates to itself.
                vmContext.Stack.Push((Int32)(-(Int32)value.GetValue()));
                goto COMPLETED;
            }
            if (value.IsInt64())
            {
                vmContext.Stack.Push((Int64)(-(Int64)value.GetValue()));
                goto COMPLETED;
            }

            if (value.IsUInt16())
            {
                // The int result wraps on the cast back: UInt16 5 becomes 65531.
                vmContext.Stack.Push((UInt16)(-(UInt16)value.GetValue()));
                goto COMPLETED;
            }
            if (value.IsUInt32())
            {
                // Unary minus on uint yields long, so the value widens first; UInt32 1 gives -1,
                // which wraps to 4294967295.
                vmContext.Stack.Push((UInt32)(-(Int64)((UInt32)value.GetValue())));
                goto COMPLETED;
            }

            if (value.IsDouble())
            {
                vmContext.Stack.Push((Double)(-(Double)value.GetValue()));
                goto COMPLETED;
            }

            if (value.IsByte())
            {
                // Byte 1 negates to int -1, which the cast turns into 255.
                vmContext.Stack.Push((Byte)(-(Byte)value.GetValue()));
                goto COMPLETED;
            }

            if (value.IsDecimal())
            {
                vmContext.Stack.Push((Decimal)(-(Decimal)value.GetValue()));
                goto COMPLETED;
            }
            if (value.IsSByte())
            {
                vmContext.Stack.Push(-(SByte)value.GetValue());
                goto COMPLETED;
            }
            if (value.IsSingle())
            {
                vmContext.Stack.Push((Single)(-(Single)value.GetValue()));
                goto COMPLETED;
            }
            if (value.IsChar())
            {
                vmContext.Stack.Push(-(Char)value.GetValue());
                goto COMPLETED;
            }

            throw new InvalidOperationException("unsupport operation!");

        COMPLETED:
            state = ExecutionState.Continue;
            vmContext.Pc++;
        }
    }
}
