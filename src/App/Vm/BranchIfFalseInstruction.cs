namespace App.Vm
{
	/// <summary>
	/// BRFALSE instruction
	/// </summary>
	public class BranchIfFalseInstruction : OpcodeHandler
	{
		override public string GetOpcodeName()
		{
			return this.GetType().Name;
		}
		override public void Execute(VmContext vmContext, Instruction instruction, out ExecutionState state)
		{
			var top = vmContext.Stack.Pop();
			object value = top.GetValue();
			// isFalse stays false for a non-null value that is neither Boolean nor numeric, so such a value
			// falls through.
			bool isFalse = false;
			// Null counts as false and jumps.
			if (value == null)
			{
				isFalse = true;
			}
			else if (top.IsBoolean())
			{
				isFalse = !System.Convert.ToBoolean(value);
			}
			else if (top.IsNumeric())
			{
				isFalse = System.Convert.ToInt32(value) == 0;
			}
			if (isFalse)
			{
				int target = (int)instruction.Operand.GetValue();
				int pc = vmContext.ResolveLabel(target);
				vmContext.Pc = pc;
			}
			else
			{
				vmContext.Pc = vmContext.Pc + 1;
			}
			state = ExecutionState.Continue;
		}
	}
}
