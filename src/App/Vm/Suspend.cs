/*
 * Reports Suspended instead of Continue, but still advances Pc first, so Pc already points past
 * this instruction.
 */
namespace App.Vm
{
    public class Suspend : OpcodeHandler
    {
        public override string GetOpcodeName()
        {
            return this.GetType().Name;
        }

        public override void Execute(VmContext vmContext, Instruction instruction, out ExecutionState state)
        {
            state = ExecutionState.Suspended;
            vmContext.Pc = vmContext.Pc + 1;
        }
    }
}
