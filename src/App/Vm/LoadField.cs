/*
 * Pushes the value returned by Peek back onto the stack, leaving the top value duplicated, then
 * advances Pc by one.
 */
namespace App.Vm
{
    public class LoadField : OpcodeHandler
    {
        public override string GetOpcodeName()
        {
            return this.GetType().Name;
        }

        public override void Execute(VmContext vmContext, Instruction instruction, out ExecutionState state)
        {
            vmContext.Stack.Push(vmContext.Stack.Peek());

            state = ExecutionState.Continue;
            vmContext.Pc += 1;
        }
    }
}
