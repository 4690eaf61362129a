/*
 * Advances Pc by one and continues, touching neither the evaluation stack nor any other context
 * field.
 */
namespace App.Vm
{
    public class Increment : OpcodeHandler
    {
        public override string GetOpcodeName()
        {
            return this.GetType().Name;
        }

        public override void Execute(VmContext vmContext, Instruction instruction, out ExecutionState state)
        {
            vmContext.Pc = vmContext.Pc + 1;
            state = ExecutionState.Continue;
        }
    }
}
