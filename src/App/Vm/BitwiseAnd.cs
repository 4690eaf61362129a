/*
 * Pops two operands and pushes their bitwise AND (logical AND for Boolean), typed after the deeper
 * operand, the one pushed first. The top operand is converted to that type with Convert, so mixed
 * types work while the value fits. Convert raises OverflowException when it does not fit, for
 * example an Int32 70000 against an Int16. Control reaches COMPLETED only after a push; COMPLETED
 * sets Continue and moves Pc to the next instruction.
 */
using System;

namespace App.Vm
{
    public class BitwiseAnd : OpcodeHandler
    {
        public override string GetOpcodeName()
        {
            return this.GetType().Name;
        }

        public override void Execute(VmContext vmContext, Instruction instruction, out ExecutionState state)
        {
            // The top of the stack is the right-hand operand, and value2 beneath it picks the
            // result type.
            StackValue value1 = vmContext.Stack.Pop();
            StackValue value2 = vmContext.Stack.Pop();

            if (value2.IsInt16())
            {
                // Int16 & Int16 widens to int, so the outer cast narrows back: 0x0F0F & 255 gives
                // Int16 0x000F.
                vmContext.Stack.Push((Int16)(((Int16)value2.GetValue()) & Convert.ToInt16(value1.GetValue())));
                goto COMPLETED;
            }

            if (value2.IsInt32())
            {
                vmContext.Stack.Push((Int32)(((Int32)value2.GetValue()) & Convert.ToInt32(value1.GetValue())));
                goto COMPLETED;
            }
            if (value2.IsInt64())
            {
                vmContext.Stack.Push((Int64)(((Int64)value2.GetValue()) & Convert.ToInt64(value1.GetValue())));
                goto COMPLETED;
            }

            if (value2.IsUInt16())
            {
                vmContext.Stack.Push((UInt16)(((UInt16)value2.GetValue()) & Convert.ToUInt16(value1.GetValue())));
                goto COMPLETED;
            }

            if (value2.IsUInt32())
            {
                vmContext.Stack.Push((UInt32)(((UInt32)value2.GetValue()) & Convert.ToUInt32(value1.GetValue())));
                goto COMPLETED;
            }

            if (value2.IsUInt64())
            {
                vmContext.Stack.Push((UInt64)(((UInt64)value2.GetValue()) & Convert.ToUInt64(value1.GetValue())));
                goto COMPLETED;
            }

            if (value2.IsByte())
            {
                vmContext.Stack.Push((Byte)(((Byte)value2.GetValue()) & Convert.ToByte(value1.GetValue())));
                goto COMPLETED;
            }

            if (value2.IsSByte())
            {
                vmContext.Stack.Push((SByte)(((SByte)value2.GetValue()) & Convert.ToSByte(value1.GetValue())));
                goto COMPLETED;
            }

            if (value2.IsBoolean())
            {
                vmContext.Stack.Push((Boolean)((Boolean)value2.GetValue()) & Convert.ToBoolean(value1.GetValue()));
                goto COMPLETED;
            }

            if (value2.IsChar())
            {
                vmContext.Stack.Push((Char)(((Char)value2.GetValue()) & Convert.ToChar(value1.GetValue())));
                goto COMPLETED;
            }

            // Reached for Double, Single, Decimal and any other unlisted type, with both operands
            // already popped and Pc left unchanged.
            throw new InvalidOperationException("unsupport operation!");

        COMPLETED:
            state = ExecutionState.Continue;
            vmContext.Pc++;
        }
    }
}
