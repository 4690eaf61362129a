namespace App.Vm
{
    /// <summary>
    /// Jumps to the operand's label unless IsHandled is set. In that case it stores the label in
    /// Mark and jumps to the HandlerLabel instead.
    /// </summary>
    public class CallFlagged : OpcodeHandler
    {
        public override string GetOpcodeName()
        {
            return this.GetType().Name;
        }

        public override void Execute(VmContext vmContext, Instruction instruction, out ExecutionState state)
        {
            int label = (int)instruction.Operand.GetValue();
            int target = vmContext.ResolveLabel(label);

            if (vmContext.IsHandled)
            {
                vmContext.Mark = label;
                // A HandlerLabel of 0 means no target, and execution falls through.
                if (vmContext.HandlerLabel != 0)
                {
                    vmContext.Pc = vmContext.ResolveLabel(vmContext.HandlerLabel);
                }
                else
                {
                    vmContext.Pc++;
                }
            }
            else
            {
                vmContext.Pc = target;
            }

            state = ExecutionState.Continue;
        }
    }
}
