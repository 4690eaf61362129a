/*
 * Pops a value and a shift count and pushes the value shifted left, in the value's own type. Here
 * the top of the stack (value2) is the value shifted, and the operand beneath it is the count,
 * converted to that type. C# masks int shift counts to five bits, so an Int32 shifted by 33 moves
 * by 1. Narrow types shift as int and are then truncated: Byte 0x81 << 1 yields 0x02.
 */
using System;

namespace App.Vm
{
    public class ShiftLeft : OpcodeHandler
    {
        public override string GetOpcodeName()
        {
            return this.GetType().Name;
        }

        public override void Execute(VmContext vmContext, Instruction instruction, out ExecutionState state)
        {
            StackValue value2 = vmContext.Stack.Pop();
            StackValue value1 = vmContext.Stack.Pop();

            if (value2.IsInt16())
            {
                vmContext.Stack.Push((Int16)(((Int16)value2.GetValue()) << Convert.ToInt16(value1.GetValue())));
                goto COMPLETED;
            }

            if (value2.IsInt32())
            {
                vmContext.Stack.Push((Int32)(((Int32)value2.GetValue()) << Convert.ToInt32(value1.GetValue())));
                goto COMPLETED;
            }

            if (value2.IsUInt16())
            {
                // A negative count cannot convert to UInt16 and raises OverflowException.
                vmContext.Stack.Push((UInt16)(((UInt16)value2.GetValue()) << Convert.ToUInt16(value1.GetValue())));
                goto COMPLETED;
            }

            if (value2.IsByte())
            {
                vmContext.Stack.Push((Byte)(((Byte)value2.GetValue()) << Convert.ToByte(value1.GetValue())));
                goto COMPLETED;
            }

            if (value2.IsSByte())
            {
                vmContext.Stack.Push((SByte)(((SByte)value2.GetValue()) << Convert.ToSByte(value1.GetValue())));
                goto COMPLETED;
            }

            // Int64, UInt32 and any unlisted type raise InvalidOperationException.
            throw new InvalidOperationException("unsupport operation!");

        COMPLETED:
            state = ExecutionState.Continue;
            vmContext.Pc++;
        }
    }
}
