/*
 * Places the instruction's operand StackValue on the evaluation stack and advances Pc by one; the
 * handler does no type check or conversion, so any operand type is accepted.
 */
namespace App.Vm
{
    /// <summary>
    /// Pushes the operand itself.
    /// </summary>
    public class PushInstruction : OpcodeHandler
    {
        public override string GetOpcodeName()
        {
            return this.GetType().Name;
        }
        public override void Execute(VmContext vmContext, Instruction instruction, out ExecutionState state)
        {
            EvalStack eval_stack = vmContext.Stack;
            StackValue opValue = instruction.Operand;

            eval_stack.Push(opValue);

            state = ExecutionState.Continue;

            vmContext.Pc += 1;
        }
    }
}
