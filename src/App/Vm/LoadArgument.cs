/*
 * Discards the top stack value and moves to the next instruction; the operand is not read and
 * nothing is pushed.
 */
namespace App.Vm
{
    public class LoadArgument : OpcodeHandler
    {
        public override string GetOpcodeName()
        {
            return this.GetType().Name;
        }

        public override void Execute(VmContext vmContext, Instruction instruction, out ExecutionState state)
        {
            vmContext.Stack.Pop();

            state = ExecutionState.Continue;
            vmContext.Pc++;
        }
    }
}
