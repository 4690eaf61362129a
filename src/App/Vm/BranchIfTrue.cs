/*
 * Peeks at the top value without popping it, and jumps to the label in Marker when that value
 * converts to Int32 1. If Marker is 0 or the value is anything else, it steps to the next
 * instruction, and every path clears IsFaulted.
 */
using System;

namespace App.Vm
{
    public class BranchIfTrue : OpcodeHandler
    {
        public override string GetOpcodeName()
        {
            return this.GetType().Name;
        }

        public override void Execute(VmContext vmContext, Instruction instruction, out ExecutionState state)
        {
            StackValue condition = vmContext.Stack.Peek();

            // True converts to 1, but 2 or -1 do not count as a match.
            if (Convert.ToInt32(condition.GetValue()) == 1)
            {
                if (vmContext.Marker != 0)
                {
                    vmContext.Pc = vmContext.ResolveLabel(vmContext.Marker);
                }
                else
                {
                    vmContext.Pc++;
                }
            }
            else
            {
                vmContext.Pc += 1;
            }

            vmContext.IsFaulted = false;
            state = ExecutionState.Continue;
        }
    }
}
