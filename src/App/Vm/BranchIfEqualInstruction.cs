/*
 * Pops two values, compares them for equality by the left value's type, and jumps to the resolved
 * label when they differ; otherwise it steps to the next instruction. The right value is converted
 * to the left value's type with Convert, so the left side alone picks the comparison. A NaN on
 * either floating side makes the values count as unequal, so the jump is taken.
 */
namespace App.Vm
{
	/// <summary>
	/// Branches to the operand target when the two values are not equal.
	/// </summary>
	public class BranchIfEqualInstruction : OpcodeHandler
	{
		override public string GetOpcodeName()
		{
			return this.GetType().Name;
		}
		override public void Execute(VmContext vmContext, Instruction instruction, out ExecutionState state)
		{
			// Right was pushed last, so it comes off the stack first.
			var right = vmContext.Stack.Pop();
			var left = vmContext.Stack.Pop();
			var result = false;
			if (left.IsInt16())
			{
				// Convert checks range, so a right value that does not fit the left type, such as
				// 70000 against an Int16, throws OverflowException instead of being compared.
				result = (short)left.GetValue() == System.Convert.ToInt16(right.GetValue());
			}
			else if (left.IsInt32())
			{
				result = (int)left.GetValue() == System.Convert.ToInt32(right.GetValue());
			}
			else if (left.IsInt64())
			{
				result = (long)left.GetValue() == System.Convert.ToInt64(right.GetValue());
			}
			else if (left.IsUInt16())
			{
				result = (ushort)left.GetValue() == System.Convert.ToUInt16(right.GetValue());
			}
			else if (left.IsUInt32())
			{
				result = (uint)left.GetValue() == System.Convert.ToUInt32(right.GetValue());
			}
			else if (left.IsUInt64())
			{
				result = (ulong)left.GetValue() == System.Convert.ToUInt64(right.GetValue());
			}
			else if (left.IsDouble())
			{
				// NaN never equals anything, itself included, so result stays false here, which
				// for this instruction means the jump is taken.
				if (!double.IsNaN((double)left.GetValue()) && !double.IsNaN(System.Convert.ToDouble(right.GetValue())))
				{
					result = (double)left.GetValue() == System.Convert.ToDouble(right.GetValue());
				}
				else
				{
					result = false;
				}
			}
			else if (left.IsByte())
			{
				result = (byte)left.GetValue() == System.Convert.ToByte(right.GetValue());
			}
			else if (left.IsDecimal())
			{
				result = (decimal)left.GetValue() == System.Convert.ToDecimal(right.GetValue());
			}
			else if (left.IsSByte())
			{
				result = (sbyte)left.GetValue() == System.Convert.ToSByte(right.GetValue());
			}
			else if (left.IsSingle())
			{
				if (!float.IsNaN((float)left.GetValue()) && !float.IsNaN(System.Convert.ToSingle(right.GetValue())))
				{
					result = (float)left.GetValue() == System.Convert.ToSingle(right.GetValue());
				}
				else
				{
					result = false;
				}
			}
			else if (left.IsChar())
			{
				result = (char)left.GetValue() == System.Convert.ToChar(right.GetValue());
			}
			else if (left.IsBoolean())
			{
				result = (bool)left.GetValue() == System.Convert.ToBoolean(right.GetValue());
			}
			else
			{
				// Any other left type is compared by reference through object ==, so two separate
				// objects with equal contents count as unequal and take the jump.
				result = left.GetValue() == right.GetValue();
			}
			if (!result)
			{
				int target = (int)instruction.Operand.GetValue();
				// The target operand goes through ResolveLabel before being stored; it is not used as Pc
				// directly.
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
