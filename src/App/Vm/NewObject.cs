/*
 * Reads an Int16 index from the operand. When bit 0 of instruction.Flags is set, it pushes an
 * IndexRange whose Low is that index and whose High is 1; otherwise it pushes the argument at that
 * index. Convert.ToInt16 raises OverflowException for operands outside -32768 to 32767.
 */
using System;

namespace App.Vm
{
    public class NewObject : OpcodeHandler
    {
        public override string GetOpcodeName()
        {
            return this.GetType().Name;
        }

        public override void Execute(VmContext vmContext, Instruction instruction, out ExecutionState state)
        {
            StackValue opValue = instruction.Operand;

            Int16 index = Convert.ToInt16(opValue.GetValue());
                       
            if ((instruction.Flags & 1) != 0)
            {
                IndexRange address = new IndexRange();
                address.Low = index;
                address.High = 1;
                vmContext.Stack.Push(address);
            }
            else
            {
                vmContext.Stack.Push(vmContext.Arguments.GetAt(index));
            }

            state = ExecutionState.Continue;
           
            vmContext.Pc += 1;
        }
        
    }
}
