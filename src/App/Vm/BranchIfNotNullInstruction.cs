namespace App.Vm
{
	/// <summary>
	/// Branches to the operand target when the popped value is not null.
	/// </summary>
	public class BranchIfNotNullInstruction : OpcodeHandler
	{
		override public string GetOpcodeName()
		{
			return this.GetType().Name;
		}
		override public void Execute(VmContext vmContext, Instruction instruction, out ExecutionState state)
		{
			// Null falls through to the next instruction; only a non-null value takes the jump.
			if (vmContext.Stack.Pop().GetValue() == null)
			{
				vmContext.Pc = vmContext.Pc + 1;
			}
			else
			{
				int target = (int)instruction.Operand.GetValue();
				int pc = vmContext.ResolveLabel(target);
				vmContext.Pc = pc;
			}
			state = ExecutionState.Continue;
		}
	}
}
