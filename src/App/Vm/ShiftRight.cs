/*
 * Pops the value from the top and the count from beneath it, then pushes the value shifted right
 * in its own type, with the count converted to that type. Int16, Int32 and SByte shift
 * arithmetically, copying the sign bit, so SByte -8 >> 1 gives -4; UInt16 and Byte fill with
 * zeros. Counts are masked to five bits after promotion to int, so Int16 1 >> 17 gives 0 while
 * Int32 1 >> 32 gives 1.
 */
using System;

namespace App.Vm
{
    public class ShiftRight : OpcodeHandler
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
                vmContext.Stack.Push((Int16)(((Int16)value2.GetValue()) >> Convert.ToInt16(value1.GetValue())));
                goto COMPLETED;
            }

            if (value2.IsInt32())
            {
                vmContext.Stack.Push((Int32)(((Int32)value2.GetValue()) >> Convert.ToInt32(value1.GetValue())));
                goto COMPLETED;
            }

            if (value2.IsUInt16())
            {
                vmContext.Stack.Push((UInt16)(((UInt16)value2.GetValue()) >> Convert.ToUInt16(value1.GetValue())));
                goto COMPLETED;
            }

            if (value2.IsByte())
            {
                vmContext.Stack.Push((Byte)(((Byte)value2.GetValue()) >> Convert.ToByte(value1.GetValue())));
                goto COMPLETED;
            }

            if (value2.IsSByte())
            {
                vmContext.Stack.Push((SByte)(((SByte)value2.GetValue()) >> Convert.ToSByte(value1.GetValue())));
                goto COMPLETED;
            }

            // Int64, UInt32 and any unlisted type raise InvalidOperationException.
            throw new InvalidOperationException("unsupport operation!");

        // Reached only after a successful push; the throw path leaves Pc where it was.
        COMPLETED:
            state = ExecutionState.Continue;
            vmContext.Pc++;
        }
    }
}
