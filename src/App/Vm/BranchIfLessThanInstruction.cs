/*
 * Pops a right and then a left value, tests left < right by the left value's numeric or char type,
 * and jumps to the resolved label when the test holds; otherwise it advances Pc by one. The right
 * value is converted to the left type with Convert, so the left side decides the comparison. A NaN
 * on either floating side makes the test false, so the branch falls through.
 */
namespace App.Vm
{
	/// <summary>
	/// BLT instruction
	/// </summary>
	public class BranchIfLessThanInstruction : OpcodeHandler
	{
		override public string GetOpcodeName()
		{
			return this.GetType().Name;
		}
		override public void Execute(VmContext vmContext, Instruction instruction, out ExecutionState state)
		{
			// The first Pop result is the right operand and the second is the left; swapping them
			// reverses the test.
			var right = vmContext.Stack.Pop();
			var left = vmContext.Stack.Pop();
			var result = false;
			if (left.IsInt16())
			{
				result = (short)left.GetValue() < System.Convert.ToInt16(right.GetValue());
			}
			else if (left.IsInt32())
			{
				result = (int)left.GetValue() < System.Convert.ToInt32(right.GetValue());
			}
			else if (left.IsInt64())
			{
				result = (long)left.GetValue() < System.Convert.ToInt64(right.GetValue());
			}
			else if (left.IsUInt16())
			{
				result = (ushort)left.GetValue() < System.Convert.ToUInt16(right.GetValue());
			}
			else if (left.IsUInt32())
			{
				result = (uint)left.GetValue() < System.Convert.ToUInt32(right.GetValue());
			}
			else if (left.IsUInt64())
			{
				result = (ulong)left.GetValue() < System.Convert.ToUInt64(right.GetValue());
			}
			else if (left.IsDouble())
			{
				// With a NaN, such as 1.0 against NaN, the test is false and execution moves to
				// the next instruction; no flag changes this.
				if (double.IsNaN((double)left.GetValue()) || double.IsNaN(System.Convert.ToDouble(right.GetValue())))
				{
					result = false;
				}
				else
				{
					result = (double)left.GetValue() < System.Convert.ToDouble(right.GetValue());
				}
			}
			else if (left.IsByte())
			{
				result = (byte)left.GetValue() < System.Convert.ToByte(right.GetValue());
			}
			else if (left.IsDecimal())
			{
				result = (decimal)left.GetValue() < System.Convert.ToDecimal(right.GetValue());
			}
			else if (left.IsSByte())
			{
				result = (sbyte)left.GetValue() < System.Convert.ToSByte(right.GetValue());
			}
			else if (left.IsSingle())
			{
				if (float.IsNaN((float)left.GetValue()) || float.IsNaN(System.Convert.ToSingle(right.GetValue())))
				{
					result = false;
				}
				else
				{
					result = (float)left.GetValue() < System.Convert.ToSingle(right.GetValue());
				}
			}
			else if (left.IsChar())
			{
				result = (char)left.GetValue() < System.Convert.ToChar(right.GetValue());
			}
			else
			{
				// Left values that match none of the tests above end execution with this exception
				// instead of branching or falling through.
				throw new System.InvalidOperationException("what is this?");
			}
			if (result)
			{
				// The operand must box an int; ResolveLabel turns that label into the Pc to jump
				// to.
				int target = (int)instruction.Operand.GetValue();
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
