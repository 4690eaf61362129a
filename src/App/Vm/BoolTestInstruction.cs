namespace App.Vm
{
	/// <summary>
	/// BRTRUE instruction
	/// </summary>
	public class BoolTestInstruction : OpcodeHandler
	{
		override public string GetOpcodeName()
		{
			return this.GetType().Name;
		}
		override public void Execute(VmContext vmContext, Instruction instruction, out ExecutionState state)
		{
			var top = vmContext.Stack.Pop();
			object value = top.GetValue();
			// Boolean and numeric are tested before null, and Convert maps null to false or 0, so a null of
			// either kind does not jump.
			bool isTrue = false;
			if (top.IsBoolean())
			{
				isTrue = System.Convert.ToBoolean(value);
			}
			else if (top.IsNumeric())
			{
				isTrue = System.Convert.ToInt32(value) != 0;
			}
			else if (value != null)
			{
				// Any other non-null value counts as true.
				isTrue = true;
			}
			if (isTrue)
			{
				object operand = instruction.Operand.GetValue();
				int target = (int)operand;
				int pc = vmContext.ResolveLabel(target);
				vmContext.Pc = pc;
			}
			else
			{
				vmContext.Pc++;
			}
			state = ExecutionState.Continue;
		}
	}
}
