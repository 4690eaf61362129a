/*
 * Jumps unconditionally to the label in the operand, resolved through ResolveLabel; it pops and
 * pushes nothing, so no return address is kept.
 */
namespace App.Vm
{
	/// <summary>
	/// BR instruction
	/// </summary>
	public class CallInstruction : OpcodeHandler
	{
		override public string GetOpcodeName()
		{
			return this.GetType().Name;
		}
		override public void Execute(VmContext vmContext, Instruction instruction, out ExecutionState state)
		{
			object operand = instruction.Operand.GetValue();
			int target = (int)operand;
			int pc = vmContext.ResolveLabel(target);
			vmContext.Pc = pc;
			state = ExecutionState.Continue;
		}
	}
}
