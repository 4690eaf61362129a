/*
 * Pops a value, converts it to an int index and, when 0 <= index < targets.Count, jumps to the
 * label resolved from that entry's offset; any other index falls through to Pc + 1.
 */
using System;
using System.Collections.Generic;

namespace App.Vm
{
    public class SwitchInstruction : OpcodeHandler
    {
        public override string GetOpcodeName()
        {
            return GetType().Name;
        }

        public override void Execute(VmContext vmContext, Instruction instruction, out ExecutionState state)
        {
            var targets = (Dictionary<int, StackValue>)instruction.Operand.GetValue();
            var value = vmContext.Stack.Pop();
            var index = Convert.ToInt32(value.GetValue());
            // With three entries, index 2 jumps, while index 3 or -1 falls through.
            if (index >= 0 && index < targets.Count)
            {
                var offset = (int)targets[index].GetValue();
                vmContext.Pc = vmContext.ResolveLabel(offset);
                state = ExecutionState.Continue;
                return;
            }
            state = ExecutionState.Continue;
            vmContext.Pc = vmContext.Pc + 1;
        }
    }
}
